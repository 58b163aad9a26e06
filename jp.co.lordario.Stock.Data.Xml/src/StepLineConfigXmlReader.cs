/*
 * Reads step-line trading settings from XML into a BrandStepLineConfigCollection, one
 * BrandStepLineConfig per Config element keyed by BrandID. Read(TextReader) scans for Config start
 * tags and ReadConfig gathers the Buy and Sel children into buy and sell StepLineConfig objects,
 * filling in a default dated today for any that is missing. Read(string) adds file handling: a
 * blank name is rejected and a missing file yields an empty collection.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.Data.Xml {
	/// <summary>
	/// ステップライン売買用コンフィグレーションファイルのXmlを読み込んで
	/// <see cref="BrandStepLineConfigCollection"/>に詰めて返してくれるクラスです。
	/// </summary>
	public class StepLineConfigXmlReader {
		/// <summary>
		/// Called on a Config start tag; reads forward to the next node named Config, normally its
		/// end tag, where the outer loop resumes.
		/// </summary>
		private BrandStepLineConfig ReadConfig(XmlTextReader r) {
			string brandID = r.GetAttribute("BrandID");
			StepLineConfig goConfig = null;
			StepLineConfig withdrawConfig = null;
			r.Read();
			while (!r.EOF && r.LocalName != "Config") {
				// These names match what StepLineConfigXmlWriter derives from StepTradeLinePolicy.
				// Each child needs Use, GoDate, GoPoint, WithdrawPoint and Interval; a missing one
				// makes XmlConvert throw.
				if (r.LocalName == "Buy") {
					goConfig = new StepLineConfig(
						StepTradeLinePolicy.Buy,
						XmlConvert.ToBoolean(r.GetAttribute("Use")),
						XmlConvert.ToDateTime(r.GetAttribute("GoDate"), XmlDateTimeSerializationMode.Local),
						XmlConvert.ToDouble(r.GetAttribute("GoPoint")),
						XmlConvert.ToDouble(r.GetAttribute("WithdrawPoint")),
						XmlConvert.ToDouble(r.GetAttribute("Interval")));
				}
				else if (r.LocalName == "Sel") {
					withdrawConfig = new StepLineConfig(
						StepTradeLinePolicy.Sel,
						XmlConvert.ToBoolean(r.GetAttribute("Use")),
						XmlConvert.ToDateTime(r.GetAttribute("GoDate"), XmlDateTimeSerializationMode.Local),
						XmlConvert.ToDouble(r.GetAttribute("GoPoint")),
						XmlConvert.ToDouble(r.GetAttribute("WithdrawPoint")),
						XmlConvert.ToDouble(r.GetAttribute("Interval")));
				}
				r.Read();
			}
			// Example: a Config with only a Buy child still gets a sell config built from
			// StepTradeLinePolicy.Sel and today's date.
			if (goConfig == null) {
				goConfig = new StepLineConfig(StepTradeLinePolicy.Buy, DateTime.Today);
			}
			if (withdrawConfig == null) {
				withdrawConfig = new StepLineConfig(StepTradeLinePolicy.Sel, DateTime.Today);
			}
			return new BrandStepLineConfig(brandID, goConfig, withdrawConfig);
		}

		/// <summary>
		/// 指定されたファイル名からStepLineConfigXmlファイルを読み込みます。
		/// </summary>
		/// <param name="fileName">
		/// StepLineConfigXmlファイル名を指定します。
		/// 指定するファイルが存在しない場合は新たに空の <see cref="BrandStepLineConfigCollection"/> 
		/// を構築します。
		/// </param>
		/// <returns>ファイルから読みだした情報を含んだ<see cref="BrandStepLineConfigCollection"/>オブジェクトを返します。</returns>
		/// <exception cref="ArgumentException">fileNameに空文字が指定された場合に発生します。</exception>
		public BrandStepLineConfigCollection Read(string fileName) {
			// Whitespace-only names count as empty, and null raises ArgumentException rather than
			// ArgumentNullException.
			if (fileName == null || fileName.Trim().Length == 0) {
				throw new ArgumentException("param is empty", "fileName");
			}
			if (!File.Exists(fileName)) {
				return new BrandStepLineConfigCollection();
			}
			using (StreamReader f = new StreamReader(fileName, Encoding.UTF8)) {
				return Read(f);
			}
		}

		/// <summary>
		/// 指定されたTextReaderからStepLineConfigXmlファイルを読み込みます。
		/// </summary>
		/// <param name="reader">
		/// StepLineConfigXmlファイルを参照するTextReaderオブジェクトを指定します。
		/// </param>
		/// <returns>ファイルから読みだした情報を含んだ<see cref="BrandStepLineConfigCollection"/>オブジェクトを返します。</returns>
		/// <exception cref="ArgumentNullException">readerがnullの場合に発生します。</exception>
		public BrandStepLineConfigCollection Read(TextReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			BrandStepLineConfigCollection items = new BrandStepLineConfigCollection();
			XmlTextReader r = new XmlTextReader(reader);
			// External DTDs and entities are not resolved.
			r.XmlResolver = null;
			try {
				while (r.Read()) {
					if (r.NodeType == XmlNodeType.Element && r.LocalName == "Config") {
						items.Add(ReadConfig(r));
					}
				}
				return items;
			}
			finally {
				r.Close();
			}
		}
	}
}

/*
 * Writes a BrandStepLineConfigCollection as XML: a StepLineConfig root, one Config element per
 * brand with its BrandID, and inside it the buy and then the sell settings. WriteInternal builds
 * the document and the two Write overloads send it to a UTF-8 file or return it as a string.
 */
using System;
using System.Xml;
using System.IO;
using jp.co.lordario.Stock.Chart;
using System.Text;
namespace jp.co.lordario.Stock.Data.Xml {
	/// <summary>
	/// <see cref="BrandStepLineConfigCollection"/>に登録された銘柄のステップライン売買用のコンフィグレーション情報をXmlに書き出してくれるクラスです。
	/// </summary>
	public class StepLineConfigXmlWriter {
		public StepLineConfigXmlWriter() {
		}

		private void WriteConfig(XmlTextWriter w, StepLineConfig config) {
			// The element name is the policy's enum name, which the reader matches as Buy or Sel,
			// so renaming those members changes the file format.
			w.WriteStartElement(config.Policy.ToString());
			w.WriteAttributeString("Use", XmlConvert.ToString(config.Use));
			w.WriteAttributeString("GoDate", XmlConvert.ToString(config.GoDate, XmlDateTimeSerializationMode.Local));
			w.WriteAttributeString("GoPoint", XmlConvert.ToString(config.GoPoint));
			w.WriteAttributeString("WithdrawPoint", XmlConvert.ToString(config.WithdrawPoint));
			w.WriteAttributeString("Interval", XmlConvert.ToString(config.Interval));
			w.WriteEndElement();
		}

		private void WriteInternal(XmlTextWriter w, BrandStepLineConfigCollection items) {
			w.Indentation = 2;
			w.Formatting = Formatting.Indented;
			w.WriteStartDocument(true);
			w.WriteStartElement("StepLineConfig");
			foreach (BrandStepLineConfig item in items) {
				w.WriteStartElement("Config");
				w.WriteAttributeString("BrandID", item.BrandID);
				WriteConfig(w, item.BuyConfig);
				WriteConfig(w, item.SelConfig);
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteEndDocument();
		}

		public void Write(BrandStepLineConfigCollection items, string fileName) {
			if (items == null) {
				throw new ArgumentNullException("items");
			}

			// false overwrites an existing file instead of appending.
			using (StreamWriter w = new StreamWriter(fileName, false, Encoding.UTF8)) {
				XmlTextWriter xw = new XmlTextWriter(w);
				WriteInternal(xw, items);
			}
		}

		public string Write(BrandStepLineConfigCollection items) {
			if (items == null) {
				throw new ArgumentNullException("items");
			}
			StringBuilder sb = new StringBuilder();
			using (StringWriter w = new StringWriter(sb)) {
				XmlTextWriter xw = new XmlTextWriter(w);
				WriteInternal(xw, items);
				// The string is taken from the builder inside the using block; its declaration
				// names UTF-16 because a StringWriter is the target.
				return sb.ToString();
			}
		}
	}
}

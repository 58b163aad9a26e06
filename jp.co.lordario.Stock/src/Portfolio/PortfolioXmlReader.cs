/*
 * Reads portfolio entries from UTF-8 XML. ReadInternal walks the document and hands each Portfolio
 * element to ReadPortfolio. ReadPortfolio combines the element's HoldCount and PurchasePrice
 * attributes with its Brand and PriceInfo child elements into a PortfolioInfo, and entries missing
 * either child are skipped. The stream comes either from the caller or from a file opened by the
 * path constructor; Read consumes it, and Dispose closes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace jp.co.lordario.Stock.Portfolio
{
	/// <summary>
	/// ポートフォリオデータをXml形式のストリームから読み込むためのクラスです。
	/// </summary>
	public class PortfolioXmlReader : IPortfolioReader, IDisposable
	{
		private Stream _stream;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="stream">読み込み対象ストリームを指定します。</param>
		/// <exception cref="System.ArgumentNullException">streamがnullです。</exception>
		public PortfolioXmlReader(Stream stream)
		{
			if ( stream == null )
				throw new ArgumentNullException("stream");
			_stream = stream;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileName">読み込み対象ファイルのパスを指定します。</param>
		public PortfolioXmlReader(string fileName)
		{
			// If the file does not exist, the stream stays null and Read returns an empty array
			// instead of throwing.
			if (File.Exists(fileName) )
			{
				// The file is opened here in the constructor and stays open until Read or Dispose
				// closes it.
				_stream = new FileStream(fileName, FileMode.Open);
			}
		}

		private PortfolioInfo[] ReadInternal()
		{
			// Disposing the StreamReader also closes _stream, so one instance can be read only
			// once.
			using (StreamReader sr = new StreamReader(_stream, Encoding.UTF8))
			{
				List<PortfolioInfo> list = new List<PortfolioInfo>();
				XmlTextReader xmlReader = new XmlTextReader(sr);
				// With no resolver, external DTDs or entities referenced by the document are not
				// fetched.
				xmlReader.XmlResolver = null;
				while(xmlReader.Read())
				{
					if ( xmlReader.NodeType == XmlNodeType.Element &&
				         xmlReader.Name == "Portfolio")
					{
						PortfolioInfo info = ReadPortfolio(xmlReader);
						if ( info != null )
							list.Add(info);
					}
				}
				return list.ToArray();
			}
		}

		private PortfolioInfo ReadPortfolio(XmlTextReader r)
		{
			Brand b = null;
			IStockRecord rec = null;
			// These attributes are read before the loop advances, while the reader is still
			// positioned on the Portfolio start element.
			int num = XmlConvert.ToInt32(r.GetAttribute("HoldCount"));
			double purchase = XmlConvert.ToDouble(r.GetAttribute("PurchasePrice"));
			// Reads until the next node named Portfolio, normally its end tag, or until the
			// document ends; if several Brand or PriceInfo elements appear, the last one wins.
			while ( r.Read() && r.Name != "Portfolio" )
			{
				if (r.Name == "Brand")
				{
					b = new Brand(r.GetAttribute("Code"), 
					              r.GetAttribute("BrandID"), 
					              r.GetAttribute("SymbolName"),
					              r.GetAttribute("CompanyName"), 
					              new Market(r.GetAttribute("MarketCode"), 
					                         r.GetAttribute("MarketName")), 
					              XmlConvert.ToDouble(r.GetAttribute("PriceUnit")), 
					              XmlConvert.ToDouble(r.GetAttribute("VolumeUnit")), 
					              r.GetAttribute("Kana"), r.GetAttribute("Url"), 
					              XmlConvert.ToDateTime(r.GetAttribute("UpdateTime"), 
					                                    XmlDateTimeSerializationMode.Local), 
					              (BrandAttribute) XmlConvert.ToInt32(r.GetAttribute("Attribute")));
				}
				else if (r.Name == "PriceInfo")
				{
					rec = new StockRecord(XmlConvert.ToDateTime(r.GetAttribute("MarketDate"), 
					                                            XmlDateTimeSerializationMode.Local),
					                      XmlConvert.ToDouble(r.GetAttribute("Open")),
					                      XmlConvert.ToDouble(r.GetAttribute("High")),
					                      XmlConvert.ToDouble(r.GetAttribute("Low")),
					                      XmlConvert.ToDouble(r.GetAttribute("Close")),
					                      XmlConvert.ToDouble(r.GetAttribute("Volume")));
				}
			}
			// Returning null lets ReadInternal drop an incomplete entry rather than fail.
			if ( b != null && rec != null )
			{
				return new PortfolioInfo(b, rec, num, purchase);
			}
			return null;
		}

		#region IPortfolioReader メンバ

		/// <summary>
		/// ストリームからポートフォリオデータを読み取ります。
		/// </summary>
		/// <returns></returns>
		public PortfolioInfo[] Read()
		{
			// The stream is null only when the path constructor found no file.
			if (_stream == null)
				return new PortfolioInfo[]{};
			return ReadInternal();
		}

		#endregion

		#region IDisposable メンバ

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			if ( _stream != null )
				_stream.Close();
		}

		#endregion
	}
}

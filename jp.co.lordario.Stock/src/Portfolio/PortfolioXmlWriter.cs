/*
 * Serializes PortfolioInfo entries to XML. A PortfolioList root stamped with the write time holds
 * one Portfolio element per entry. Each Portfolio carries hold count and purchase price attributes
 * and has two children: Brand, with every Brand field, and PriceInfo, with the last day's prices.
 * Output goes either to a caller's stream or to a file created from a path. Write checks its
 * argument and hands off to WriteInternal, and Dispose closes the stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace jp.co.lordario.Stock.Portfolio
{
    /// <summary>
    /// ポートフォリオ情報をXML形式で書き込みするクラスです
    /// </summary>
    public class PortfolioXmlWriter : IPortfolioWriter, IDisposable
    {
        private Stream _stream;
        public PortfolioXmlWriter(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            this._stream = stream;
        }
        public PortfolioXmlWriter(String fileName)
        {
            // FileMode.Create replaces an existing file of that name, truncating it to zero
            // length.
            this._stream = new FileStream(fileName, FileMode.Create);
        }
        /// <summary>
        /// 指定したコレクションのポートフォリオ情報を書き込む共通処理
        /// </summary>
        /// <param name="items"></param>
        private void WriteInternal(IEnumerable<PortfolioInfo> items)
        {
            // Closing this writer in the finally block also closes _stream, so one instance writes
            // a single document, and a later Write on the same instance fails on the closed
            // stream.
            XmlTextWriter writer = new XmlTextWriter(this._stream, Encoding.UTF8);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 2;

                // Passing true writes standalone="yes" in the XML declaration.
                writer.WriteStartDocument(true);
                writer.WriteStartElement("PortfolioList");
                // XmlDateTimeSerializationMode.Local writes the local time together with its UTC
                // offset.
                writer.WriteAttributeString("UpdateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                foreach (PortfolioInfo pfl in items)
                {
                    writer.WriteStartElement("Portfolio");
                    writer.WriteAttributeString("HoldCount", XmlConvert.ToString(pfl.HoldCount));
                    // XmlConvert writes numbers in culture-invariant form, so 1234.5 is written as
                    // "1234.5" whatever the machine's decimal separator is.
                    writer.WriteAttributeString("PurchasePrice", XmlConvert.ToString(pfl.PurchasePrice));
                    {
                        // The surrounding braces only group these writes. Brand is closed before
                        // PriceInfo starts, so the two elements are siblings under Portfolio.
                        writer.WriteStartElement("Brand");
                        writer.WriteAttributeString("Code", pfl.Brand.Code);
                        writer.WriteAttributeString("BrandID", pfl.Brand.BrandID);
                        writer.WriteAttributeString("SymbolName", pfl.Brand.SymbolName);
                        writer.WriteAttributeString("CompanyName", pfl.Brand.CompanyName);
                        writer.WriteAttributeString("MarketCode", pfl.Brand.Market.MarketCode);
                        writer.WriteAttributeString("MarketName", pfl.Brand.Market.MarketName);
                        writer.WriteAttributeString("PriceUnit", XmlConvert.ToString(pfl.Brand.PriceUnit));
                        writer.WriteAttributeString("VolumeUnit", XmlConvert.ToString(pfl.Brand.VolumeUnit));
                        // Kana and Url are never null here, because Brand stores empty strings in
                        // their place.
                        writer.WriteAttributeString("Kana", pfl.Brand.kana);
                        writer.WriteAttributeString("Url", pfl.Brand.URL);
                        // This attribute records the time of writing, taken from the same clock as
                        // the root's UpdateTime, not Brand.UpdateTime.
                        writer.WriteAttributeString("UpdateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                        // The flags are written as their integer value, so a combination of flags
                        // becomes a single number.
                        writer.WriteAttributeString("Attribute", XmlConvert.ToString((int)pfl.Brand.Attribute));
                        writer.WriteEndElement();
                    }
                    {
                        writer.WriteStartElement("PriceInfo");
                        writer.WriteAttributeString("MarketDate", XmlConvert.ToString(pfl.LastPriceInfo.MarketDate, XmlDateTimeSerializationMode.Local));
                        writer.WriteAttributeString("Open", XmlConvert.ToString(pfl.LastPriceInfo.OpenPrice));
                        writer.WriteAttributeString("High", XmlConvert.ToString(pfl.LastPriceInfo.HighPrice));
                        writer.WriteAttributeString("Low", XmlConvert.ToString(pfl.LastPriceInfo.LowPrice));
                        writer.WriteAttributeString("Close", XmlConvert.ToString(pfl.LastPriceInfo.ClosePrice));
                        writer.WriteAttributeString("Volume", XmlConvert.ToString(pfl.LastPriceInfo.Volume));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
        }
        /// <summary>
        /// 指定したコレクションのポートフォリオ情報を書き込みます
        /// </summary>
        /// <param name="items"></param>
        public void Write(IEnumerable<PortfolioInfo> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            this.WriteInternal(items);
        }
        /// <summary>
        /// ストリームを閉じます
        /// </summary>
        public void Dispose()
        {
            // Disposing after Write closes a stream that is already closed, which Stream.Close
            // tolerates.
            if (this._stream != null)
            {
                this._stream.Close();
            }
        }
    }
}

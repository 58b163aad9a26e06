/*
 * Writes a MarketCollection to a UTF-8 XML file with a MarketDictionary root and one Market
 * element per market carrying Code and Name, the shape MarketDictionary reads back.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// 市場辞書の情報をXmlファイルに書き出すクラスです。
    /// </summary>
    public class MarketDictionaryXmlWriter {
        public MarketDictionaryXmlWriter() {
        }

        public void Write(MarketCollection marketList, string fileName) {
            if (marketList == null) {
                throw new ArgumentNullException("marketList");
            }
            if (fileName == null) {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0) {
                throw new ArgumentException("param is empty", "fileName");
            }
            // An empty collection is rejected, so a written file always holds at least one market.
            if (marketList.Count == 0) {
                throw new ArgumentException("書き込もうとした市場コレクションの件数が0です。", "marketList");
            }
            // FileMode.Create replaces any existing file.
            using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
                XmlTextWriter w = new XmlTextWriter(fs, Encoding.UTF8);
                w.Formatting = Formatting.Indented;
                w.Indentation = 2;
                w.WriteStartDocument(true);
                w.WriteStartElement("MarketDictionary");
                foreach (Market market in marketList) {
                    w.WriteStartElement("Market");
                    w.WriteAttributeString("Code", market.MarketCode);
                    w.WriteAttributeString("Name", market.MarketName);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndDocument();
                w.Close();
                fs.Close();
            }
        }
    }
}

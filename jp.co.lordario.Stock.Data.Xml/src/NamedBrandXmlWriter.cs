/*
 * Serializes an array of NamedBrandCollection into the XML NamedBrandXmlReader reads: a
 * NamedBrandData root, one Group per collection with its Name, and one Brand element per brand
 * carrying every field plus its market's code and name. WriteInternal produces the document; the
 * public overloads differ only in destination, a UTF-8 file or a returned string.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// <see cref="NamedBrandCollection"/>をXmlファイルに書き出すためのクラスです。
    /// </summary>
    public class NamedBrandXmlWriter {
        public NamedBrandXmlWriter() {
        }
        
        private void WriteInternal(XmlTextWriter w, NamedBrandCollection[] items) {
            w.Formatting = Formatting.Indented;
            w.Indentation = 2;
            w.WriteStartDocument(true);
            w.WriteStartElement("NamedBrandData");
            foreach (NamedBrandCollection group in items) {
                w.WriteStartElement("Group");
                w.WriteAttributeString("Name", group.Name);
                foreach (Brand brand in group) {
                    w.WriteStartElement("Brand");
                    w.WriteAttributeString("Code", brand.Code);
                    w.WriteAttributeString("BrandID", brand.BrandID);
                    w.WriteAttributeString("SymbolName", brand.SymbolName);
                    w.WriteAttributeString("CompanyName", brand.CompanyName);
                    w.WriteAttributeString("MarketCode", brand.Market.MarketCode);
                    w.WriteAttributeString("MarketName", brand.Market.MarketName);
                    w.WriteAttributeString("PriceUnit", XmlConvert.ToString(brand.PriceUnit));
                    w.WriteAttributeString("VolumeUnit", XmlConvert.ToString(brand.VolumeUnit));
                    w.WriteAttributeString("Kana", brand.kana);
                    w.WriteAttributeString("Url", brand.URL);
                    // The time of writing is stored, not the brand's own UpdateTime, so each save
                    // restamps every brand.
                    w.WriteAttributeString("UpdateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                    w.WriteAttributeString("Attribute", XmlConvert.ToString((int)brand.Attribute));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndDocument();
        }

        public void Write(NamedBrandCollection[] items, string fileName) {
            if (fileName == null) {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0) {
                throw new ArgumentException("param is empty", "fileName");
            }
            // false overwrites an existing file instead of appending.
            using (StreamWriter w = new StreamWriter(fileName, false, Encoding.UTF8)) {
                XmlTextWriter xw = new XmlTextWriter(w);
                WriteInternal(xw, items);
            }
        }

        public string Write(NamedBrandCollection[] items) {
            StringBuilder sb = new StringBuilder(512);
            // A StringWriter reports UTF-16, so the XML declaration in the returned string names
            // that encoding rather than UTF-8.
            using (StringWriter w = new StringWriter(sb)) {
                XmlTextWriter xw = new XmlTextWriter(w);
                WriteInternal(xw, items);
            }
            return sb.ToString();
        }
    }
}

/*
 * Writes a BrandCollection to a UTF-8 XML file in the layout BrandDictionary reads: a
 * BrandDictionary root with one Brand element per distinct code and one Item per listing inside
 * it. Grouping happens in a single pass that opens a new Brand element whenever the code changes,
 * so the collection must be sorted to keep equal codes adjacent. The overload taking an
 * IBrandDictionary exports a whole dictionary through the same path.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// 銘柄辞書の情報をXmlファイルに書き出すクラスです。
    /// </summary>
    public class BrandDictionaryXmlWriter {
        public BrandDictionaryXmlWriter() {
        }

        public void Write(BrandCollection brands, string fileName) {
            if (brands == null) {
                throw new ArgumentNullException("brands");
            }
            if (brands.Count == 0) {
                throw new ArgumentException("出力しようとした銘柄数が0件です。", "brands");
            }
            if (fileName == null) {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0) {
                throw new ArgumentException("param is empty", "fileName");
            }
            // Sorting keeps brands with the same code together; otherwise one code could be split
            // over several Brand elements.
            if (!brands.Sorted) {
                throw new InvalidOperationException("銘柄コレクションがソートされていないため、処理を続行できません。");
            }

            // FileMode.Create replaces any existing file.
            using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
                XmlTextWriter w = new XmlTextWriter(fs, Encoding.UTF8);
                w.Formatting = Formatting.Indented;
                w.Indentation = 2;
                w.WriteStartDocument(true);
                w.WriteStartElement("BrandDictionary");
                // Code of the Brand element currently open; null before the first brand, so no end
                // tag is written ahead of it.
                string code = null;
                foreach (Brand brand in brands) {
                    // Example: codes A, A, B open Brand A with two Items, close it, then open
                    // Brand B with one Item. Shared attributes come from the first brand of each
                    // run.
                    if (code != brand.Code) {
                        if (code != null) {
                            w.WriteEndElement();
                        }
                        w.WriteStartElement("Brand");
                        w.WriteAttributeString("Code", brand.Code);
                        w.WriteAttributeString("SymbolName", brand.SymbolName);
                        w.WriteAttributeString("CompanyName", brand.CompanyName);
                        w.WriteAttributeString("Kana", brand.kana);
                        w.WriteAttributeString("Url", brand.URL);
                        w.WriteAttributeString("PriceUnit", XmlConvert.ToString(brand.PriceUnit));
                        w.WriteAttributeString("VolumeUnit", XmlConvert.ToString(brand.VolumeUnit));
                        w.WriteAttributeString("Attribute", XmlConvert.ToString((int)brand.Attribute));
                        w.WriteAttributeString("UpdateTime", XmlConvert.ToString(brand.UpdateTime, XmlDateTimeSerializationMode.Local));
                    }
                    w.WriteStartElement("Item");
                    w.WriteAttributeString("BrandID", brand.BrandID);
                    w.WriteAttributeString("MarketCode", brand.Market.MarketCode);
                    w.WriteEndElement();
                    code = brand.Code;
                }
                // The first end tag closes the last open Brand, which the non-empty check
                // guarantees; the second closes the root.
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
                w.Close();
            }
        }

        public void Write(IBrandDictionary dic, string fileName) {
            if (dic == null) {
                throw new ArgumentNullException("dic");
            }
            BrandCollection brands = dic.GetBrandCollection();
            // Marks the collection sorted before delegating, which satisfies the sorted check in
            // the other overload.
            brands.Sorted = true;
            Write(brands, fileName);
        }
    }
}

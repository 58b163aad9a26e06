/*
 * Reads a market dictionary XML file of Market elements with Code and Name attributes and serves
 * lookups by code, by name or as a whole collection. The file is parsed once in the constructor;
 * Init indexes every market in two hash tables and hands them to MarketDictionaryUseHashTable, to
 * which every public method delegates.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Collections;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// Xmlファイルから市場情報を読み込む市場辞書クラスです。
    /// </summary>
    public class MarketDictionary : IMarketDictionary {
        IMarketDictionary _dic;

        public MarketDictionary(string xmlFileName) {
            if (xmlFileName == null) {
                throw new ArgumentNullException("xmlFileName");
            }
            // A missing file is reported as FileNotFoundException before any parsing.
            if (!File.Exists(xmlFileName)) {
                throw new FileNotFoundException("指定された市場辞書ファイルが見つかりません。", xmlFileName);
            }
            using (StreamReader r = new StreamReader(xmlFileName, Encoding.UTF8)) {
                XmlReaderSettings settings = new XmlReaderSettings();
                // External DTDs and entities are not resolved.
                settings.XmlResolver = null;
                using (XmlReader xr = XmlReader.Create(r, settings)) {
                    Init(new XPathDocument(xr).CreateNavigator());
                }
            }
        }

        private void Init(XPathNavigator navi) {
            Hashtable hashName = new Hashtable();// key=name, value=market
            Hashtable hashCode = new Hashtable();// key=code, value=market
            XPathNodeIterator i = navi.Select("//Market");
            while (i.MoveNext()) {
                if (i.Current.NodeType == XPathNodeType.Element) {
                    Market m = new Market(
                        i.Current.GetAttribute("Code", String.Empty),
                        i.Current.GetAttribute("Name", String.Empty));
                    // Hashtable.Add throws on a duplicate key, so two markets sharing a name or a
                    // code make construction fail.
                    hashName.Add(m.MarketName, m);
                    hashCode.Add(m.MarketCode, m);
                }
            }
            this._dic = new MarketDictionaryUseHashTable(hashName, hashCode);
        }

        public Market FindByCode(string marketCode) {
            return _dic.FindByCode(marketCode);
        }

        public Market FindByName(string marketName) {
            return _dic.FindByName(marketName);
        }

        public MarketCollection GetMarketCollection() {
            return _dic.GetMarketCollection();
        }
    }
}

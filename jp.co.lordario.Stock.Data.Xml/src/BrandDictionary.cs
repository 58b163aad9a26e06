/*
 * Loads a brand dictionary XML file once into an in-memory XPathDocument and answers lookups by
 * building XPath queries against it. Each Brand element carries the shared fields (code, names,
 * units, kana, URL, update time, attribute flags), and each of its Item children gives one listing
 * with a BrandID and a MarketCode that the supplied market dictionary resolves. ExtractBrands
 * turns query results into Brand objects from a Brand element, one per Item, and
 * ExtractBrandFromItemElement builds one from a single Item and its parent. Caller strings enter
 * queries only through ToXPathLiteral. Attribute lookup and dictionary updates throw
 * NotSupportedException.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// Xmlファイルから銘柄情報を読み込むクラスです。
    /// </summary>
    public class BrandDictionary : BrandDictionaryBase {
        /// <summary>
        /// Navigator over the document parsed by Init; every query runs against it, so later edits
        /// to the file are not seen by this instance.
        /// </summary>
        XPathNavigator _navi;
        /// <summary>
        /// Resolves each Item's MarketCode to a Market while brands are built.
        /// </summary>
        IMarketDictionary _mkDic;

        /// <summary>
        /// Rejects a null or empty file name and a null market dictionary, then parses the whole
        /// file at once, so a missing or malformed file fails here rather than at the first lookup.
        /// </summary>
        public BrandDictionary(string fileName, IMarketDictionary mkDic) {
            if (fileName == null) {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0) {
                throw new ArgumentException("param is empty", "fileName");
            }
            if (mkDic == null) {
                throw new ArgumentNullException("mkDic");
            }
            this._mkDic = mkDic;
            Init(fileName);
        }
        
        #region  ファイルの読み込み処理
        private void Init(string fileName) {
            XmlReaderSettings settings = new XmlReaderSettings();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            settings.XmlResolver = null;
            using (XmlReader r = XmlReader.Create(fileName, settings)) {
                // XPathDocument holds the whole file in memory, so the reader can be disposed as
                // soon as the navigator exists.
                XPathDocument d = new XPathDocument(r);
                this._navi = d.CreateNavigator();
            }
        }
        #endregion

        /// <summary>
        /// XPath式に埋め込むための文字列リテラルを作成します。
        /// </summary>
        private static string ToXPathLiteral(string value) {
            // XPath 1.0 string literals have no escape character, so the quote style is chosen
            // from the content; null becomes the empty literal, which contains() treats as
            // matching every value.
            if (value == null) {
                return "''";
            }
            if (value.IndexOf('\'') < 0) {
                return "'" + value + "'";
            }
            if (value.IndexOf('"') < 0) {
                return "\"" + value + "\"";
            }
            // Both quote kinds present: split on apostrophes and rebuild with concat, e.g. It's
            // "x" becomes concat('It', "'", 's "x"').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Builds one Brand per Item child of a Brand element: shared fields come from the Brand
        /// element and repeat in each result, while BrandID and market come from the Item. A Brand
        /// with Items on two markets yields two Brand objects with the same code; one with no Items
        /// yields an empty array.
        /// </summary>
        private Brand[] ExtractBrands(XPathNavigator brandNavi) {
            XPathNodeIterator i = brandNavi.Select("Item");
            // Count is taken before iterating so the array size equals the number of Items.
            Brand[] items = new Brand[i.Count];
            int index = 0;
            while (i.MoveNext()) {
                // Numbers and the time are parsed with XmlConvert in the invariant XML formats the
                // writer produces; a missing or malformed attribute throws instead of defaulting.
                items[index] = new Brand(
                    brandNavi.GetAttribute("Code", String.Empty),
                    i.Current.GetAttribute("BrandID", String.Empty),
                    brandNavi.GetAttribute("SymbolName", String.Empty),
                    brandNavi.GetAttribute("CompanyName", String.Empty),
                    _mkDic.FindByCode(i.Current.GetAttribute("MarketCode", String.Empty)),
                    XmlConvert.ToDouble(brandNavi.GetAttribute("PriceUnit", String.Empty)),
                    XmlConvert.ToDouble(brandNavi.GetAttribute("VolumeUnit", String.Empty)),
                    brandNavi.GetAttribute("Kana", String.Empty),
                    brandNavi.GetAttribute("Url", String.Empty),
                    XmlConvert.ToDateTime(brandNavi.GetAttribute("UpdateTime", String.Empty), XmlDateTimeSerializationMode.Local),
                    (BrandAttribute)XmlConvert.ToInt32(brandNavi.GetAttribute("Attribute", String.Empty)));
                index++;
            }
            return items;
        }

        /// <summary>
        /// Builds one Brand from an Item, reading the shared fields from its parent Brand element;
        /// returns null only if the Item has no parent.
        /// </summary>
        private Brand ExtractBrandFromItemElement(XPathNavigator itemNavi) {
            XPathNodeIterator i = itemNavi.Select("..");
            if (i.MoveNext()) {
                return new Brand(
                    i.Current.GetAttribute("Code", String.Empty),
                    itemNavi.GetAttribute("BrandID", String.Empty),
                    i.Current.GetAttribute("SymbolName", String.Empty),
                    i.Current.GetAttribute("CompanyName", String.Empty),
                    _mkDic.FindByCode(itemNavi.GetAttribute("MarketCode", String.Empty)),
                    XmlConvert.ToDouble(i.Current.GetAttribute("PriceUnit", String.Empty)),
                    XmlConvert.ToDouble(i.Current.GetAttribute("VolumeUnit", String.Empty)),
                    i.Current.GetAttribute("Kana", String.Empty),
                    i.Current.GetAttribute("Url", String.Empty),
                    XmlConvert.ToDateTime(i.Current.GetAttribute("UpdateTime", String.Empty), XmlDateTimeSerializationMode.Local),
                    (BrandAttribute)XmlConvert.ToInt32(i.Current.GetAttribute("Attribute", String.Empty)));
            }
            else {
                return null;
            }
        }

        public override BrandCollection GetBrandCollection() {
            // Every Brand element in document order, expanded into one entry per Item.
            XPathNodeIterator i = _navi.Select("//Brand");
            BrandCollection c = new BrandCollection();
            while (i.MoveNext()) {
                c.AddRange(ExtractBrands(i.Current));
            }
            return c;
        }

        public override BrandCollection GetBrandCollection(BrandAttribute att) {
            throw new NotSupportedException();
        }

        public override BrandCollection GetBrandCollection(Market[] marketList) {
            if (marketList == null) {
                throw new ArgumentNullException("marketList");
            }
            BrandCollection c = new BrandCollection();
            // One query per market, so results are grouped in the order of marketList and then by
            // document order; a brand listed on several requested markets appears once per market.
            for (int i = 0; i < marketList.Length; i++) {
                XPathNodeIterator d = _navi.Select(String.Format(@"//Brand/Item[@MarketCode = {0}]", ToXPathLiteral(marketList[i].MarketCode)));
                while (d.MoveNext()) {
                    c.Add(ExtractBrandFromItemElement(d.Current));
                }
            }
            return c;
        }

        /// <summary>
        /// Substring match on code, symbol name or company name; each matching Brand contributes
        /// all of its Items. An empty or null key matches every brand, since contains() with an
        /// empty string is true.
        /// </summary>
        public override Brand[] Find(string key) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand[contains(@Code, {0}) or contains(@SymbolName, {0}) or contains(@CompanyName, {0})]", ToXPathLiteral(key)));
            // No match gives an empty array, never null.
            if (i.Count == 0) {
                return new Brand[0];
            }
            ArrayList list = new ArrayList();
            while (i.MoveNext()) {
                list.AddRange(ExtractBrands(i.Current));
            }
            Brand[] items = new Brand[list.Count];
            list.CopyTo(items);
            return items;
        }

        /// <summary>
        /// Returns the listings of the sibling element just before the first Brand with the given
        /// code, so it depends on element order in the file; an unknown code or the first element
        /// gives an empty array.
        /// </summary>
        public override Brand[] FindPrev(string currentBrand) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand[@Code = {0}]", ToXPathLiteral(currentBrand)));
            if (i.MoveNext()) {
                if (i.Current.MoveToPrevious()) {
                    return ExtractBrands(i.Current);
                }
            }
            return new Brand[0];
        }

        public override void UpdateDictionary(BrandEditInfo srcInfo) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only the first Brand element with that code is expanded, so duplicate codes later in the
        /// file are not returned.
        /// </summary>
        public override Brand[] FindByCode(string code) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand[@Code = {0}]", ToXPathLiteral(code)));
            if (i.MoveNext()) {
                return ExtractBrands(i.Current);
            }
            return new Brand[0];
        }

        /// <summary>
        /// Matches an Item whose parent has the code and whose own MarketCode equals the market's;
        /// unlike the array-returning finders, a miss throws BrandNotFoundException.
        /// </summary>
        public override Brand FindByCodeAndMarket(string code, Market market) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand/Item[../@Code = {0} and @MarketCode = {1}]", ToXPathLiteral(code), ToXPathLiteral(market.MarketCode)));
            if (i.MoveNext()) {
                return ExtractBrandFromItemElement(i.Current);
            }
            throw new BrandNotFoundException();
        }

        /// <summary>
        /// Mirror of FindPrev using the following sibling; the last element or an unknown code
        /// gives an empty array.
        /// </summary>
        public override Brand[] FindNext(string currentCode) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand[@Code = {0}]", ToXPathLiteral(currentCode)));
            if (i.MoveNext()) {
                if (i.Current.MoveToNext()) {
                    return ExtractBrands(i.Current);
                }
            }
            return new Brand[0];
        }

        /// <summary>
        /// First Item with the BrandID wins; a miss throws.
        /// </summary>
        public override Brand FindByID(string brandID) {
            XPathNodeIterator i = _navi.Select(String.Format("//Brand/Item[@BrandID = {0}]", ToXPathLiteral(brandID)));
            if (i.MoveNext()) {
                return ExtractBrandFromItemElement(i.Current);
            }
            throw new BrandNotFoundException();
        }

        /// <summary>
        /// exactly chooses equality against either name, otherwise substring match, where an empty
        /// name matches every brand. Unlike Find, the code is not searched.
        /// </summary>
        public override Brand[] FindByName(string name, bool exactly) {
            XPathNodeIterator i;
            if (exactly) {
                i = _navi.Select(String.Format("//Brand[@SymbolName = {0} or @CompanyName = {0}]", ToXPathLiteral(name)));
            }
            else {
                i = _navi.Select(String.Format("//Brand[contains(@SymbolName, {0}) or contains(@CompanyName, {0})]", ToXPathLiteral(name)));
            }
            ArrayList list = new ArrayList();
            while (i.MoveNext()) {
                list.AddRange(ExtractBrands(i.Current));
            }
            Brand[] items = new Brand[list.Count];
            list.CopyTo(items);
            return items;
        }

        public override Brand GetDefaultBrand() {
            // Looks up a fixed BrandID; the dictionary file must contain it or this throws
            // BrandNotFoundException with its own message.
            XPathNodeIterator i = _navi.Select("//Brand/Item[@BrandID = '1001A']");
            if (i.MoveNext()) {
                return ExtractBrandFromItemElement(i.Current);
            }
            throw new BrandNotFoundException("規定銘柄が辞書内に見つかりませんでした。");
        }
    }
}

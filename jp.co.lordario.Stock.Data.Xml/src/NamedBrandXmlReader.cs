/*
 * Parses the named brand XML written by NamedBrandXmlWriter into an array of NamedBrandCollection,
 * one per Group element. It streams with XmlTextReader: ReadContents scans for Group start tags
 * and ReadGroup consumes the Brand elements inside each. Each Brand carries its own market code
 * and name, so no market dictionary is needed. A missing file gives an empty array rather than an
 * error.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Text;

namespace jp.co.lordario.Stock.Data.Xml {
    public class NamedBrandXmlReader {
        /// <summary>
        /// 名称付き銘柄情報を読み込みます。
        /// </summary>
        /// <param name="r">Xml読み込み用オブジェクト</param>
        /// <returns>名称付き銘柄情報が返されます。</returns>
        private NamedBrandCollection[] ReadContents(XmlTextReader r) {
            ArrayList list = new ArrayList();
            while (r.Read()) {
                // ReadGroup leaves the reader on the group's end tag, so the next Read continues
                // after it.
                if (r.NodeType == XmlNodeType.Element && r.LocalName == "Group") {
                    list.Add(ReadGroup(r));
                }
            }
            NamedBrandCollection[] items = new NamedBrandCollection[list.Count];
            if (items.Length > 0) {
                list.CopyTo(items);
            }
            return items;
        }
        /// <summary>
        /// 名称付き銘柄情報の中の銘柄情報を読み込みます。
        /// </summary>
        /// <param name="r">Xml読み込み用オブジェクト</param>
        /// <returns>名称付き銘柄情報の中の銘柄情報が返されます。</returns>
        private NamedBrandCollection ReadGroup(XmlTextReader r) {
            // A Group without a Name attribute gets a null name.
            string name = r.GetAttribute("Name");
            NamedBrandCollection group = new NamedBrandCollection(name);
            // A self-closing Group has no children and no end tag, so reading on would run into
            // following content.
            if (r.IsEmptyElement) {
                return group;
            }
            r.Read();
            // Stops at the next node named Group, normally this group's end tag.
            while (!r.EOF && r.LocalName != "Group") {
                if (r.NodeType == XmlNodeType.Element && r.LocalName == "Brand") {
                    try {
                        // A missing number or time makes XmlConvert throw and abort the whole
                        // read; only BrandNotFoundException is caught, dropping that brand and
                        // keeping the rest of the group.
                        group.Add(new Brand(
                            r.GetAttribute("Code"),
                            r.GetAttribute("BrandID"),
                            r.GetAttribute("SymbolName"),
                            r.GetAttribute("CompanyName"),
                            new Market(r.GetAttribute("MarketCode"), r.GetAttribute("MarketName")),
                            XmlConvert.ToDouble(r.GetAttribute("PriceUnit")),
                            XmlConvert.ToDouble(r.GetAttribute("VolumeUnit")),
                            r.GetAttribute("Kana"),
                            r.GetAttribute("Url"),
                            XmlConvert.ToDateTime(r.GetAttribute("UpdateTime"), XmlDateTimeSerializationMode.Local),
                            (BrandAttribute)XmlConvert.ToInt32(r.GetAttribute("Attribute"))
                            ));
                    }
                    catch (BrandNotFoundException) {
                        // 無視する。
                    }
                }
                r.Read();
            }
            return group;
        }

        /// <summary>
        /// 指定されたファイル名から名称付き銘柄ファイルを読み込みます。
        /// </summary>
        /// <param name="fileName">
        /// 名称付き銘柄情報ファイル名を指定します。
        /// 指定するファイルが存在しない場合は新たに空の <see cref="NamedBrandCollection"/> を
        /// 構築します。
        /// </param>
        /// <returns>ファイルから読みだした情報を含んだ<see cref="NamedBrandCollection"/>オブジェクトを返します。</returns>
        public NamedBrandCollection[] Read(string fileName) {
            // A missing file counts as having no groups, so a first run starts empty.
            if (!File.Exists(fileName)) {
                return new NamedBrandCollection[0];
            }
            using (StreamReader f = new StreamReader(fileName, Encoding.UTF8)) {
                XmlTextReader r = new XmlTextReader(f);
                // External DTDs and entities are not resolved.
                r.XmlResolver = null;
                return ReadContents(r);
            }
        }

        /// <summary>
        /// 指定されたTextReaderから名称付き銘柄ファイルを読み込みます。
        /// </summary>
        /// <param name="reader">
        /// 名称付き銘柄情報ファイルを参照するTextReaderオブジェクトを指定します。
        /// </param>
        /// <returns>ファイルから読みだした情報を含んだ<see cref="NamedBrandCollection"/>オブジェクトを返します。</returns>
        /// <exception cref="ArgumentNullException">readerがnullの場合に発生します。</exception>
        public NamedBrandCollection[] Read(TextReader reader) {
            XmlTextReader r = new XmlTextReader(reader);
            r.XmlResolver = null;
            try {
                return ReadContents(r);
            }
            finally {
                // Closed even when parsing throws.
                r.Close();
            }
        }
    }
}

/*
 * Loads the chart data settings from XML by building an internal subclass of
 * DratanorDataConfigBase that fills its inherited fields straight from elements and attributes.
 * Both Read overloads only construct that subclass. The file overload checks the name, loads the
 * file and runs the base ValidateFields, while the XmlDocument overload fills without validating.
 * FillData binds a prefix to the root namespace and then fills high/low lines, M lines, step
 * lines, moving averages, the fund line and the trading value boxes, in that order. Booleans are
 * read lowercased and colours as signed ARGB integers, which is how the writer emits them.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Config
{
    /// <summary>
    /// Reads the XML written by DratanorDataConfigXmlWriter and builds a DratanorDataConfigBase from it.
    /// </summary>
    public class DratanorDataConfigXmlReader
    {
        #region nested class -- DratanorDataConfig

        [Serializable]
        internal class DratanorDataConfig : DratanorDataConfigBase
        {
            /// <summary>
            /// Throws ArgumentNullException, ArgumentException for an empty name, or
            /// FileNotFoundException before any parsing; a whitespace-only name reaches
            /// File.Exists, which returns false, so it ends in FileNotFoundException.
            /// </summary>
            public DratanorDataConfig(string fileName)
            {
                if (fileName == null)
                {
                    throw new ArgumentNullException("fileName");
                }
                else if (fileName.Length == 0)
                {
                    throw new ArgumentException("param is empty", "fileName");
                }

                // ファイルの存在チェック
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("指定された自在戦略データ設定ファイルが見つかりません。", fileName);
                }

                // XML読込
                XmlDocument doc = new XmlDocument();

                // The reader is disposed as soon as the document is loaded, so the file is not
                // held open while fields are filled.
                using (StreamReader rdr = new StreamReader(fileName))
                {
                    doc.Load(rdr);
                }

                // Validation runs only after every field is filled, and only on this file-based
                // path.
                this.FillData(doc);

                //値チェック
                base.ValidateFields();
            }

            /// <summary>
            /// Fills without calling ValidateFields, so values arriving through this path are not
            /// checked.
            /// </summary>
            public DratanorDataConfig(XmlDocument doc)
            {
                if (doc == null)
                    throw new ArgumentNullException("doc");

                this.FillData(doc);
            }

            /// <summary>
            /// Virtual and called from both constructors, so an override runs before the body of
            /// any derived constructor. Elements are looked up as direct children of the root,
            /// except the trading value boxes, which are searched anywhere in the document.
            /// </summary>
            protected virtual void FillData(XmlDocument doc)
            {
                XmlElement root = doc.DocumentElement;    // ルート要素

                // 名前空間を用意
                XmlNamespaceManager nsmng = new XmlNamespaceManager(doc.NameTable);
                // XPath cannot match a default namespace without a prefix, so the root's namespace
                // URI is bound to inv and every query below uses it. Child elements written under
                // a root with a default namespace inherit it, so they match.
                nsmng.AddNamespace("inv", root.NamespaceURI);

                // 各要素をフィル
                this.FillHighLowConfig(root, nsmng);
                this.FillMLineConfig(root, nsmng);
                this.FillStepLineConfig(root, nsmng);
                this.FillPriceAveConfig(root, nsmng);
                this.FillActiveBuyConfig(root,nsmng);
                this.FillBalanceBuyConfig(root, nsmng);
            }

            private void FillActiveBuyConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                // A missing element or attribute leaves a null that throws NullReferenceException
                // below; unlike the trading value boxes, there is no default here.
                XmlNode targetNode = root.SelectSingleNode("inv:ActiveBuyChartConfig", nsmng);

                // Booleans are lowercased because bool.ToString writes "True" or "False", while
                // XmlConvert.ToBoolean accepts only lowercase true/false or 1/0.
                this._activeBuyLineConfig = new DratanorActiveBuyLineConfig(
                    XmlConvert.ToBoolean(targetNode.Attributes["Visible"].Value.ToLower())
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["FirstColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["SecondColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["ThirdColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["FourthColor"].Value))
                    );
            }

            private void FillHighLowConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                this._nearHighLowLineConfig = this.CreateHighLowConfig(
                    root.SelectSingleNode("inv:NearHighLowLine", nsmng));

                this._sHighLowLineConfig = this.CreateHighLowConfig(
                    root.SelectSingleNode("inv:SHighLowConfig", nsmng));

                this._mHighLowLineConfig = this.CreateHighLowConfig(
                    root.SelectSingleNode("inv:MHighLowConfig", nsmng));

                this._lHighLowLineConfig = this.CreateHighLowConfig(
                    root.SelectSingleNode("inv:LHighLowConfig", nsmng));

                this._maxHighLowLineConfig = this.CreateHighLowConfig(
                    root.SelectSingleNode("inv:MaxHighLowConfig", nsmng));
            }

            /// <summary>
            /// Colours come back through Color.FromArgb on the stored signed integer, so "-65536"
            /// gives opaque red; the result is a plain ARGB colour, not a named one.
            /// </summary>
            private HighLowLineChartConfig CreateHighLowConfig(XmlNode targetNode)
            {
                return new HighLowLineChartConfig(
                    XmlConvert.ToInt32(targetNode.Attributes["Days"].Value)
                    , XmlConvert.ToBoolean(targetNode.Attributes["DaysFixed"].Value.ToLower())
                    , XmlConvert.ToBoolean(targetNode.Attributes["Visible"].Value.ToLower())
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["HighColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["LowColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(targetNode.Attributes["LineColor"].Value)));
            }

            private void FillMLineConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                // Each MLine element is routed by its Type attribute compared in upper case, so
                // "xs" and "XS" both fill the XS line. Types other than XS, S, M and L are
                // skipped, and a later element of the same type replaces an earlier one. A type
                // with no element leaves its field as it was.
                XmlNodeList targetNodeList = root.SelectNodes("inv:MLine", nsmng);
                string key;

                foreach (XmlNode targetNode in targetNodeList)
                {
                    key = targetNode.Attributes["Type"].Value.ToUpper();

                    if (key == "XS")
                    {
                        this._xsLineConfig = this.CreateMLineConfig(targetNode);
                    }
                    else if (key == "S")
                    {
                        this._sLineConfig = this.CreateMLineConfig(targetNode);
                    }
                    else if (key == "M")
                    {
                        this._mLineConfig = this.CreateMLineConfig(targetNode);
                    }
                    else if (key == "L")
                    {
                        this._lLineConfig = this.CreateMLineConfig(targetNode);
                    }
                }
            }

            private MLineChartConfig CreateMLineConfig(XmlNode node)
            {
                // The config keeps the Type text as written, not uppercased, and its last argument
                // is the constant 2 rather than a value from the element.
                return new MLineChartConfig(
                    node.Attributes["Type"].Value
                    , XmlConvert.ToInt32(node.Attributes["Days"].Value)
                    , XmlConvert.ToBoolean(node.Attributes["DaysFixed"].Value.ToLower())
                    , XmlConvert.ToInt32(node.Attributes["CompareSpan"].Value)
                    , XmlConvert.ToBoolean(node.Attributes["Visible"].Value.ToLower())
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["LineColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["TrendUpColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["TrendDownColor"].Value))
                    , 2);
            }

            private void FillStepLineConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                // The path goes through the StepLine parent element; if the parent or the child is
                // missing, CreateStepLineConfig throws NullReferenceException.
                this._buyStepLineChartConfig = this.CreateStepLineConfig(
                    root.SelectSingleNode("inv:StepLine/inv:BuyStepLineConfig", nsmng));

                this._selStepLineChartConfig = this.CreateStepLineConfig(
                    root.SelectSingleNode("inv:StepLine/inv:SelStepLineConfig", nsmng));

                // The combined flag is the OR of both lines, so it is true if either one is
                // visible.
                this._stepLineChartVisible =
                    this._buyStepLineChartConfig.Visible || this._selStepLineChartConfig.Visible;
            }

            private StepLineChartConfig CreateStepLineConfig(XmlNode node)
            {
                // Visible and NoneReachVisible come from the shared StepLine parent, so buy and
                // sell always receive the same two flags; only the colours and LineDays differ per
                // child.
                XmlNode parentNode = node.ParentNode;

                return new StepLineChartConfig(
                    XmlConvert.ToBoolean(parentNode.Attributes["Visible"].Value.ToLower())
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["StepLineColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["GoLineColor"].Value))
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["WithdrawLineColor"].Value))
                    , XmlConvert.ToInt32(node.Attributes["LineDays"].Value)
                    , XmlConvert.ToBoolean(parentNode.Attributes["NoneReachVisible"].Value.ToLower()));
            }

            private void FillPriceAveConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                // The DataType filter values match the EnumStockDataType member names the writer
                // stores, so renaming an enum member would make these queries select nothing.
                XmlNodeList nodeList = root.SelectNodes("inv:PriceMoveAverage[@DataType='Day']", nsmng);

                // 日足の移動平均線
                this.FillPriceAveConfig(nodeList, this._priceAveList);

                // 週足の移動平均線
                nodeList = root.SelectNodes("inv:PriceMoveAverage[@DataType='Week']", nsmng);
                this.FillPriceAveConfig(nodeList, this._weekPriceAveList);

                // 月足の移動平均線
                nodeList = root.SelectNodes("inv:PriceMoveAverage[@DataType='Month']", nsmng);
                this.FillPriceAveConfig(nodeList, this._monthPriceAveList);

                // 出来高の移動平均線
                XmlNode node = root.SelectSingleNode("inv:VolumeMoveAverage", nsmng);

                this._volAveConfig = new MoveAverageChartConfig(
                    int.Parse(node.Attributes["Days"].Value)
                    , XmlConvert.ToBoolean(node.Attributes["Visible"].Value.ToLower())
                    , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["LineColor"].Value))
                    , XmlConvert.ToBoolean(node.Attributes["DaysFixed"].Value.ToLower()));
            }

            /// <summary>
            /// Appends to the list passed in and never clears it; with no matching nodes, the list
            /// is left as it was.
            /// </summary>
            private void FillPriceAveConfig(XmlNodeList nodeList
                , List<MoveAverageChartConfig> config)
            {
                foreach (XmlNode node in nodeList)
                {
                    config.Add(new MoveAverageChartConfig(
                        XmlConvert.ToInt32(node.Attributes["Days"].Value)
                        , XmlConvert.ToBoolean(node.Attributes["Visible"].Value.ToLower())
                        , Color.FromArgb(XmlConvert.ToInt32(node.Attributes["LineColor"].Value))
                        , XmlConvert.ToBoolean(node.Attributes["DaysFixed"].Value.ToLower())));
                }
            }

            private void FillBalanceBuyConfig(XmlElement root, XmlNamespaceManager nsmng)
            {
                // The // form searches the whole document, so these elements are found even when
                // nested below the root, and the first match in document order is used.
                XmlNode node = root.SelectSingleNode("//inv:BalanceBuyConfig1", nsmng);
                this._balanceBuy1Line = this.CreateBalanceBuyConfig(node);

                node = root.SelectSingleNode("//inv:BalanceBuyConfig2", nsmng);
                this._balanceBuy2Line = this.CreateBalanceBuyConfig(node);

                // 需給不安定時の売買代金ボックス
                node = root.SelectSingleNode("//inv:DefectBuyBoxChartConfig", nsmng);
                // An absent element gives a fixed default box instead of an exception.
                if (node == null)
                {
                    // 新しタグに対応するため、ノードがなかった場合、デフォルト値を指定する
                    this._defectBuyLine = new BalanceBuyChartConfig(true, Color.FromArgb(0, 255, 128), Color.Red, 15, 0.12);
                }
                else
                {
                    this._defectBuyLine = this.CreateBalanceBuyConfig(node);
                }

                // 新高値時の売買代金ボックス
                node = root.SelectSingleNode("//inv:SuddenRiseBuyChartConfig", nsmng);
                if (node == null)
                {
                    // 新しタグに対応するため、ノードがなかった場合、デフォルト値を指定する
                    this._suddenRiseBuyLine = new BalanceBuyChartConfig(true, Color.Green, Color.Brown, 1, 0, 0);
                }
                else
                {
                    this._suddenRiseBuyLine = this.CreateBalanceBuyConfig(node);
                }
            }

            private BalanceBuyChartConfig CreateBalanceBuyConfig(XmlNode node)
            {
                BalanceBuyChartConfig config = new BalanceBuyChartConfig(
                        true,
                        Color.FromArgb(XmlConvert.ToInt32(node.Attributes["BoxColor"].Value)),
                        Color.FromArgb(XmlConvert.ToInt32(node.Attributes["VolumeColor"].Value)),
                        XmlConvert.ToInt32(node.Attributes["BoxSpan"].Value),
                        XmlConvert.ToDouble(node.Attributes["BoxHeightRate"].Value),
                        node.Attributes["BoxTopRate"] != null ? XmlConvert.ToDouble(node.Attributes["BoxTopRate"].Value) : 0);

                return config;
            }
        }

        #endregion

        #region public method

        /// <summary>
        /// Builds from an already loaded document without ValidateFields; a null doc throws
        /// ArgumentNullException.
        /// </summary>
        public DratanorDataConfigBase Read(XmlDocument doc)
        {
            return new DratanorDataConfig(doc);
        }

        /// <summary>
        /// Loads and validates the named file; the nested constructor throws for a null, empty or
        /// missing name.
        /// </summary>
        public DratanorDataConfigBase Read(string fileName)
        {
            return new DratanorDataConfig(fileName);
        }
        #endregion
    }
}

/*
 * Writes the chart data settings to XML in the layout the reader parses. WriteXml opens a root
 * element that declares a default namespace and passes the writer to the virtual Write, which
 * emits the setting groups in a fixed order. It then ends the document, which closes the root. Two
 * public entry points wrap this, one writing into a string and one into a UTF-8 file, and each
 * closes the writer in a finally block. Booleans go out through bool.ToString, integers through
 * ToString, and colours as signed ToArgb integers.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Config
{
	/// <summary>
	/// Serialises a DratanorDataConfigBase to XML in the element and attribute layout that
	/// DratanorDataConfigXmlReader expects. Element names, attribute names and the DataType and Type
	/// values must stay in step with the reader.
	/// </summary>
	public class DratanorDataConfigXmlWriter
	{
		public DratanorDataConfigXmlWriter() { }

		/// <summary>
		/// Protected virtual so a derived writer can emit more or different elements. It runs while
		/// the root element is open, and each group is closed before the next starts, so the groups
		/// become siblings under the root.
		/// </summary>
		protected virtual void Write(DratanorDataConfigBase dataConfig, XmlTextWriter writer)
		{
			// The reader looks elements up by name, so their order does not matter to it. However,
			// every group except the two trading value boxes must be present, because the reader
			// has no fallback for them.
			writer.WriteComment("高値安値ライン設定");

			// 高値安値ライン
			this.WriteHighLowLineConfigElement(writer, "NearHighLowLine", dataConfig.NearHighLow);
			this.WriteHighLowLineConfigElement(writer, "SHighLowConfig", dataConfig.SHighLow);
			this.WriteHighLowLineConfigElement(writer, "MHighLowConfig", dataConfig.MHighLow);
			this.WriteHighLowLineConfigElement(writer, "LHighLowConfig", dataConfig.LHighLow);
			this.WriteHighLowLineConfigElement(writer, "MaxHighLowConfig", dataConfig.MaxHighLow);

			// ＭＬライン
			this.WriteMLineConfigElement(writer, dataConfig.XSLine);
			this.WriteMLineConfigElement(writer, dataConfig.SLine);
			this.WriteMLineConfigElement(writer, dataConfig.MLine);
			this.WriteMLineConfigElement(writer, dataConfig.LLine);

			// 日足移動平均線
			this.WriteMoveAverageConfigElement(writer, dataConfig.PriceAvesD, EnumStockDataType.Day);

			// 週足移動平均線
			this.WriteMoveAverageConfigElement(writer, dataConfig.PriceAvesW, EnumStockDataType.Week);

			// 月足移動平均線
			this.WriteMoveAverageConfigElement(writer, dataConfig.PriceAvesM, EnumStockDataType.Month);

			// 出来高
			this.WriteVolAveConfigElement(writer, dataConfig.VolumeAve);

            // 投信ライン
            this.WriteActiveBuyConfigElement(writer, dataConfig.ActiveBuyLine);

			// ステップライン
			this.WriteStepLineConfigElement(writer, 
				dataConfig.BuyStepLine, dataConfig.SelStepLine);

			// 売買代金ボックス
			this.WriteBalanceBuyConfigElement(writer, "BalanceBuyConfig1", dataConfig.BalanceBuy1);
			this.WriteBalanceBuyConfigElement(writer, "BalanceBuyConfig2", dataConfig.BalanceBuy2);

			// 不備と新高値時の売買代金ボックス
			this.WriteBalanceBuyConfigElement(writer, "DefectBuyBoxChartConfig", dataConfig.DefectBuyLine);
			this.WriteBalanceBuyConfigElement(writer, "SuddenRiseBuyChartConfig", dataConfig.SuddenRiseBuyLine);
		}

        private void WriteActiveBuyConfigElement(XmlTextWriter w, DratanorActiveBuyLineConfig config)
        {
            w.WriteStartElement("ActiveBuyChartConfig");
            // bool.ToString gives "True" or "False"; the reader lowercases the value before
            // XmlConvert.ToBoolean.
            w.WriteAttributeString("Visible", config.Visible.ToString());
            w.WriteAttributeString("FirstColor", config.Level1.ToArgb().ToString());
            w.WriteAttributeString("SecondColor", config.Level2.ToArgb().ToString());
            w.WriteAttributeString("ThirdColor", config.Level3.ToArgb().ToString());
            w.WriteAttributeString("FourthColor", config.Level4.ToArgb().ToString());
            w.WriteEndElement();
        }

        private void WriteHighLowLineConfigElement(XmlTextWriter w, string localName, HighLowLineChartConfig config)
        {
            w.WriteStartElement(localName);
            // ToArgb packs alpha, red, green and blue into one signed int, so opaque red is
            // written as "-65536" and the reader restores it with Color.FromArgb.
            w.WriteAttributeString("LineColor", config.LineColor.ToArgb().ToString());
            w.WriteAttributeString("Days", config.Day.ToString());
            w.WriteAttributeString("Visible", config.Visible.ToString());
            w.WriteAttributeString("HighColor", config.HighColor.ToArgb().ToString());
            w.WriteAttributeString("LowColor", config.LowColor.ToArgb().ToString());
            w.WriteAttributeString("DaysFixed", config.DaysFixed.ToString());
            w.WriteEndElement();
        }

        private void WriteMLineConfigElement(XmlTextWriter w, MLineChartConfig config)
        {
            w.WriteStartElement("MLine");
            w.WriteAttributeString("Type", config.Type);
            w.WriteAttributeString("Visible", config.Visible.ToString());
            w.WriteAttributeString("TrendUpColor", config.TrendUpColor.ToArgb().ToString());
            w.WriteAttributeString("TrendDownColor", config.TrendDownColor.ToArgb().ToString());
            w.WriteAttributeString("CompareSpan", config.CompareDay.ToString());
            w.WriteAttributeString("Days", config.Day.ToString());
            w.WriteAttributeString("DaysFixed", config.DayFixed.ToString());
            w.WriteAttributeString("LineColor", config.LineColor.ToArgb().ToString());
            w.WriteAttributeString("LineWidth", config.PenSize.ToString());
            w.WriteEndElement();
        }

        /// <summary>
        /// Writes one PriceMoveAverage element per list entry, with DataType set to the enum name,
        /// for example "Day", which the reader's filters select on. An empty list writes nothing
        /// for that period.
        /// </summary>
        private void WriteMoveAverageConfigElement(XmlTextWriter w, List<MoveAverageChartConfig> configList, EnumStockDataType dataType)
        {
            foreach (MoveAverageChartConfig config in configList)
            {
                w.WriteStartElement("PriceMoveAverage");
                w.WriteAttributeString("Days", config.Day.ToString());
                w.WriteAttributeString("DaysFixed", config.DayFixed.ToString());
                w.WriteAttributeString("Visible", config.Visible.ToString());
                w.WriteAttributeString("LineColor", config.LineColor.ToArgb().ToString());
                w.WriteAttributeString("DataType", dataType.ToString());
                w.WriteEndElement();
            }
        }

        private void WriteStepLineConfigElement(
            XmlTextWriter w, StepLineChartConfig buyLineConfig, StepLineChartConfig selLineConfig)
        {
            w.WriteStartElement("StepLine");
            // Buy and sell share one Visible and one NoneReachVisible attribute, each the OR of
            // both lines. For example, buy visible and sell hidden writes Visible="True", and the
            // reader then gives both lines Visible true.
            w.WriteAttributeString("Visible", (buyLineConfig.Visible || selLineConfig.Visible).ToString());
            w.WriteAttributeString("NoneReachVisible", (buyLineConfig.IsDrawNoneReach || selLineConfig.IsDrawNoneReach).ToString());

            this.WriteStepLineConfigChildElement(w, "BuyStepLineConfig", buyLineConfig);
            this.WriteStepLineConfigChildElement(w, "SelStepLineConfig", selLineConfig);

            w.WriteEndElement();
        }

        /// <summary>
        /// Only the colours and LineDays are written per line; the flags live on the StepLine
        /// parent.
        /// </summary>
        private void WriteStepLineConfigChildElement(XmlTextWriter w, string localName, StepLineChartConfig config)
        {
            w.WriteStartElement(localName);
            w.WriteAttributeString("GoLineColor", config.GoColor.ToArgb().ToString());
            w.WriteAttributeString("WithdrawLineColor", config.WithdrawColor.ToArgb().ToString());
            w.WriteAttributeString("StepLineColor", config.StepColor.ToArgb().ToString());
            w.WriteAttributeString("LineDays", config.LineDays.ToString());

            w.WriteEndElement();
        }

        private void WriteVolAveConfigElement(XmlTextWriter w, MoveAverageChartConfig volAveConfig)
        {
            w.WriteStartElement("VolumeMoveAverage");
            w.WriteAttributeString("Days", volAveConfig.Day.ToString());
            w.WriteAttributeString("Visible", volAveConfig.Visible.ToString());
            w.WriteAttributeString("DaysFixed", volAveConfig.DayFixed.ToString());
            w.WriteAttributeString("LineColor", volAveConfig.LineColor.ToArgb().ToString());

            w.WriteEndElement();
        }

        private void WriteBalanceBuyConfigElement(XmlTextWriter w, string localName, BalanceBuyChartConfig config)
        {
            w.WriteStartElement(localName);
            w.WriteAttributeString("BoxColor", config.BoxColor.ToArgb().ToString());
            w.WriteAttributeString("VolumeColor", config.VolumeColor.ToArgb().ToString());
            w.WriteAttributeString("BoxSpan", config.BoxSpan.ToString());
            w.WriteAttributeString("BoxHeightRate", XmlConvert.ToString(config.BoxHeightRate));
            w.WriteAttributeString("BoxTopRate", XmlConvert.ToString(config.BoxTopRate));

            w.WriteEndElement();
        }

        /// <summary>
        /// Indentation is set before anything is written so that it applies to all output.
        /// WriteStartDocument(true) adds standalone="yes" to the declaration.
        /// </summary>
        private void WriteXml(DratanorDataConfigBase dataConfig, XmlTextWriter w)
        {
            w.Indentation = 2;
            w.Formatting = Formatting.Indented;
            w.WriteStartDocument(true);

            w.WriteStartElement("GoldenRuleConfig");
            // Declaring the default namespace on the root puts every unprefixed child element in
            // that namespace when parsed, which is the URI the reader binds its inv prefix to.
            w.WriteAttributeString("xmlns", "http://www.stockchart.example/GoldenRuleConfig.xsd");
            this.Write(dataConfig, w);
            // WriteEndDocument closes the root element that was left open above.
            w.WriteEndDocument();
        }

        public string WriteXml(DratanorDataConfigBase dataConfig)
        {
            StringBuilder bldr = new StringBuilder();

            // The StringWriter appends into bldr, so the text is read from the builder, and the
            // writer is closed only after the string is taken.
            XmlTextWriter w = new XmlTextWriter(new StringWriter(bldr));
            try
            {
                this.WriteXml(dataConfig, w);
                return bldr.ToString();
            }
            finally
            {
                w.Close();
            }
        }

        /// <summary>
        /// Rejects a null config and a null, empty or whitespace-only name before the file is
        /// created.
        /// </summary>
        public void WriteXml(DratanorDataConfigBase dataConfig, string fileName)
		{
			if (dataConfig == null)
			{
				throw new ArgumentNullException("dataConfig");
			}

			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			else if (fileName.Trim().Length == 0)
			{
				throw new ArgumentException("param is empty", "fileName");
			}

			// This constructor creates or overwrites the file at once; if writing throws, the
			// finally block still closes it, leaving a partly written file.
			XmlTextWriter w = new XmlTextWriter(fileName, Encoding.UTF8);
			try
			{
				this.WriteXml(dataConfig, w);
			}
			finally
			{
				w.Close();
			}
		}
	}
}

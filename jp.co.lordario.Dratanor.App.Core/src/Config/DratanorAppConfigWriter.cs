/*
 * Serializes a DratanorAppConfig into an indented XML document rooted at DratanorAppConfig, with
 * the sections ChartSetting, DetailPanelSetting, DataAppendOption and ExtractOption. The two
 * public Write overloads differ only in the destination: one returns the text built in a
 * StringBuilder, the other writes a UTF-8 file. Both delegate to WriteXml and close the
 * XmlTextWriter in a finally block, even when serialization throws.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using jp.co.lordario.Dratanor.App.Core;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// Serializes a DratanorAppConfig to XML, either to a string or to a UTF-8 file, with the same
	/// element layout for both.
	/// </summary>
	public class DratanorAppConfigWriter
	{
		public DratanorAppConfigWriter()
		{ }

		/// <summary>
		/// Writes one empty DetailItem element carrying the panel's ID, title, index and
		/// visibility. The boolean is lowercased, so True becomes "true", which is the same form
		/// XmlConvert produces elsewhere.
		/// </summary>
		void WriteDetailInfoSetting(XmlTextWriter w, DetailInfoPanelSetting setting, string id)
		{
			w.WriteStartElement("DetailItem");
			w.WriteAttributeString("ID", id);
			w.WriteAttributeString("Title", setting.Title);
			w.WriteAttributeString("Index", setting.Index.ToString());
			w.WriteAttributeString("Visible", setting.Visible.ToString().ToLower());
			w.WriteEndElement();
		}

		/// <summary>
		/// Throws ArgumentNullException for a null config before anything is written. The XML
		/// declaration is written with standalone set to yes.
		/// </summary>
		void WriteXml(DratanorAppConfig appConfig, XmlTextWriter w)
		{
			if (appConfig == null)
			{
				throw new ArgumentNullException("appConfig");
			}

			// Each nested element goes on its own line, indented two spaces deeper than its
			// parent.
			w.Indentation = 2;
			w.Formatting = Formatting.Indented;

			// 文書の開始
			w.WriteStartDocument(true);

			// ルート
			w.WriteStartElement("DratanorAppConfig");

			w.WriteElementString("StartUpBrandID", appConfig.StartUpBrandID);
			w.WriteElementString("DetailInfoVisible", appConfig.DetailBarVisible.ToString().ToLower());
			w.WriteElementString("IndexChartVisible", appConfig.IndexChartVisible.ToString().ToLower());

			// チャート設定
			w.WriteStartElement("ChartSetting");
			// Colors are stored as the signed ARGB integer in decimal. For example, opaque white
			// (0xFFFFFFFF) is written as -1, so any opaque color comes out negative.
			w.WriteElementString("BackColor", appConfig.ChartBackColor.ToArgb().ToString());
			w.WriteElementString("ForeColor", appConfig.ChartForeColor.ToArgb().ToString());
			w.WriteElementString("BorderColor", appConfig.ChartBorderColor.ToArgb().ToString());
			w.WriteElementString("TitleGradColor1", appConfig.TitleGradColor1.ToArgb().ToString());
			w.WriteElementString("TitleGradColor2", appConfig.TitleGradColor2.ToArgb().ToString());
			w.WriteElementString("BuyColor", appConfig.BuyColor.ToArgb().ToString());
			w.WriteElementString("SelColor", appConfig.SelColor.ToArgb().ToString());
			w.WriteElementString("TitleForeColor", appConfig.TitleForeColor.ToArgb().ToString());
			w.WriteElementString("UserColor", appConfig.UserColor.ToArgb().ToString());
		
			// Font
			w.WriteStartElement("Font");
			w.WriteAttributeString("Name", appConfig.FontName);
			w.WriteAttributeString("Size", appConfig.FontSize.ToString());
			w.WriteEndElement();

			// その他
			w.WriteStartElement("DefaultIndexChart");
			// Enum values are written as their int value. Renumbering the enum members therefore
			// changes what an existing file means.
			w.WriteString(XmlConvert.ToString((int)appConfig.DefaultIndexChart));
			w.WriteEndElement();

			w.WriteStartElement("SpanListIndex");
			w.WriteString(XmlConvert.ToString(appConfig.ChartSpanListIndex));
			w.WriteEndElement();

			w.WriteStartElement("ScaleSplitCount");
			w.WriteString(XmlConvert.ToString(appConfig.ScaleSplitCount));
			w.WriteEndElement();

			w.WriteStartElement("UseSmoothingMode");
			w.WriteString(XmlConvert.ToString(appConfig.UseSmoothingMode));
			w.WriteEndElement();

			w.WriteStartElement("UsePricePicker");
			w.WriteString(XmlConvert.ToString(appConfig.PricePickerVisible));
			w.WriteEndElement();

			w.WriteStartElement("DefaultMainChart");
			w.WriteString(XmlConvert.ToString((int)appConfig.DefaultMainChartType));
			w.WriteEndElement();

			// Closes ChartSetting, which also encloses the Font and option elements above it.
			// Moving this line would change their nesting.
			w.WriteEndElement();// end of the ChartSetting

			// 詳細項目
			w.WriteStartElement("DetailPanelSetting");
			// The ID strings are independent of the property names; for example, MoveAverageInfo
			// is written as "MoveAveInfo" and MoveAveDisInfo as "MoveAve". Only these strings
			// decide the XML keys.
			WriteDetailInfoSetting(w, appConfig.BaseStockInfo, "BaseStock");
			WriteDetailInfoSetting(w, appConfig.BalanceBuy1Info, "BalanceBuy1");
			WriteDetailInfoSetting(w, appConfig.BalanceBuy2Info, "BalanceBuy2");
			WriteDetailInfoSetting(w, appConfig.BalanceBuy3Info, "BalanceBuy3");
			WriteDetailInfoSetting(w, appConfig.BalanceBuyCommonInfo, "BalanceBuyCommon");
			WriteDetailInfoSetting(w, appConfig.LowPriceAlertInfo, "LowPriceAlert");
			WriteDetailInfoSetting(w, appConfig.SLineInfo, "SLine");
			WriteDetailInfoSetting(w, appConfig.MLineInfo, "MLine");
			WriteDetailInfoSetting(w, appConfig.LLineInfo, "LLine");
			WriteDetailInfoSetting(w, appConfig.SBriskInfo, "SBrisk");
			WriteDetailInfoSetting(w, appConfig.MBriskInfo, "MBrisk");
			WriteDetailInfoSetting(w, appConfig.LBriskInfo, "LBrisk");
			WriteDetailInfoSetting(w, appConfig.MoveAverageInfo, "MoveAveInfo");
			WriteDetailInfoSetting(w, appConfig.MoveAveDisInfo, "MoveAve");
			WriteDetailInfoSetting(w, appConfig.OtherInfo, "Other");

			w.WriteEndElement();

			// DataAppendOption
			w.WriteStartElement("DataAppendOption");
			w.WriteStartElement("ExecuteExtract");
			w.WriteString(XmlConvert.ToString(appConfig.ExecuteExtractAtDataUpdate));
			w.WriteEndElement();
			w.WriteEndElement();

			// 抽出設定
			w.WriteStartElement("ExtractOption");
			w.WriteElementString("ShowPrintView", XmlConvert.ToString(appConfig.ShowPrintViewAfterExtract));
			w.WriteElementString("UseNewWindowAtWeb", XmlConvert.ToString(appConfig.UseNewWindowAtWeb));
			w.WriteEndElement();

			// ルートの終了
			w.WriteEndElement();	// DratanorAppConfig

			// 文書の終了
			w.WriteEndDocument();
		}

		/// <summary>
		/// Because the underlying StringWriter reports UTF-16, the declaration in the returned text
		/// names utf-16 rather than utf-8.
		/// </summary>
		public string Write(DratanorAppConfig appConfig)
		{
			StringBuilder sb = new StringBuilder();
			XmlTextWriter w = new XmlTextWriter(new StringWriter(sb));
			try
			{
				WriteXml(appConfig, w);
				return sb.ToString();
			}
			finally
			{
				w.Close();
			}
		}

		/// <summary>
		/// Rejects a null or empty file name before anything is opened, then writes the same XML to
		/// that file, creating it or overwriting an existing one.
		/// </summary>
		public void Write(DratanorAppConfig appConfig, string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			if (fileName.Length == 0)
			{
				throw new ArgumentException("param is empty", "fileName");
			}

			XmlTextWriter w = new XmlTextWriter(fileName, Encoding.UTF8);
			try
			{
				WriteXml(appConfig, w);
			}
			finally
			{
				w.Close();
			}
		}
	}
}

/*
 * Builds the application's display and startup settings from an XML configuration document, or
 * fills in built-in defaults when no document is given. Both XML constructors pass the root
 * element to Fill, which reads every field in one pass. A few elements fall back to defaults when
 * missing, but most are required and a missing one makes Fill throw. The detail-panel entries are
 * built by two CreateDetailInfoSetting overloads: one demands the item, the other supplies a
 * default for it. After construction, every value is a plain read/write property; ScaleSplitCount
 * is the only property that checks what it is given.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Chart;

using System.Configuration;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// DratanorAppConfig „ÅÆÊ¶ÇË¶Å„ÅÆË™¨Êòé„Åß„Åô„ÄÇ
	/// </summary>
	[Serializable]
	public class DratanorAppConfig
	{
		/// <summary>
		/// Read from the root's StartUpBrandID child; the parameterless constructor leaves it null.
		/// </summary>
		private string _startBrandID;
		private bool _detailBarVisible;
		private bool _indexChartVisible;
		/// <summary>
		/// Every colour field is read from a packed ARGB integer under ChartSetting; the
		/// parameterless constructor gives each one a named colour instead.
		/// </summary>
		private Color _chartBackColor;
		private Color _chartForeColor;
		private Color _chartBorderColor;
		private Color _titleGradColor1;
		private Color _titleGradColor2;
		private Color _buyColor;
		private Color _selColor;
		private Color _titleForeColor;
		private Color _userColor;
		/// <summary>
		/// Taken from the Name and Size attributes of the first Font element in the document; both
		/// are required.
		/// </summary>
		private string _fontName;
		private float _fontSize;
		//***** Ë°®Á§∫ÊÉÖÂ†±ÈÅ∏ÊäûÁî®ÊÉÖÂ†±
		private DetailInfoPanelSetting _baseStockInfo;
		/// <summary>
		/// Each DetailInfoPanelSetting field holds the title, index and visibility of one
		/// DetailItem under DetailPanelSetting, matched by its ID attribute.
		/// </summary>
		private DetailInfoPanelSetting _balanceBuy1Info;
		private DetailInfoPanelSetting _balanceBuy2Info;
		private DetailInfoPanelSetting _balanceBuy3Info;
		private DetailInfoPanelSetting _balanceBuyCommonInfo;
		private DetailInfoPanelSetting _lowPriceAlertInfo;
		private DetailInfoPanelSetting _sLineInfo;
		private DetailInfoPanelSetting _mLineInfo;
		private DetailInfoPanelSetting _lLineInfo;
		private DetailInfoPanelSetting _sBriskInfo;
		private DetailInfoPanelSetting _mBriskInfo;
		private DetailInfoPanelSetting _lBriskInfo;
		private DetailInfoPanelSetting _aveDisInfo;
		private DetailInfoPanelSetting _otherInfo;
		private DetailInfoPanelSetting _moveAverageInfo;
		/// <summary>
		/// Read from ChartSetting/DefaultIndexChart; Candle when that element is missing.
		/// </summary>
		private DratanorIndexChartType _defaultIndexChart;
		/// <summary>
		/// True unless DataAppendOption/ExecuteExtract exists and says otherwise.
		/// </summary>
		private bool _executeExtractAtDataUpdate;
		private bool _showPrintViewAfterExtract;
		/// <summary>
		/// ChartSetting/SpanListIndex, 5 when missing.
		/// </summary>
		private int _chartSpanListIndex;
		/// <summary>
		/// ChartSetting/ScaleSplitCount, 2 when missing; Fill stores it without the positive check
		/// that the property setter applies.
		/// </summary>
		private int _scaleSplitCount;
		private bool _useSmoothingMode;
		// ***** Ê†™‰æ°ÈÅ∏Êâãpricepicker
		private bool _pricePickerVisible;
		/// <summary>
		/// ChartSetting/DefaultMainChart as an enum number, Candle when missing.
		/// </summary>
		private ChartType _mainChartType;
		/// <summary>
		/// True unless ExtractOption/UseNewWindowAtWeb exists and says false.
		/// </summary>
		private bool _useNewWindowAtWeb;

		/// <summary>
		/// „Ç≥„É≥„Çπ„Éà„É©„ÇØ„Çø
		/// </summary>
		/// <param name="doc">„Ç≥„É≥„Éï„Ç£„É£„É¨„Éº„Ç∑„Éß„É≥„Éï„Ç°„Ç§„É´„ÅÆXmlDocument„Ç§„É≥„Çπ„Çø„É≥„Çπ</param>
		public DratanorAppConfig(XmlDocument doc)
		{
            // A null doc fails here with NullReferenceException rather than ArgumentNullException.
            Fill(doc.DocumentElement);
		}

		/// <summary>
		/// „Ç≥„É≥„Çπ„Éà„É©„ÇØ„Çø
		/// </summary>
		/// <param name="fileName">„Ç≥„É≥„Éï„Ç£„É£„É¨„Éº„Ç∑„Éß„É≥„Éï„Ç°„Ç§„É´„ÅÆ„Éï„Ç°„Ç§„É´„Éë„Çπ</param>
		public DratanorAppConfig(string fileName)
		{
            if (fileName == null)
            {
                 throw new ArgumentNullException("fileName");
            }
			
			// An empty path is rejected early, so StreamReader never sees it.
			if (fileName.Length == 0)
			{ 
				   throw new ArgumentException("param is empty", "fileName");
			}

			// The reader is disposed once Fill returns or throws, so the file is not held open
			// after construction.
			using (StreamReader reader = new StreamReader(fileName))
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, XmlDocument does not fetch external DTDs or entities
				// referenced by the file.
				doc.XmlResolver = null;
				doc.Load(reader);
				Fill(doc.DocumentElement);
			}
		}

		/// <summary>
		/// „Ç≥„É≥„Çπ„Éà„É©„ÇØ„ÇøÔºàÁ©∫„ÅÆ„Ç™„Éñ„Ç∏„Çß„ÇØ„Éà‰ΩúÊàêÁî®Ôºâ„ÄÇ
		/// </summary>
		public DratanorAppConfig()
		{
			// Only the booleans and colours set here differ from field defaults; the brand ID,
			// font name and every detail-panel setting stay null, and the font size, span index
			// and split count stay 0.
			_detailBarVisible = true;
			_indexChartVisible = true;
			
			_chartBackColor = Color.White;
			_chartForeColor = Color.Green;
			_chartBorderColor = Color.Silver;
			_titleGradColor1 = Color.WhiteSmoke;
			_titleGradColor2 = Color.Silver;
			_titleForeColor = Color.Black;
			_buyColor = Color.Red;
			_selColor = Color.Blue;
			_userColor = Color.Red;

			// Fill defaults this to false when UseSmoothingMode is missing, so an object built
			// empty and one built from a file without that element disagree.
			_useSmoothingMode = true;
			_useNewWindowAtWeb = true;
		}

		/// <summary>
		/// A missing node gives defaultValue; text that is present but not an integer throws
		/// FormatException from int.Parse.
		/// </summary>
		private int GetIntValue(XmlNode node, int defaultValue)
		{
			if (node == null)
			{
				return defaultValue;
			}
			return int.Parse(node.InnerText);
		}

		/// <summary>
		/// A missing node gives defaultValue; XmlConvert accepts only "true", "false", "1" or "0",
		/// so any other text throws.
		/// </summary>
		private bool GetBooleanValue(XmlNode node, bool defaultValue)
		{
			if (node == null) return defaultValue;
			return XmlConvert.ToBoolean(node.InnerText);
		}

		/// <summary>
		/// Unlike the integer and boolean helpers, this falls back to defaultValue on unparsable
		/// text as well as on a missing node.
		/// </summary>
		private DateTime GetDateTimeValue(XmlNode node, DateTime defaultValue)
		{
			if (node == null) return defaultValue;

			try
			{
				return DateTime.Parse(node.InnerText);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Any required element or attribute that is absent makes SelectSingleNode return null, and
		/// the following InnerText or Value access throws NullReferenceException; the object is
		/// then left half filled.
		/// </summary>
		private void Fill(XmlElement root)
		{
            // This is a child of the root, while the next lookups use "//" and match the first
            // element of that name anywhere in the document.
            _startBrandID = root.SelectSingleNode("StartUpBrandID").InnerText;
            // ToLower is needed because XmlConvert.ToBoolean rejects "True" or "TRUE"; after
            // lowering, "True" is read as true.
            _detailBarVisible =
                XmlConvert.ToBoolean(
                    root.SelectSingleNode("//DetailInfoVisible").InnerText.ToLower());
            _indexChartVisible =
                XmlConvert.ToBoolean(
                    root.SelectSingleNode("//IndexChartVisible").InnerText.ToLower());

            // node is reused below for the colour, span, smoothing, picker, chart-type and
            // index-chart reads, and is later reassigned inside the extract sections.
            XmlNode node = root.SelectSingleNode("//ChartSetting");
            // FromArgb takes a packed 32-bit ARGB value, so a stored -1 (0xFFFFFFFF) becomes
            // opaque white and 0 becomes transparent black.
            _chartBackColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("BackColor").InnerText));
            _chartForeColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("ForeColor").InnerText));
            _chartBorderColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("BorderColor").InnerText));
            _titleGradColor1 = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("TitleGradColor1").InnerText));
            _titleGradColor2 = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("TitleGradColor2").InnerText));
            _buyColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("BuyColor").InnerText));
            _selColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("SelColor").InnerText));
            _titleForeColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("TitleForeColor").InnerText));
            _userColor = Color.FromArgb(
                XmlConvert.ToInt32(
                    node.SelectSingleNode("UserColor").InnerText));

            _chartSpanListIndex = GetIntValue(node.SelectSingleNode("SpanListIndex"), 5);
            _scaleSplitCount = GetIntValue(node.SelectSingleNode("ScaleSplitCount"), 2);
            _useSmoothingMode = GetBooleanValue(node.SelectSingleNode("UseSmoothingMode"), false);
            //ÊâãÊåØ„Çä
            _pricePickerVisible = GetBooleanValue(node.SelectSingleNode("UsePricePicker"), false);
            // The cast does not check that the number is a defined ChartType member, so any
            // integer in the file is accepted as is.
            _mainChartType = (ChartType)GetIntValue(node.SelectSingleNode("DefaultMainChart"), (int)ChartType.Candle);

            XmlNode nodeFont = root.SelectSingleNode("//Font");
            // Missing Name or Size attributes make the indexer return null and throw here.
            _fontName = nodeFont.Attributes["Name"].Value;
            _fontSize = XmlConvert.ToSingle(nodeFont.Attributes["Size"].Value);

            XmlNode nodeIndexChart = node.SelectSingleNode("DefaultIndexChart");            
            // ChildNodes[0] is the element's text node; an element with no content has no child,
            // so it throws instead of falling back to Candle.
            _defaultIndexChart = nodeIndexChart == null? DratanorIndexChartType.Candle : (DratanorIndexChartType)XmlConvert.ToInt32(nodeIndexChart.ChildNodes[0].Value);

            #region ***** Ë°®Á§∫ÊÉÖÂ†±ÈÅ∏Êäû
            //***** Ë°®Á§∫ÊÉÖÂ†±ÈÅ∏Êäû„ÄÇ
            XmlNode detailnode = root.SelectSingleNode("//DetailPanelSetting");
            // Items built with the two-argument overload must exist in the file, or the whole load
            // fails with ConfigurationErrorsException.
            _baseStockInfo = CreateDetailInfoSetting(detailnode, "BaseStock");
            _balanceBuy1Info = CreateDetailInfoSetting(detailnode, "BalanceBuy1");
            _balanceBuy2Info = CreateDetailInfoSetting(detailnode, "BalanceBuy2");
            // BalanceBuy3 and MoveAveInfo use the defaulting overload, so files without these
            // items still load; here the default is index 4 and visible.
            _balanceBuy3Info = CreateDetailInfoSetting(detailnode, "BalanceBuy3", "急騰直前買3", 4, true);
            _balanceBuyCommonInfo = CreateDetailInfoSetting(detailnode, "BalanceBuyCommon");
            _lowPriceAlertInfo = CreateDetailInfoSetting(detailnode, "LowPriceAlert");
            _sLineInfo = CreateDetailInfoSetting(detailnode, "SLine");
            _mLineInfo = CreateDetailInfoSetting(detailnode, "MLine");
            _lLineInfo = CreateDetailInfoSetting(detailnode, "LLine");
            _sBriskInfo = CreateDetailInfoSetting(detailnode, "SBrisk");
            _mBriskInfo = CreateDetailInfoSetting(detailnode, "MBrisk");
            _lBriskInfo = CreateDetailInfoSetting(detailnode, "LBrisk");
            // The "MoveAve" item backs MoveAveDisInfo; it is a separate item from "MoveAveInfo"
            // just below, which backs MoveAverageInfo.
            _aveDisInfo = CreateDetailInfoSetting(detailnode, "MoveAve");
            // Defaults to index 7 and hidden when the item is absent.
            _moveAverageInfo
                = CreateDetailInfoSetting(detailnode, "MoveAveInfo", "株価移動平均", 7, false);
            _otherInfo = CreateDetailInfoSetting(detailnode, "Other");

            XmlNode appendationNode = root.SelectSingleNode("//DataAppendOption");
            if (appendationNode != null)
            {
                node = appendationNode.SelectSingleNode("ExecuteExtract");
                // A missing ExecuteExtract child and a missing DataAppendOption element both give
                // true.
                _executeExtractAtDataUpdate = (node == null) ? true : XmlConvert.ToBoolean(node.InnerText);
            }
            else
            {
                _executeExtractAtDataUpdate = true;
            }

            //Êäú„ÅçÂá∫„ÅóË®≠ÂÆö
            XmlNode extractConfigNode = root.SelectSingleNode("//ExtractOption");
            // When ExtractOption exists, ShowPrintView inside it is required, but
            // UseNewWindowAtWeb is optional and defaults to true.
            if (extractConfigNode != null)
            {
                node = extractConfigNode.SelectSingleNode("ShowPrintView");
                _showPrintViewAfterExtract = XmlConvert.ToBoolean(node.InnerText);
                node = extractConfigNode.SelectSingleNode("UseNewWindowAtWeb");
                _useNewWindowAtWeb = (node != null) ? XmlConvert.ToBoolean(node.InnerText) : true;
            }
            else
            {
                // Without ExtractOption, both values take the same defaults the parameterless
                // constructor uses.
                _showPrintViewAfterExtract = false;
                _useNewWindowAtWeb = true;
            }
            #endregion
		}

        /// <summary>
        /// Finds the DetailItem whose ID attribute equals id and requires its Title, Index and
        /// Visible attributes.
        /// </summary>
        private DetailInfoPanelSetting CreateDetailInfoSetting(XmlNode parent, string id)
        {
            try
            {
                // id is inserted as-is between single quotes in the XPath; every caller passes a
                // fixed literal.
                XmlNode node = parent.SelectSingleNode(string.Format("DetailItem[@ID='{0}']", id));
                if (node == null)
                {
                    // This exception is thrown inside the try, so the catch below wraps it;
                    // callers see the "error occurred" message with this "not found" one as the
                    // inner exception.
                    throw new ConfigurationErrorsException(id + " 要素が見つかりません。");
                }
                return new DetailInfoPanelSetting(node.Attributes["Title"].Value,
                    XmlConvert.ToInt32(node.Attributes["Index"].Value),
                    XmlConvert.ToBoolean(node.Attributes["Visible"].Value));
            }
            catch (Exception ex)
            {
                // Every failure, including a missing attribute or a bad number, reaches callers
                // only as ConfigurationErrorsException with the original as the inner exception.
                throw new ConfigurationErrorsException(id + " 要素でエラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// Same lookup as the two-argument overload, except that an absent item yields the given
        /// defaults; an item that is present but malformed still throws.
        /// </summary>
        private DetailInfoPanelSetting CreateDetailInfoSetting(XmlNode parent, string id, string defaultTitle, int defaultIndex, bool defaultVisible)
        {
            try
            {
                XmlNode node = parent.SelectSingleNode(string.Format("DetailItem[@ID='{0}']", id));
                if (node == null)
                {
                    // Ë¶ãÂΩì„Åü„Çâ„Å™„Åë„Çå„Å∞„Éá„Éï„Ç©„É´„ÉàÂÄ§ÁîüÊàê
                    return new DetailInfoPanelSetting(defaultTitle, defaultIndex, defaultVisible);
                }
                // Once the item exists, all three attributes are required; defaultTitle and the
                // other defaults are not used for missing attributes.
                return new DetailInfoPanelSetting(node.Attributes["Title"].Value,
                    XmlConvert.ToInt32(node.Attributes["Index"].Value),
                    XmlConvert.ToBoolean(node.Attributes["Visible"].Value));
            }
            catch (Exception ex)
            {
                // This also wraps a null parent when DetailPanelSetting is missing, even though
                // the fallback is never reached in that case.
                throw new ConfigurationErrorsException(id + " 要素でエラーが発生しました。", ex);
            }
        }

		#region „Éó„É≠„Éë„ÉÜ„Ç£
		#region  Ëµ∑ÂãïÊôÇÊù°‰ª∂
		/// <summary>
		/// Ëµ∑ÂãïÊôÇ„ÅÆÊ†™ÂºèÈäòÊüÑ„Éá„Éï„Ç©„É´„ÉàÂÄ§
		/// </summary>
		public string StartUpBrandID
		{
			get
			{
				return this._startBrandID;
			}
			set
			{
				this._startBrandID = value;
			}
		}
		/// <summary>
		/// Ëµ∑ÂãïÊôÇ„ÅÆË©≥Á¥∞ÊÉÖÂ†±„Éë„Éç„É´Ë°®Á§∫Áä∂ÊÖã
		/// </summary>
		public bool DetailBarVisible
		{
			get
			{
				return this._detailBarVisible;
			}
			set
			{
				this._detailBarVisible = value;
			}
		}
		/// <summary>
		/// Ëµ∑ÂãïÊôÇ„ÅÆÊåáÊ®ô„ÉÅ„É£„Éº„Éà„ÅÆË°®Á§∫Áä∂ÊÖãË°®Á§∫
		/// </summary>
		public bool IndexChartVisible
		{
			get
			{
				return _indexChartVisible;
			}
			set
			{
				_indexChartVisible = value;
			}
		}
		#endregion  Ëµ∑ÂãïÊôÇÊù°‰ª∂

		#region ÊèèÁîªË®≠ÂÆöÊÉÖÂ†±
		/// <summary>
		/// „ÉÅ„É£„Éº„ÉàËÉåÊôØËâ≤
		/// </summary>
		public Color ChartBackColor
		{
			get
			{
				return _chartBackColor;
			}
			set
			{
				_chartBackColor = value;
			}
		}

		/// <summary>
		/// „ÉÅ„É£„ÉºÂâçÊôØËâ≤
		/// </summary>
		public Color ChartForeColor
		{
			get
			{
				return _chartForeColor;
			}
			set
			{
				_chartForeColor = value;
			}
		}

		/// <summary>
		/// „ÉÅ„É£„Éº„ÉàÊû†Á∑öËâ≤
		/// </summary>
		public Color ChartBorderColor
		{
			get
			{
				return _chartBorderColor;
			}
			set
			{
				_chartBorderColor = value;
			}
		}

		public Color TitleGradColor1
		{
			get
			{
				return _titleGradColor1;
			}
			set
			{
				_titleGradColor1 = value;
			}
		}

		public Color TitleGradColor2
		{
			get
			{
				return _titleGradColor2;
			}
			set
			{
				_titleGradColor2 = value;
			}
		}

		public Color TitleForeColor
		{
			get
			{
				return _titleForeColor;
			}
			set
			{
				_titleForeColor = value;
			}
		}

		public Color BuyColor
		{
			get
			{
				return _buyColor;
			}
			set
			{
				_buyColor = value;
			}
		}

		public Color SelColor
		{
			get
			{
				return _selColor;
			}
			set
			{
				_selColor = value;
			}
		}
		#endregion ÊèèÁîªË®≠ÂÆöÊÉÖÂ†±

		#region Ê±éÁî®Ë®≠ÂÆö
		public string FontName
		{
			get { return _fontName; }
			set { _fontName = value; }
		}

		public float FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}

		public Color UserColor
		{
			get { return _userColor; }
			set { _userColor = value; }
		}
		#endregion
		#region ***** Ë°®Á§∫ÊÉÖÂ†±ÈÅ∏ÊäûÊÉÖÂ†±
		/// <summary>
		/// Âü∫Êú¨Ê†™‰æ°ÊÉÖÂ†±
		/// </summary>
		public DetailInfoPanelSetting BaseStockInfo
		{
			get { return _baseStockInfo; }
			set { _baseStockInfo = value; }
		}
		/// <summary>
		/// „Éê„É©„É≥„ÇπË≤∑1Ê†™Êï∞
		/// </summary>
		public DetailInfoPanelSetting BalanceBuy1Info
		{
			get { return _balanceBuy1Info; }
			set { _balanceBuy1Info = value; }
		}
		/// <summary>
		/// „Éê„É©„É≥„ÇπË≤∑2Ê†™Êï∞
		/// </summary>
		public DetailInfoPanelSetting BalanceBuy2Info
		{
			get { return _balanceBuy2Info; }
			set { _balanceBuy2Info = value; }
		}
		/// <summary>
		/// „Éê„É©„É≥„ÇπË≤∑3Ê†™Êï∞
		/// </summary>
		public DetailInfoPanelSetting BalanceBuy3Info
		{
			get { return _balanceBuy3Info; }
			set { _balanceBuy3Info = value; }
		}
		/// <summary>
		/// „Éê„É©„É≥„ÇπË≤∑Âπ≥ÂùáÊ†™Êï∞
		/// </summary>
		public DetailInfoPanelSetting BalanceBuyCommonInfo
		{
			get { return _balanceBuyCommonInfo; }
			set { _balanceBuyCommonInfo = value; }
		}
		/// <summary>
		/// ÂÆâÂÄ§ÈÄöÁü•
		/// </summary>
		public DetailInfoPanelSetting LowPriceAlertInfo
		{
			get { return _lowPriceAlertInfo; }
			set { _lowPriceAlertInfo = value; }
		}
		/// <summary>
		/// SLine„É©„Ç§„É≥
		/// </summary>
		public DetailInfoPanelSetting SLineInfo
		{
			get { return _sLineInfo; }
			set { _sLineInfo = value; }
		}
		/// <summary>
		/// MLine„É©„Ç§„É≥
		/// </summary>
		public DetailInfoPanelSetting MLineInfo
		{
			get { return _mLineInfo; }
			set { _mLineInfo = value; }
		}
		/// <summary>
		/// LLine„É©„Ç§„É≥
		/// </summary>
		public DetailInfoPanelSetting LLineInfo
		{
			get { return _lLineInfo; }
			set { _lLineInfo = value; }
		}
		/// <summary>
		/// SÊÄ•È®∞Áõ¥Ââç
		/// </summary>
		public DetailInfoPanelSetting SBriskInfo
		{
			get { return _sBriskInfo; }
			set { _sBriskInfo = value; }
		}
		/// <summary>
		/// MÊÄ•È®∞Áõ¥Ââç
		/// </summary>
		public DetailInfoPanelSetting MBriskInfo
		{
			get { return _mBriskInfo; }
			set { _mBriskInfo = value; }
		}
		/// <summary>
		/// LÊÄ•È®∞Áõ¥Ââç
		/// </summary>
		public DetailInfoPanelSetting LBriskInfo
		{
			get { return _lBriskInfo; }
			set { _lBriskInfo = value; }
		}
		/// <summary>
		/// ÁßªÂãïÂπ≥Âùá‰πñÈõ¢Áéá
		/// </summary>
		public DetailInfoPanelSetting MoveAveDisInfo
		{
			// Backed by the "MoveAve" detail item, not by "MoveAveInfo".
			get { return _aveDisInfo; }
			set { _aveDisInfo = value; }
		}
		/// <summary>
		/// „Åù„ÅÆ‰ªñ
		/// </summary>
		public DetailInfoPanelSetting OtherInfo
		{
			get { return _otherInfo; }
			set { _otherInfo = value; }
		}
		/// <summary>
		/// Ê†™‰æ°ÁßªÂãïÂπ≥Âùá
		/// </summary>
		public DetailInfoPanelSetting MoveAverageInfo
		{
			get { return _moveAverageInfo; }
			set { _moveAverageInfo = value; }
		}
		#endregion
		#region ***** Â±•Ê≠¥Ê†™‰æ°Ë°®Á§∫Ê§úÁ¥¢Âü∫Ê∫ñÊó•
		/// <summary>
		/// Set by Fill from ChartSetting/DefaultIndexChart; the parameterless constructor leaves it
		/// at the enum's zero value.
		/// </summary>
		public DratanorIndexChartType DefaultIndexChart
		{
			get { return _defaultIndexChart; }
			set { _defaultIndexChart = value; }
		}

		public int ChartSpanListIndex
		{
			get { return _chartSpanListIndex; }
			set { _chartSpanListIndex = value; }
		}

		/// <summary>
		/// „Ç¢„Éó„É™„Ç±„Éº„Ç∑„Éß„É≥ÁµÇ‰∫ÜÊôÇ„Å´ÊúÄÂæå„Å´Ë°®Á§∫„Åó„Å¶„ÅÑ„Åü [ „É°„Ç§„É≥„ÉÅ„É£„Éº„Éà „ÉÄ„Ç§„Ç¢„É≠„Ç∞ ] „ÅÆ [ „Éá„Éï„Ç©„É´„Éà ] „Å´‰ΩøÁî®„Åô„Çã ChartType „ÄÇ
		/// </summary>
		public ChartType DefaultMainChartType
		{
			get { return _mainChartType; }
			set { _mainChartType = value; }
		}
		#endregion
		
		#region Êäú„ÅçÂá∫„ÅóÈñ¢ÈÄ£
		/// <summary>
		/// DataUpdateÂæå„ÅÆÊäú„ÅçÂá∫„ÅóÂá¶ÁêÜ„ÇíÂÆüË°å„Åô„Çã„Åã„Å©„ÅÜ„Åã
		/// </summary>
		public bool ExecuteExtractAtDataUpdate
		{
			get { return _executeExtractAtDataUpdate; }
			set { _executeExtractAtDataUpdate = value; }
		}

		/// <summary>
		/// Êäú„ÅçÂá∫„ÅóÂÆå‰∫üÊôÇ„Å´ "[ „ÉÜ„Éº„Éñ„É´„Éì„É•„Éº ] „ÉÄ„Ç§„Ç¢„É≠„Ç∞" ÁîªÈù¢„ÇíË°®Á§∫„Åô„Çã„Åã„Å©„ÅÜ„ÅãÔºüÔºàË®≠ÂÆöÂÄ§Ôºâ
		/// true : Ë°®Á§∫„Åô„Çã, false : Ë°®Á§∫„Åó„Å™„ÅÑ
		/// </summary>
		public bool ShowPrintViewAfterExtract
		{
			get { return _showPrintViewAfterExtract; }
			set { _showPrintViewAfterExtract = value; }
		}

		/// <summary>
		/// Êã°Â§ßÁ∏ÆÂ∞èÊ∏õÂàÜÊï∞
		/// </summary>
		public int ScaleSplitCount
		{
			// Values of zero or below are ignored, and the previous count is kept, so the property
			// never takes a non-positive value after construction.
			get { return _scaleSplitCount; }
			set
			{
				if (value > 0)
				{
					_scaleSplitCount = value;
				}
			}
		}
		#endregion

		#region Ê®ôÂìÅ„É™„É≥„ÇØÂÖà
		/// <summary>
		/// Ê®ôÂìÅ„É™„É≥„ÇØÂÖà„Å∏„ÅÆÈÅ∑ÁßªÊñπÊ≥ï
		/// true: Êñ∞„Åó„ÅÑ„Ç¶„Ç£„É≥„Éâ„Ç¶„ÄÅfalse: Ê®ôÂìÅ„Éë„Éç„É´„ÅÆ‰∏≠
		/// </summary>
		public bool UseNewWindowAtWeb
		{
			get { return _useNewWindowAtWeb; }
			set { _useNewWindowAtWeb = value; }
		}
		#endregion Ê®ôÂìÅ„É™„É≥„ÇØÂÖà
		#region „Åù„ÅÆ‰ªñ
		/// <summary>
		/// „Ç¢„É≥„ÉÅ„Ç®„Ç§„É™„Ç¢„Çπ„ÇíË°å„Å£„Å¶Êèè„ÅèÊôÇ„ÅÆ Graphicsobject.SmoothingMode „Éó„É≠„Éë„ÉÜ„Ç£
		/// </summary>
		public bool UseSmoothingMode
		{
			get { return _useSmoothingMode; }
			set { _useSmoothingMode = value; }
		}

		/// <summary>
		/// ÊâãÊåØ„Çä viewer „ÅÆ Visible „Éó„É≠„Éë„ÉÜ„Ç£„ÄÇ
		/// </summary>
		public bool PricePickerVisible
		{
			get { return _pricePickerVisible; }
			set { _pricePickerVisible = value; }
		}
		#endregion
		#endregion
	}
}

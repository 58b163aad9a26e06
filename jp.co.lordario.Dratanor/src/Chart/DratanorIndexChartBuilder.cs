/*
 * Draws one index chart page onto a Graphics. Draw clears the background and applies the
 * rectangles from ChartSize to every sub-chart. It then gives the stock data and span to the
 * common charts and draws one main chart family chosen from the ChartType flags, with activity
 * first, then dissociation, then rise and fall. Last it draws the calendars, scale lines, side
 * price labels, title and legend over the main chart. One scale-line chart and two price-label
 * charts are shared, and each family's Set*Properties method resets their range, split count and
 * user lines, so the scale always matches the family drawn last. ChartSize and DratanorData must
 * be set before Draw, and setting Config rebuilds every sub-chart.
 */
using System;
using System.Drawing;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.Chart;

using jp.co.lordario.Dratanor.Analysis;
using System.Drawing.Drawing2D;
namespace jp.co.lordario.Dratanor.Chart
{
    /// <summary>
    /// 指標チャートを作成するクラスを定義する
    /// </summary>
    public class DratanorIndexChartBuilder : IDratanorChartBuilder
    {
        #region Field

        /// <summary>
        /// Read by Init to build the sub-charts, so replacing it through Config also calls Init.
        /// </summary>
        private DratanorChartConfig _config;

        /// <summary>
        /// The main charts, and the other sub-charts, are created anew by each Init call; any
        /// settings made by earlier draws are lost then.
        /// </summary>
        private BriskFrequencyChart _briskChart;
        private DissociateFrequencyChart _disChart;
        private RiseAndFallFrequencyChart _rnfChart;
        private MonthCalendar _monthChart;
        private YearCalendar _yearChart;
        private BrandInfoChart _titleChart;
        private ScaleLineChart _scaleLineChart;
        /// <summary>
        /// Right and left price labels share the same format, alignment and colors; only their
        /// rectangles differ.
        /// </summary>
        private ScaleTextChart _rightPrice;
        private ScaleTextChart _leftPrice;
        private IDratanorChartSize _sizeInfo;
        private IDratanorStockData _data;
        private ChartSpan _span;
        /// <summary>
        /// Holds only the calendars, the scale lines and the two price labels. The main charts and
        /// the title are drawn on their own, outside this list.
        /// </summary>
        private ChartCollection _chartList;
        private DratanorIndexChartType _chartType;
        /// <summary>
        /// Non-null only when DratanorData is a DratanorAnalizedData; when set, threshold lines are
        /// added to the activity and rise/fall scales.
        /// </summary>
        private DratanorAnalysisCondition _anaCon;

        private BriskReduceChart _briskReduceChart;

        #endregion

        /// <summary>
        /// 新しいインスタンスを初期化する
        /// </summary>
        /// <param name="config">チャートの構成情報</param>
        public DratanorIndexChartBuilder(DratanorChartConfig config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            _config = config;
            // Init reads _config, so it has to run after the assignment above.
            this.Init();
        }

        #region Private Method

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        private void Init()
        {
            _briskChart = new BriskFrequencyChart(true);
            _briskReduceChart = new BriskReduceChart(true);
            _disChart = new DissociateFrequencyChart(true);
            _rnfChart = new RiseAndFallFrequencyChart(true);
            _monthChart = new MonthCalendar(_config.MonthChart);
            _yearChart = new YearCalendar(_config.YearChart);
            _titleChart = new BrandInfoChart(_config.BrandChartConfig);
            _scaleLineChart = new ScaleLineChart(_config.SidePriceScale);
            _scaleLineChart.UserColor = _config.UserColor;
            _rightPrice = new ScaleTextChart(_config.SidePriceScale);
            // A .NET custom numeric format with positive;negative;zero sections where % multiplies
            // by 100: 0.3 shows as "30%", -0.2 as "-20%" and 0 as "0%".
            _rightPrice.TextFormat = "0%;-0%;0%";
            _rightPrice.TextAlignment = StringAlignment.Far;
            // The color chain ends at _config.UserColor, so both label sides and the scale lines
            // share one color.
            _rightPrice.UserColor = _scaleLineChart.UserColor;
            _rightPrice.BackFillColor = _config.BackColor;
            _leftPrice = new ScaleTextChart(_config.SidePriceScale);
            _leftPrice.TextFormat = _rightPrice.TextFormat;
            _leftPrice.TextAlignment = _rightPrice.TextAlignment;
            _leftPrice.UserColor = _rightPrice.UserColor;
            _leftPrice.BackFillColor = _config.BackColor;
            _chartList = new ChartCollection();
            // The order here is the draw order in DrawCommonChart: calendars first, then scale
            // lines, then the right and left labels.
            _chartList.Add(_monthChart, _yearChart, _scaleLineChart, _rightPrice, _leftPrice);
        }

        /// <summary>
        /// 各チャートのサイズ情報を設定する
        /// </summary>
        private void SetChartSize()
        {
            // The ChartSize setter ignores null, so this only throws when no size was ever set.
            if (_sizeInfo == null)
            {
                throw new InvalidOperationException("チャートサイズ情報が設定されていないため、描画を続行できません。");
            }
            // Each chart gets its own ClientRect and the same CanvasRect. The scale lines and all
            // four main charts share MainChartRect, so their grid and data line up.
            _yearChart.ClientRect = _sizeInfo.YearChartRect;
            _yearChart.Rect = _sizeInfo.CanvasRect;
            _monthChart.ClientRect = _sizeInfo.MonthChartRect;
            _monthChart.Rect = _sizeInfo.CanvasRect;
            _titleChart.ClientRect = _sizeInfo.TitleRect;
            _titleChart.Rect = _sizeInfo.CanvasRect;
            _rightPrice.ClientRect = _sizeInfo.RightPriceRect;
            _rightPrice.Rect = _sizeInfo.CanvasRect;
            _leftPrice.ClientRect = _sizeInfo.LeftPriceRect;
            _leftPrice.Rect = _sizeInfo.CanvasRect;
            _scaleLineChart.ClientRect = _sizeInfo.MainChartRect;
            _scaleLineChart.Rect = _sizeInfo.CanvasRect;
            _briskChart.ClientRect = _sizeInfo.MainChartRect;
            _briskChart.Rect = _sizeInfo.CanvasRect;
            _briskReduceChart.ClientRect = _sizeInfo.MainChartRect;
            _briskReduceChart.Rect = _sizeInfo.CanvasRect;
            _disChart.ClientRect = _sizeInfo.MainChartRect;
            _disChart.Rect = _sizeInfo.CanvasRect;
            _rnfChart.ClientRect = _sizeInfo.MainChartRect;
            _rnfChart.Rect = _sizeInfo.CanvasRect;
        }

        /// <summary>
        /// 共通したチャートを描画する
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        private void DrawCommonChart(Graphics g, string title)
        {
            // Runs after the main chart, so these layers paint over it. Charts with Visible false
            // are skipped, such as the month calendar for data that isn't daily.
            foreach (IChart chart in _chartList)
            {
                if (chart.Visible == true)
                {
                    chart.Draw(g);
                }
            }
            _titleChart.Text = title;
            _titleChart.Draw(g);
            // The rise/fall chart has no legend; only the activity and dissociation charts get the
            // two-line legend.
            if (BriskVisible == true || DisVisible == true)
            {
                DrawIndexDataTitle(g);
            }
        }

        /// <summary>
        /// 指標チャートのタイトル部分の描画を行う
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        private void DrawIndexDataTitle(Graphics g)
        {
            // Only used for its measured size in the title font. It gives a fixed box for every
            // legend label, whatever its own length.
            String text = "ああああ";
            ///採用銘柄はすべて日本なので気にしない
            SizeF sizeText = g.MeasureString(text, _titleChart.Font);
            RectangleF shortRect, mediumRect;
            SolidBrush brush;
            {
                // Two label boxes are stacked above the canvas's lower-right corner with a 5-pixel
                // margin. For example, with the canvas right edge at 800, the bottom at 600 and
                // text measuring 40×12, the first box starts at (755, 566). The second box starts
                // 2.5 pixels below the first box's bottom, at 580.5, and so ends 7.5 pixels above
                // the canvas bottom.
                shortRect = new RectangleF(ChartSize.CanvasRect.Right - sizeText.Width - 5,
                    ChartSize.CanvasRect.Bottom - (sizeText.Height + 5) * 2,
                    sizeText.Width, sizeText.Height);
                mediumRect = new RectangleF(shortRect.Left, shortRect.Bottom + 2.5F,
                    sizeText.Width, sizeText.Height);
            }
            // One brush is recolored for each label and disposed in finally, even if drawing
            // throws.
            brush = new SolidBrush(_titleChart.ForeColor);
            try
            {
                // The activity legend wins when both families are flagged, matching Draw. Both of
                // its labels are drawn even when only the S or only the M flag is set.
                if (BriskVisible == true)
                {
                    text = "■S活";
                    brush.Color = (DratanorData.SHighLow.Config as StockChartConfig).LineColor;
                    g.DrawString(text, _titleChart.Font, brush, shortRect);
                    text = "■M活";
                    brush.Color = (DratanorData.MHighLow.Config as StockChartConfig).LineColor;
                    g.DrawString(text, _titleChart.Font, brush, mediumRect);
                }
                else if (DisVisible == true)
                {
                    text = "■M乖";
                    brush.Color = (DratanorData.MLine.Config as StockChartConfig).LineColor;
                    g.DrawString(text, _titleChart.Font, brush, shortRect);
                    text = "■L乖";
                    brush.Color = (DratanorData.LLine.Config as StockChartConfig).LineColor;
                    g.DrawString(text, _titleChart.Font, brush, mediumRect);
                }
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>
        /// 共通したチャートのプロパティを設定する
        /// </summary>
        private void SetProperties()
        {
            IStockChart stockChart;
            foreach (IChart chart in _chartList)
            {
                // Every entry in _chartList has to implement IStockChart, or this cast throws
                // InvalidCastException.
                stockChart = (IStockChart)chart;
                stockChart.StockData = DratanorData.StockData;
                stockChart.ChartSpan = Span;
            }
            // The month calendar is shown only when the data type is daily; SetProperties runs on
            // every Draw, so this updates when the data changes.
            _monthChart.Visible = _data.StockData.DataType.DataType == StockDataType.Day.DataType;
        }

        /// <summary>
        /// 活性チャートを描画する
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        private void DrawBriskChart(Graphics g)
        {
            this.SetBriskChartProperties();
            if (MBriskVisible == true)
            {
                // M is drawn before S, so S's line paints over it. The reduce chart shares M's
                // data and is drawn only in the M case.
                _briskChart.BriskData = new VisibleBriskFrequency(this.DratanorData.MBrisk,
                    this.DratanorData.MHighLow.Config as StockChartConfig);
                this._briskReduceChart.BriskData = this._briskChart.BriskData;
                this._briskChart.Draw(g);
                try
                {
                    // Anti-aliasing is applied to the reduce chart alone. finally resets it to
                    // Default rather than to the earlier mode, so later drawing on g always starts
                    // from Default.
                    if (this.Config.EnableSmoothing == true)
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                    }
                    this._briskReduceChart.Draw(g);
                }
                finally{
                    g.SmoothingMode = SmoothingMode.Default;
                }
            }
            if (SBriskVisible == true)
            {
                _briskChart.BriskData = new VisibleBriskFrequency(this.DratanorData.SBrisk,
                    this.DratanorData.SHighLow.Config as StockChartConfig);
                _briskChart.Draw(g);
            }
        }

        /// <summary>
        /// 活性チャートのプロパティを設定する
        /// </summary>
        private void SetBriskChartProperties()
        {
            // The activity values are plotted on a fixed range from 0 to 1, and the scale lines
            // and labels are set to the same range below.
            _briskChart.ChartPriceRange = new PriceRange(1, 0);
            _briskChart.StockData = DratanorData.StockData;
            _briskChart.ChartSpan = Span;
            this._briskReduceChart.ChartPriceRange = this._briskChart.ChartPriceRange;
            this._briskReduceChart.StockData = this.DratanorData.StockData;
            this._briskReduceChart.ChartSpan = this.Span;
            if (this._anaCon != null)
            {
                // One threshold line at 1 minus DefectBuy.Pre.Value; a Value of 0.2 puts the line
                // at 0.8, labeled "80%". Without an analysis condition, the empty array clears
                // lines left by an earlier draw.
                this._scaleLineChart.UserValues = new double[] { 1 - this._anaCon.DefectBuy.Pre.Value };
            }
            else
            {
                this._scaleLineChart.UserValues = new double[0];
            }
            _scaleLineChart.ChartPriceRange = _briskChart.ChartPriceRange;
            _scaleLineChart.SplitCount = 5;
            // The labels copy the scale-line settings so each value sits beside its line. Every
            // Set*Properties method repeats this copy, because the three objects are shared across
            // chart families.
            _rightPrice.UserValues = _scaleLineChart.UserValues;
            _rightPrice.SplitCount = _scaleLineChart.SplitCount;
            _rightPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
            _leftPrice.UserValues = _scaleLineChart.UserValues;
            _leftPrice.SplitCount = _scaleLineChart.SplitCount;
            _leftPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
        }

        /// <summary>
        /// 乖離線チャートを描画する
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        private void DrawDisChart(Graphics g)
        {
            this.SetDisChartProperties();
            // L is drawn before M, so M paints on top. The same _disChart object is reused with
            // new data each time.
            if (LDisVisible == true) 
            {
                _disChart.DissociateData = new VisiblePriceMoveAverageDissociateFrequency(DratanorData.LLine.Ave,
                   DratanorData.LLine.Config as StockChartConfig);
                _disChart.Draw(g);
            }
            if (MDisVisible == true)
            {
                _disChart.DissociateData = new VisiblePriceMoveAverageDissociateFrequency(DratanorData.MLine.Ave,
                    DratanorData.MLine.Config as StockChartConfig);
                _disChart.Draw(g);
            }
        }

        /// <summary>
        /// 乖離線チャートのプロパティを設定する
        /// </summary>
        private void SetDisChartProperties()
        {
            _disChart.StockData = DratanorData.StockData;
            _disChart.ChartSpan = Span;
            // Index brands use a ±30% range with marked lines at ±20% and ±30%; other brands use
            // ±40% with lines at ±30% and ±40%. If SplitCount divides the range into equal parts,
            // both cases give steps of 0.1: six over a span of 0.6, eight over 0.8.
            if (DratanorData.StockData.Brand.IsIndex == true)
            {
                _disChart.ChartPriceRange = new PriceRange(0.3, -0.3);
                _scaleLineChart.SplitCount = 6;
                _scaleLineChart.UserValues = new double[] { 0.3, 0.2, -0.2, -0.3 };
            }
            else
            {
                _disChart.ChartPriceRange = new PriceRange(0.4, -0.4);
                _scaleLineChart.SplitCount = 8;
                _scaleLineChart.UserValues = new double[] { 0.4, 0.3, -0.3, -0.4 };
            }
            _scaleLineChart.ChartPriceRange = _disChart.ChartPriceRange;
            _rightPrice.UserValues = _scaleLineChart.UserValues;
            _rightPrice.SplitCount = _scaleLineChart.SplitCount;
            _rightPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
            _leftPrice.UserValues = _scaleLineChart.UserValues;
            _leftPrice.SplitCount = _scaleLineChart.SplitCount;
            _leftPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
        }

        /// <summary>
        /// 騰落グラフを描画する
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        private void DrawRnfChart(Graphics g)
        {
            this.SetRnfChartProperties();
            // Built from the MLine series itself, the same series whose average feeds the M
            // dissociation chart.
            this._rnfChart.RnFFreqData = new VisibleRiseAndFallFrequency(DratanorData.MLine,
                DratanorData.MLine.Config);
            this._rnfChart.Draw(g);
        }

        /// <summary>
        /// 騰落グラフのプロパティを設定する
        /// </summary>
        private void SetRnfChartProperties()
        {
            _rnfChart.StockData = DratanorData.StockData;
            _rnfChart.ChartSpan = Span;
            _rnfChart.ChartPriceRange = new PriceRange(1, 0);
            _scaleLineChart.SplitCount = 5;
            _scaleLineChart.ChartPriceRange = _rnfChart.ChartPriceRange;
            if (this._anaCon != null)
            {
                // Threshold line at 1 minus ActiveBuy.Main1.Value, on the same 0 to 1 range as the
                // activity chart.
                this._scaleLineChart.UserValues = new double[] { 1 - this._anaCon.ActiveBuy.Main1.Value };
            }
            else
            {
                this._scaleLineChart.UserValues = new double[0];
            }
            _rightPrice.UserValues = _scaleLineChart.UserValues;
            _rightPrice.SplitCount = _scaleLineChart.SplitCount;
            _rightPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
            _leftPrice.UserValues = _scaleLineChart.UserValues;
            _leftPrice.SplitCount = _scaleLineChart.SplitCount;
            _leftPrice.ChartPriceRange = _scaleLineChart.ChartPriceRange;
        }

        /// <summary>
        /// Checks the flags in the same priority as Draw, so the title names the family that was
        /// drawn. With no flag set it returns an empty string.
        /// </summary>
        private string GetChartTitle()
        {
            if (this.SBriskVisible == true ||
                this.MBriskVisible == true)
            {
                return "活性度数";
            }
            else if (this.LDisVisible == true ||
                this.MDisVisible == true)
            {
                return "乖離度数";
            }
            else if (this.MRnsVisible == true)
            {
                return "騰落度数";
            }
            return string.Empty;
        }

        #endregion

        #region Private Property

        /// <summary>
        /// Draw returns at once, without clearing, when no ChartType flag is set.
        /// </summary>
        private bool Visible
        {
            get { return (int)this.ChartType > 0; }
        }

        private bool BriskVisible
        {
            get { return SBriskVisible == true || MBriskVisible == true; }
        }

        private bool RnfVisible
        {
            get { return MRnsVisible == true; }
        }

        private bool DisVisible
        {
            get { return LDisVisible == true || MDisVisible == true; }
        }

        private bool SBriskVisible
        {
            // Each flag is tested on its own, so combined flags such as SBrisk | MBrisk draw both
            // lines in one chart.
            get { return (this.ChartType & DratanorIndexChartType.SBrisk) == DratanorIndexChartType.SBrisk; }
        }

        private bool MBriskVisible
        {
            get { return (this.ChartType & DratanorIndexChartType.MBrisk) == DratanorIndexChartType.MBrisk; }
        }

        private bool MRnsVisible
        {
            get { return (this.ChartType & DratanorIndexChartType.MRiseAndFall) == DratanorIndexChartType.MRiseAndFall; }
        }

        private bool MDisVisible
        {
            get { return (this.ChartType & DratanorIndexChartType.MDissociation) == DratanorIndexChartType.MDissociation; }
        }

        private bool LDisVisible
        {
            get { return (this.ChartType & DratanorIndexChartType.LDissociation) == DratanorIndexChartType.LDissociation; }
        }
        #endregion

        #region IDratanorChartBuilder メンバ

        /// <summary>
        /// 指標チャートの種類を取得・設定する
        /// </summary>
        public DratanorIndexChartType ChartType
        {
            get
            {
                return _chartType;
            }
            set
            {
                _chartType = value;
            }
        }

        /// <summary>
        /// 指標チャートを描画する
        /// </summary>
        /// <param name="g">GDI+オブジェクト</param>
        public void Draw(Graphics g)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            if (this.Visible == false)
            {
                return;
            }
            // The rectangles and properties are applied again on every call, so changes to
            // ChartSize, DratanorData or Span take effect on the next Draw.
            g.Clear(_config.BackColor);
            this.SetChartSize();
            this.SetProperties();
            // Only one family is drawn even when flags from several are combined; for example,
            // MBrisk | MDissociation draws only the activity chart.
            if (this.BriskVisible == true)
            {
                this.DrawBriskChart(g);
            }else if(this.DisVisible == true)
            {
                this.DrawDisChart(g);
            }
            else if (this.RnfVisible == true)
            {
                this.DrawRnfChart(g);
            }
            // Drawn last so the common charts and the title sit above the main chart, using the
            // scale settings the chosen family just made.
            this.DrawCommonChart(g, this.GetChartTitle());
        }

        /// <summary>
        /// 各チャートのサイズ・位置情報の取得を行う
        /// </summary>
        public IDratanorChartSize ChartSize
        {
            get
            {
                return _sizeInfo;
            }
            set
            {
                // A null value is ignored, so once a size is set it can be replaced but not
                // cleared.
                if (value != null)
                {
                    _sizeInfo = value;
                }
            }
        }

        /// <summary>
        /// 銘柄データの取得を行う
        /// </summary>
        public IDratanorStockData DratanorData
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                // A condition exists only when the data is DratanorAnalizedData. Otherwise _anaCon
                // stays null and no threshold lines are drawn.
                this._anaCon = (_data as DratanorAnalizedData) == null ? null : (_data as DratanorAnalizedData).Analyzer.Condition;
            }
        }

        /// <summary>
        /// チャートの表示範囲を取得・設定する
        /// </summary>
        public ChartSpan Span
        {
            get
            {
                return _span;
            }
            set
            {
                _span = value;
            }
        }

        /// <summary>
        /// 1日当たりのチャート横軸ピクセル数を取得する
        /// </summary>
        public float PixelPerDay
        {
            // Read from the year calendar, which gets its rectangles and span during Draw.
            get { return _yearChart.PixelPerDay; }
        }

        /// <summary>
        /// チャートの構成情報の取得を行う
        /// </summary>
        public DratanorChartConfig Config
        {
            get
            {
                return _config;
            }
            set
            {
                // A null value is ignored. A non-null one rebuilds every sub-chart through Init;
                // size, data, span and chart type are kept in this builder and applied again on
                // the next Draw.
                if (value != null)
                {
                    _config = value;
                    this.Init();
                }
            }
        }

        /// <summary>
        /// 現在使われているメインチャートを取得する
        /// </summary>
        public StockChartBase MainChart
        {
            // Checks activity, then rise and fall, then dissociation, and returns null when no
            // flag is set.
            get 
            {
                if (this.BriskVisible == true)
                {
                    return this._briskChart;
                }
                else if (this.RnfVisible == true)
                {
                    return _rnfChart;
                }
                else if (this.DisVisible == true)
                {
                    return _disChart;
                }
                else
                {
                    return null;
                }
            }
        }

        public double PricePerPixel
        {
            // Needs ChartType to select a main chart, because it reads straight through MainChart.
            get { return MainChart.PircePerPixel; }
        }

        public ChartType MainChartType
        {
            get
            {
                return default(ChartType);
            }
            set
            {}
        }

        #endregion
    }
}

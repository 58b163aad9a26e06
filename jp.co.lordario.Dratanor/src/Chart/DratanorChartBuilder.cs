/*
 * Composes a stock chart picture from a fixed set of layer objects. Init creates each layer from
 * DratanorChartConfig and records their painting order in a ChartCollection. Draw then reapplies
 * rectangles, analysed data, price ranges and step-line settings to every layer before painting.
 * Averages, M lines and high-low lines each reuse one chart object, swapping in one data set at a
 * time and drawing it. Next the collection loop paints every visible layer in list order, and the
 * title is painted last. Replacing Config rebuilds all layers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Config;
namespace jp.co.lordario.Dratanor.Chart
{
    /// <summary>
    /// Owns one chart object per layer and configures them all again on every Draw from ChartSize,
    /// DratanorData and Span. ChartSize, DratanorData and Span must all be set before Draw is called.
    /// </summary>
    public class DratanorChartBuilder : IDratanorChartBuilder
    {
        private IDratanorStockData _dratanorData;
        /// <summary>
        /// Holds the layers in painting order; because Draw paints them one after another on the
        /// same Graphics, a layer listed later is painted over earlier ones.
        /// </summary>
        private ChartCollection _chartList;
        private ChartSpan _span;
        private IDratanorChartSize _sizeInfo;
        /// <summary>
        /// Queried per brand on each Draw to give the buy and sell step lines their settings.
        /// </summary>
        private IStepTradeLineConfigManager _stepLineMng;

        /// <summary>
        /// The title layer is not in _chartList; Draw paints it separately as its final step.
        /// </summary>
        protected BrandInfoChart _titleChart;
        protected MonthCalendar _monthChart;
        protected YearCalendar _yearChart;
        protected MoveAverageChart _priceAveChart;
        protected DratanorAnalizedVolumeChart _volChart;
        protected VolumeChart _normalVolChart;
        protected DratanorActiveBuyChart _activeBuyChart;
        protected CandleChart _candelChart;
        protected MLineChart _mLineChart;

        /// <summary>
        /// Both price text columns share SidePriceScale with the grid-line layer and copy its split
        /// settings in Init.
        /// </summary>
        protected ScaleTextChart _leftPrice;
        protected ScaleTextChart _rightPrice;
        protected ScaleLineChart _scaleLineChart;

        protected ClosingPosiNegaChart _posiNegaChart;
        protected HighLowLineChart _hiloChart;

        protected MoveAverageChart _volAveChart;
        protected BalanceBuyBoxChart _balanceBuyBoxChart;
        protected BalanceBuyLineChart _balanceBuyLineChart;
        protected BalanceBuyHighLowLineChart _balanceBuyHighLowChart;
        //ステップセール、ステップバイ2007で追加
        protected StepTradeLineChart _buyStepLineChart;
        //ステップセール、ステップバイ2007で追加
        protected StepTradeLineChart _selStepLineChart;

        //不良資金買い2008/11/08追加
        protected DefectBuyBoxChart _defectBuyBoxChart;
        //不良資金買い2008/11/08追加
        protected DefectBuyLineChart _defectBuyLineChart;

        protected DratanorChartConfig _config;

        /// <summary>
        /// Init is virtual, so a derived class's override runs from here, before that class's own
        /// constructor body.
        /// </summary>
        public DratanorChartBuilder(DratanorChartConfig config, IStepTradeLineConfigManager stepLineMng)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            if (stepLineMng == null)
            {
                throw new ArgumentNullException("stepLineMng");
            }
            this._config = config;
            this._stepLineMng = stepLineMng;

            this.Init();
        }

        /// <summary>
        /// Builds fresh chart objects on every call, so any state set on the previous layers, such
        /// as visibility, data or rectangles, is discarded; Draw reassigns rectangles and data each
        /// time.
        /// </summary>
        protected virtual void Init()
        {
            this._monthChart = new MonthCalendar(_config.MonthChart);
            this._yearChart = new YearCalendar(_config.YearChart);
            this._priceAveChart = new MoveAverageChart(true);
            this._volChart = new DratanorAnalizedVolumeChart(_config.AnalizedChart);
            this._activeBuyChart = new DratanorActiveBuyChart(_config.ActiveBuyChart);
            this._candelChart = new CandleChart(_config.CandleChart);
            this._normalVolChart = new VolumeChart(_config.VolumeChart);
            this._titleChart = new BrandInfoChart(_config.BrandChartConfig);
            this._mLineChart = new MLineChart(true);
            this._posiNegaChart = new ClosingPosiNegaChart(_config.CandleChart);
            this._hiloChart = new HighLowLineChart(true);
            this._volAveChart = new MoveAverageChart(true);
            this._balanceBuyHighLowChart = new BalanceBuyHighLowLineChart(_config.AnalizedChart);
            this._balanceBuyBoxChart = new BalanceBuyBoxChart(this._config.AnalizedChart);
            this._balanceBuyLineChart = new BalanceBuyLineChart(_config.AnalizedChart);
            //不良資金買い2008/11/08追加
            this._defectBuyBoxChart = new DefectBuyBoxChart(this._config.AnalizedChart);
            this._defectBuyLineChart = new DefectBuyLineChart(_config.AnalizedChart);
            //ステップセールのシミュレーションチャート
            this._buyStepLineChart
                = new StepTradeLineChart(this._config.BuyStepLineChartConfig.Visible);
            this._selStepLineChart
                = new StepTradeLineChart(this._config.SelStepLineChartConfig.Visible);
            this._buyStepLineChart.ChartConfig = this._config.BuyStepLineChartConfig;
            this._selStepLineChart.ChartConfig = this._config.SelStepLineChartConfig;
            //左側価格表示チャートの準備
            this._scaleLineChart = new ScaleLineChart(this._config.SidePriceScale);
            // Splitting is manual, into ScaleLineSplitCount divisions; the right and left price
            // text columns copy these three settings below so their labels use the same divisions
            // as the grid.
            this._scaleLineChart.AutoSplit = false;
            this._scaleLineChart.UserColor = this._config.UserColor;
            this._scaleLineChart.SplitCount = this._config.ScaleLineSplitCount;
            //右側価格プリント
            this._rightPrice = new ScaleTextChart(this._config.SidePriceScale);
            // Prices are printed with thousands separators and aligned to the far side of their
            // rectangle.
            this._rightPrice.TextFormat = "###,###";
            this._rightPrice.TextAlignment = StringAlignment.Far;
            ((ScaleLineChart)this._rightPrice).AutoSplit = this._scaleLineChart.AutoSplit;
            ((ScaleLineChart)this._rightPrice).SplitCount = this._scaleLineChart.SplitCount;
            ((ScaleLineChart)this._rightPrice).UserColor = this._scaleLineChart.UserColor;
            //左側価格プリント
            this._leftPrice = new ScaleTextChart(this._config.SidePriceScale);
            this._leftPrice.TextFormat = this._rightPrice.TextFormat;
            this._leftPrice.TextAlignment = this._rightPrice.TextAlignment;
            ((ScaleLineChart)this._leftPrice).AutoSplit = ((ScaleLineChart)this._rightPrice).AutoSplit;
            ((ScaleLineChart)this._leftPrice).SplitCount = ((ScaleLineChart)this._rightPrice).SplitCount;
            ((ScaleLineChart)this._leftPrice).UserColor = ((ScaleLineChart)this._rightPrice).UserColor;
            // The order of the arguments below is the painting order used in Draw, from calendars
            // and grid at the back to the price columns in front.
            this._chartList = new ChartCollection();
            this._chartList.Add(
                this._monthChart,               //月表示
                this._yearChart,                //年表示
                this._scaleLineChart,           //価格左罫線
                this._balanceBuyBoxChart,       //売買対象矩形
                this._balanceBuyLineChart,      //売買対象ライン
                this._balanceBuyHighLowChart,   //売買対象高安値線
                this._defectBuyBoxChart,        //不良資金売買対象矩形
                this._defectBuyLineChart,       //不良資金売買対象ライン
                this._priceAveChart,            //移動平均線
                this._mLineChart,               //Ｍ計算線
                this._volChart,                 //平均出来高
                this._volAveChart,              //出来高移動平均線
                this._normalVolChart,           //出来高線
                this._candelChart,              //ローソク足チャート
                this._posiNegaChart,            //終値表示
                this._hiloChart,                //高安値表示
                this._activeBuyChart,           //スパーク表示
                this._buyStepLineChart,         //買いステップ用ライン
                this._selStepLineChart,         //売りステップ用ライン
                this._volChart,                 //出来高
                this._rightPrice,               //右価格表示
                this._leftPrice);               //左価格情報
        }

        protected virtual void SetChartSize()
        {
            // Draw calls this right after clearing, so a missing ChartSize surfaces here as
            // InvalidOperationException before any data is applied.
            if (this._sizeInfo == null)
            {
                throw new InvalidOperationException("チャートサイズ情報が設定されていないため、描画を続行できません。");
            }

            this._yearChart.ClientRect = this._sizeInfo.YearChartRect;
            this._monthChart.ClientRect = this._sizeInfo.MonthChartRect;

            // Price-based layers share MainChartRect, volume layers share VolumeChartRect, and the
            // calendars, title and price columns each get their own area.
            this._candelChart.ClientRect = this._sizeInfo.MainChartRect;
            this._posiNegaChart.ClientRect = this._sizeInfo.MainChartRect;
            this._hiloChart.ClientRect = this._sizeInfo.MainChartRect;
            this._activeBuyChart.ClientRect = this._sizeInfo.MainChartRect;
            this._mLineChart.ClientRect = this._sizeInfo.MainChartRect;
            this._volChart.ClientRect = this._sizeInfo.VolumeChartRect;
            this._volAveChart.ClientRect = this._sizeInfo.VolumeChartRect;
            this._normalVolChart.ClientRect = this._sizeInfo.VolumeChartRect;
            this._priceAveChart.ClientRect = this._sizeInfo.MainChartRect;
            this._titleChart.ClientRect = this._sizeInfo.TitleRect;
            this._rightPrice.ClientRect = this._sizeInfo.RightPriceRect;
            this._leftPrice.ClientRect = this._sizeInfo.LeftPriceRect;
            this._scaleLineChart.ClientRect = this._sizeInfo.MainChartRect;
            this._balanceBuyBoxChart.ClientRect = this._sizeInfo.MainChartRect;
            this._balanceBuyLineChart.ClientRect = this._sizeInfo.MainChartRect;
            this._balanceBuyHighLowChart.ClientRect = this._sizeInfo.MainChartRect;
            //ステップ
            this._buyStepLineChart.ClientRect = this._sizeInfo.MainChartRect;
            //ステップ
            this._selStepLineChart.ClientRect = this._sizeInfo.MainChartRect;
            //不良資金売買対象矩形
            this._defectBuyBoxChart.ClientRect = this._sizeInfo.MainChartRect;
            //不良資金売買対象ライン
            this._defectBuyLineChart.ClientRect = this._defectBuyBoxChart.ClientRect;
        }
        private void SetDratanorData()
        {
            // When the data is not DratanorAnalizedData, every analysed chart receives null, and the
            // volume average is left at its previous value.
            this._activeBuyChart.DratanorData = _dratanorData as DratanorAnalizedData;
            //売買対象のデータのセットを行う
            this._volChart.DratanorData = this._activeBuyChart.DratanorData;
            this._balanceBuyBoxChart.DratanorData = this._volChart.DratanorData;
            this._balanceBuyLineChart.DratanorData = this._balanceBuyBoxChart.DratanorData;
            //不良売買対象のデータのセットを行う
            this._defectBuyBoxChart.DratanorData = this._volChart.DratanorData;
            this._defectBuyLineChart.DratanorData = this._defectBuyBoxChart.DratanorData;
            this._balanceBuyHighLowChart.DratanorData = this._volChart.DratanorData;

            if (this._volChart.DratanorData != null)
            {
                this._volAveChart.Ave = this._dratanorData.VolumeAve;
            }

            // Every layer in the collection receives the same raw StockData, including the layers
            // that were given analysed data above.
            foreach (IChart _chart in this._chartList)
            {
                IStockChart _stockChart = _chart as IStockChart;
                _stockChart.StockData = this._dratanorData.StockData;
            }
        }

        private void SetStepLineConfig()
        {
            // The second argument is passed as false. When no configuration exists for the brand,
            // both step lines get null settings rather than keeping the previous brand's.
            BrandStepLineConfig _config
                = this._stepLineMng.GetConfig(this.DratanorData.StockData.Brand, false);
            if (_config == null)
            {
                this._buyStepLineChart.StepLineConfig = null;
                this._selStepLineChart.StepLineConfig = null;
            }
            else
            {
                this._buyStepLineChart.StepLineConfig = _config.BuyConfig;
                this._selStepLineChart.StepLineConfig = _config.SelConfig;
            }
        }

        /// <summary>
        /// プロパティのセットを行う
        /// </summary>
        private void SetChartProperties()
        {
            // One price range is computed and shared by every layer, so all price layers map the
            // same price to the same height; the volume layers get their own range afterwards.
            PriceRange _currentRange = CalcRange();
            foreach (IChart _chart in this._chartList)
            {
                StockChartBase _stockChart = _chart as StockChartBase;
                // Each layer also receives the whole canvas rectangle, in addition to the
                // ClientRect set in SetChartSize.
                _stockChart.Rect = this._sizeInfo.CanvasRect;
                _stockChart.ChartPriceRange = _currentRange;
                _stockChart.ChartSpan = this._span;
            }
            // The month calendar is shown only for daily data, and its visibility is recomputed on
            // every Draw.
            this._monthChart.Visible =
                (this._dratanorData.StockData.DataType.DataType == EnumStockDataType.Day);
            // The volume layers replace the shared price range with the volume range over the same
            // span.
            this._volChart.ChartPriceRange =
                this._dratanorData.StockData.GetVolumeRange(this._span.StartDate, this._span.EndDate);
            this._volAveChart.ChartPriceRange = this._volChart.ChartPriceRange;
            this._normalVolChart.ChartPriceRange = this._volChart.ChartPriceRange;
            //ステップセールの設定を行う
            this.SetStepLineConfig();
            //タイトルの更新
            this._titleChart.Rect = this._sizeInfo.CanvasRect;
            // The title text is the code, company name and market name, separated by single
            // spaces.
            this._titleChart.Text =
                string.Format("{0} {1} {2}",
                this._dratanorData.StockData.Brand.Code,
                this._dratanorData.StockData.Brand.CompanyName,
                this._dratanorData.StockData.Brand.Market.MarketName);
        }

        private PriceRange CalcRange()
        {
            // The vertical range follows the first visible line in the order M, then S, then raw
            // prices. For example, with M hidden and S visible, the chart is scaled to the S
            // high-low range over the span.
            if (this.DratanorData.MHighLow.Visible)
            {
                return this.DratanorData.MHighLow.GetRange(this._span.StartDate, this._span.EndDate);
            }
            else if (this.DratanorData.SHighLow.Visible)
            {
                return this.DratanorData.SHighLow.GetRange(this._span.StartDate, this._span.EndDate);
            }
            else
            {
                return this.DratanorData.StockData.GetRange(this._span.StartDate, this._span.EndDate);
            }
        }

        /// <summary>
        /// 移動平均線を描画を行う
        /// </summary>
        /// <param name="g"></param>
        private void DrawAveChart(Graphics g)
        {
            if (this._priceAveChart.Visible)
            {
                // One chart object is reused: each visible average is assigned in turn and drawn
                // immediately, so Ave ends up holding the last visible average.
                foreach (VisiblePriceMoveAverage _ave in this._dratanorData.PriceAves)
                {
                    if (_ave.Config.Visible)
                    {
                        this._priceAveChart.Ave = _ave;
                        this._priceAveChart.Draw(g);
                    }
                }
            }
        }

        /// <summary>
        /// 高安値連続線描画を行う
        /// </summary>
        /// <param name="g"></param>
        private void DrawHighLowLineChart(Graphics g)
        {
            // The S, M and L lines are drawn in that order through the same chart object, so where
            // they overlap, L ends up on top.
            if (this.DratanorData.SHighLow.Visible)
            {
                this._hiloChart.HighLowLine = this.DratanorData.SHighLow;
                this._hiloChart.Draw(g);
            }
            if (this.DratanorData.MHighLow.Visible)
            {
                this._hiloChart.HighLowLine = this.DratanorData.MHighLow;
                this._hiloChart.Draw(g);
            }
            if (this.DratanorData.LHighLow.Visible)
            {
                this._hiloChart.HighLowLine = this.DratanorData.LHighLow;
                this._hiloChart.Draw(g);
            }
        }

        /// <summary>
        /// タイトルを描画を行う
        /// </summary>
        /// <param name="g"></param>
        private void DrawTitle(Graphics g)
        {
            this._titleChart.Draw(g);
        }

        /// <summary>
        /// Ｍ線ジャンプラインを描画を行う
        /// </summary>
        /// <param name="g"></param>
        private void DrawMLineChart(Graphics g)
        {
            if (!this._mLineChart.Visible)
            {
                return;
            }
            VisibleMLineData[] _lines = this.DratanorData.GetMLines();
            // As with the averages, each visible M line is assigned to the single M-line layer and
            // drawn before the next replaces it.
            foreach (VisibleMLineData _line in _lines)
            {
                if (_line.Visible)
                {
                    this._mLineChart.MLineData = _line;
                    this._mLineChart.Draw(g);
                }
            }
        }

        #region IDratanorChartBuilder メンバ
        /// <summary>
        /// 表示形式の情報を取得・設定を行う
        /// </summary>
        public DratanorChartConfig Config
        {
            get { return this._config; }
            set
            {
                // A null assignment is ignored. A non-null config triggers Init, which replaces
                // every layer, so MainChartType and other per-layer state set earlier revert to
                // what the new objects start with.
                if (value != null)
                {
                    this._config = value;
                    this.Init();
                }
            }
        }

        /// <summary>
        /// チャートを描画を行う
        /// </summary>
        /// <param name="g"></param>
        public void Draw(Graphics g)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            // Clearing first makes each Draw repaint the whole surface with the configured
            // background.
            g.Clear(this._config.BackColor);

            // SetChartSize runs first so that a missing ChartSize throws before SetChartProperties
            // reads CanvasRect from it.
            this.SetChartSize();//キャンバスサイズの設定
            this.SetDratanorData();//意思決定に必要なデータのセットを行う

            this.SetChartProperties();

            ///////////////////
            //移動平均線の描画
            ///////////////////
            try
            {
                // Antialiasing covers only the averages and M lines. The finally block restores
                // Default even if one of them throws, so later layers are drawn without smoothing.
                if (this.Config.EnableSmoothing)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                }
                this.DrawAveChart(g);
                //Ｍ線ジャンプラインの描画
                this.DrawMLineChart(g);
            }
            finally
            {
                g.SmoothingMode = SmoothingMode.Default;
            }
            //高安値ラインの描画
            this.DrawHighLowLineChart(g);

            /////////////////
            //各ラインチャートの描画
            /////////////////
            foreach (IChart _chart in this._chartList)
            {
                // Hidden layers are skipped; MainChartType decides which of the candle and
                // close-price layers shows.
                if (_chart.Visible)
                {
                    _chart.Draw(g);
                }
            }

            //出来高移動平均線の描画
            if (this._volAveChart.Visible && this.Config.EnableSmoothing)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                this._volAveChart.Draw(g);
                g.SmoothingMode = SmoothingMode.Default;
            }

            //タイトルの描画
            this._titleChart.Draw(g);
        }

        /// <summary>
        /// キャンバスサイズを取得設定を行う
        /// </summary>
        public IDratanorChartSize ChartSize
        {
            get { return this._sizeInfo; }
            // Stored without a check; a null ChartSize is reported only when Draw runs.
            set { this._sizeInfo = value; }
        }

        /// <summary>
        /// ＴＡ対象データの取得・設定を行う
        /// </summary>
        public IDratanorStockData DratanorData
        {
            get { return this._dratanorData; }
            // Stored as given and applied to the layers on the next Draw.
            set { this._dratanorData = value; }
        }
        /// <summary>
        /// 対象となる期間の設定・取得を行う
        /// </summary>
        public ChartSpan Span
        {
            get { return this._span; }
            set { this._span = value; }
        }

        /// <summary>
        /// 1日あたりのピクセル数を取得を行う
        /// </summary>
        public float PixelPerDay
        {
            get
            {
                // The pixel scale comes from whichever main layer is visible; when neither is
                // visible, the close-price layer's value is returned.
                if (this._candelChart.Visible)
                {
                    return this._candelChart.PixelPerDay;
                }
                return this._posiNegaChart.PixelPerDay;
            }
        }

        public StockChartBase MainChart
        {
            get
            {
                // Uses the same choice as PixelPerDay, so PricePerPixel and PixelPerDay always
                // come from one layer.
                if (this._candelChart.Visible)
                {
                    return this._candelChart;
                }
                return this._posiNegaChart;
            }
        }

        /// <summary>
        /// 価格ごとのサイズを取得を行う
        /// </summary>
        public double PricePerPixel
        {
            get
            {
                return this.MainChart.PircePerPixel;
            }
        }

        /// <summary>
        /// メイン画面に表示されるチャートを指定・取得を行う
        /// </summary>
        public ChartType MainChartType
        {
            get
            {
                if (this._candelChart.Visible)
                {
                    return ChartType.Candle;
                }
                return ChartType.PosiNega;
            }
            set
            {
                // Any value other than Candle or PosiNega hides both main layers, and the getter
                // then reports PosiNega because the candle layer is hidden.
                this._candelChart.Visible = (value == ChartType.Candle);
                this._posiNegaChart.Visible = (value == ChartType.PosiNega);
            }
        }

        #endregion
    }
}

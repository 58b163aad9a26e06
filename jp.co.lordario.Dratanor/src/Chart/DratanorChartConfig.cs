/*
 * Holds the display settings for a chart control. These cover scale, candlestick, volume, up/down
 * bar, step line, analysis, fund line and brand info sub-configs, plus background colour, strategy
 * colour, scale split count and a smoothing flag. The parameterless constructor leaves every
 * sub-config null and both colours empty, so callers fill the properties themselves. The obsolete
 * bool constructor can fill a full default set through InitDefault. Most properties simply read
 * and write their field, but the candlestick and up/down setters keep the two Visible flags
 * opposite, and the brand info setter ignores null.
 */
using System;
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
    /// <summary>
    /// DratanorChartTemplateコントロールの設定クラス
    /// </summary>
    [Serializable()]
    public class DratanorChartConfig
    {
        #region フィールド

        private jp.co.lordario.Stock.Chart.ScaleChartConfig _montChartConfig;
        /// <summary>
        /// After InitDefault this field and the month field point to the same object, so editing
        /// that object through either property changes both until one property is given a new
        /// instance.
        /// </summary>
        private jp.co.lordario.Stock.Chart.ScaleChartConfig _yearChartConfig;
        private jp.co.lordario.Stock.Chart.StockChartConfig _candelChartConfig;
        private jp.co.lordario.Stock.Chart.StockChartConfig _volumeChartConfig;
        private jp.co.lordario.Stock.Chart.StockChartConfig _posiNegaChartConfig;
        private jp.co.lordario.Stock.Chart.ScaleChartConfig _scaleLineConfig;
        private jp.co.lordario.Stock.Chart.StepLineChartConfig _buyStepLineConfig;
        private jp.co.lordario.Stock.Chart.StepLineChartConfig _selStepLineConfig;
        private DratanorAnalizedChartConfig _anaConfig;
        private DratanorActiveBuyLineConfig _acitveLineConfig;
        private jp.co.lordario.Stock.Chart.BrandInfoChartConfig _brandChartConfig;
        private Color _userColor;
        private Color _backColor;
        /// <summary>
        /// Number of scale divisions; it is 0 after the parameterless constructor and 2 after
        /// InitDefault.
        /// </summary>
        private int _scaleSplitCount;
        /// <summary>
        /// Set by the field initializer, so it is true even when InitDefault never runs.
        /// </summary>
        private bool _smoothingMode = true;        // 移動平均線の平滑化=true

        #endregion

        #region コンストラクタ

        /// <summary>
        /// With init false this behaves like the parameterless constructor and leaves all fields at
        /// their defaults.
        /// </summary>
        [Obsolete]
        public DratanorChartConfig(bool init)
        {
            if (init)
            {
                this.InitDefault();
            }

            // 初期化完了
        }

        public DratanorChartConfig()
        {
        }

        /// <summary>
        /// Builds the defaults in dependency order: the candlestick config is created before the
        /// volume and up/down configs because they copy its LineColor. The up/down config starts
        /// hidden while candlesticks are visible, matching the opposite-flag rule the setters keep.
        /// One font object is shared by the month and price scale configs, while the brand config
        /// gets only its family name and its size truncated to int, so 9f becomes 9.
        /// </summary>
        private void InitDefault()
        {
            // フォントの生成
            Font fnt = new Font("MS UI Gothic", 9f);

            // 背景色
            this._backColor = Color.White;

            // 月足目盛
            this._montChartConfig = new jp.co.lordario.Stock.Chart.ScaleChartConfig(
                true, true, Color.Silver, Color.Silver, Color.Green, fnt);

            //年足目盛
            this._yearChartConfig = this._montChartConfig;

            //ローソク足
            this._candelChartConfig = new jp.co.lordario.Stock.Chart.StockChartConfig(true, Color.Green);

            //出来高
            this._volumeChartConfig = new jp.co.lordario.Stock.Chart.StockChartConfig(
                true, this._candelChartConfig.LineColor);

            //陽線/陰線
            this._posiNegaChartConfig = new jp.co.lordario.Stock.Chart.StockChartConfig(
                false, this._candelChartConfig.LineColor);

            // ステップライン
            this._buyStepLineConfig = new jp.co.lordario.Stock.Chart.StepLineChartConfig(
                false, Color.Red, Color.Maroon, Color.Blue, 20, true);
            // Buy and sell step lines start from identical but separate instances, so changing one
            // does not affect the other.
            this._selStepLineConfig = new jp.co.lordario.Stock.Chart.StepLineChartConfig(
                false, Color.Red, Color.Maroon, Color.Blue, 20, true);

            //目盛線
            this._scaleLineConfig = new jp.co.lordario.Stock.Chart.ScaleChartConfig(
                true, true, Color.Silver, Color.Silver, Color.Green, fnt);

            //分析チャート
            this._anaConfig = new DratanorAnalizedChartConfig(
                true, Color.Green, Color.Red, Color.Blue,
                new BalanceBuyChartConfig(true, Color.Aqua, Color.Fuchsia, 15, 0.12),
                new BalanceBuyChartConfig(true, Color.FromArgb(255, 128, 255), Color.Fuchsia, 15, 0.12),
                new BalanceBuyChartConfig(true, Color.Lime, Color.Red, 15, 0.12, 0),
                new BalanceBuyChartConfig(true, Color.Green, Color.Brown, 1, 0, 0)
            );

            //投信カラー
            this._acitveLineConfig = new DratanorActiveBuyLineConfig(true, Color.Red, Color.Orange, Color.Green, Color.Gray);
            // ブランド情報チャート
            this._brandChartConfig = new jp.co.lordario.Stock.Chart.BrandInfoChartConfig(
                true, fnt.FontFamily.Name, (int)fnt.Size, Color.Black, Color.White, Color.Silver);

            //自在戦略カラー
            this._userColor = Color.Red;

            //スケールの区切り線
            this._scaleSplitCount = 2;

            //移動平均線平滑化
            this._smoothingMode = true;

        }
        #endregion
        /// <summary>チャートの背景色</summary>
        public Color BackColor
        {
            get { return this._backColor; }
            set { this._backColor = value; }
        }

        /// <summary>月足目盛</summary>
        public jp.co.lordario.Stock.Chart.ScaleChartConfig MonthChart
        {
            get { return this._montChartConfig; }
            set { this._montChartConfig = value; }
        }

        /// <summary>年足目盛</summary>
        public jp.co.lordario.Stock.Chart.ScaleChartConfig YearChart
        {
            get { return this._yearChartConfig; }
            set { this._yearChartConfig = value; }
        }

        /// <summary>ローソク足</summary>
        public jp.co.lordario.Stock.Chart.StockChartConfig CandleChart
        {
            get { return this._candelChartConfig; }
            // Assigning candlesticks sets the existing up/down config's Visible to the opposite of
            // the new value, so assigning a config with Visible true makes up/down bars hidden.
            // The value must be non-null whenever an up/down config is already set, because its
            // Visible is read.
            set
            {
                this._candelChartConfig = value;

                //陽陰線フラグの逆を陽陰線に設定する。
                if (this._posiNegaChartConfig != null)
                    this._posiNegaChartConfig.Visible = !this._candelChartConfig.Visible;
            }
        }

        /// <summary>出来高</summary>
        public jp.co.lordario.Stock.Chart.StockChartConfig VolumeChart
        {
            get { return this._volumeChartConfig; }
            set { this._volumeChartConfig = value; }
        }

        /// <summary>陽線/陰線</summary>
        public jp.co.lordario.Stock.Chart.StockChartConfig PosiNegaChart
        {
            get { return this._posiNegaChartConfig; }
            // Mirror of the CandleChart setter: the candlestick config's Visible becomes the
            // opposite of the new value's, so whichever of the two properties is assigned last
            // decides which one shows.
            set
            {
                this._posiNegaChartConfig = value;

                //ローソク足フラグの逆を陽陰線に設定する。
                if (this._candelChartConfig != null)
                    this._candelChartConfig.Visible = !this._posiNegaChartConfig.Visible;
            }
        }

        /// <summary>価格目盛</summary>
        public jp.co.lordario.Stock.Chart.ScaleChartConfig SidePriceScale
        {
            get { return this._scaleLineConfig; }
            set { this._scaleLineConfig = value; }
        }

        /// <summary>分析チャート</summary>
        public DratanorAnalizedChartConfig AnalizedChart
        {
            get { return this._anaConfig; }
            set { this._anaConfig = value; }
        }

        /// <summary>投信チャート</summary>
        public DratanorActiveBuyLineConfig ActiveBuyChart
        {
            get { return this._acitveLineConfig; }
            set { this._acitveLineConfig = value; }
        }

        /// <summary>ブランド情報チャート</summary>
        public jp.co.lordario.Stock.Chart.BrandInfoChartConfig BrandChartConfig
        {
            get { return this._brandChartConfig; }
            // A null assignment is ignored and the previous config stays, so this property is null
            // only if nothing non-null was ever assigned.
            set 
            {
                this._brandChartConfig = value != null ? value : this._brandChartConfig;
            }
        }

        /// <summary>自在戦略カラー</summary>
        public Color UserColor
        {
            get { return this._userColor; }
            set { this._userColor = value; }
        }

        /// <summary>買いステップライン</summary>
        public jp.co.lordario.Stock.Chart.StepLineChartConfig BuyStepLineChartConfig
        {
            get { return this._buyStepLineConfig; }
            set { this._buyStepLineConfig = value; }
        }

        /// <summary>売りステップライン</summary>
        public jp.co.lordario.Stock.Chart.StepLineChartConfig SelStepLineChartConfig
        {
            get { return this._selStepLineConfig; }
            set { this._selStepLineConfig = value; }
        }

        /// <summary>スケールの区切り線数</summary>
        public int ScaleLineSplitCount
        {
            get { return this._scaleSplitCount; }
            set { this._scaleSplitCount = value; }
        }

        /// <summary>移動平均線の平滑化</summary>
        public bool EnableSmoothing
        {
            get { return this._smoothingMode; }
            set { this._smoothingMode = value; }
        }
    }
}

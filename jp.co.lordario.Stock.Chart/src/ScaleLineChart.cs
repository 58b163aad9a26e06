/*
 * Draws dotted horizontal rule lines across the client rectangle at evenly spaced prices. It also
 * draws lines at prices the caller supplies, in a separate colour. The number of divisions is
 * fixed through SplitCount or, when AutoSplit is on, worked out from the current price range by
 * CalcAutoSplit. A line is drawn only if its price lies inside the chart's price range.
 * ReadyToDraw needs a positive range and something to draw: auto splitting, a split count above
 * one, or at least one user value.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 罫線等を表現します。
    /// </summary>
    public class ScaleLineChart : StockChartBase {

        #region フィールド

        /// <summary>罫線表示設定</summary>
        protected ScaleChartConfig _config;
        /// <summary>罫線の本数</summary>
        protected int _splitCount;
        /// <summary>ユーザー指定の罫線の座標値</summary>
        protected double[] _userValues;
        /// <summary>罫線設定色</summary>
        protected Color _userColor;
        /// <summary>罫線自動計算有効/無効を表すフラグ</summary>
        protected bool _autoSplit;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ScaleLineChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="config">表示設定</param>
        public ScaleLineChart(ScaleChartConfig config)
            : base(config != null ? config.Visible : false) {
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
            // Rule lines and user lines share this dotted pen, so each group sets its own colour
            // before it is drawn.
            _pen = new Pen(_config.ScaleLineColor);
            _pen.DashStyle = DashStyle.Dot;
            _brush = new SolidBrush(_config.ForeColor);
            // User lines start with the config's ForeColor until UserColor is set.
            _userColor = _config.ForeColor;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 実際に Graphics オブジェクトに対してチャートを描画します。このメソッドは派生先で実装してください。
        /// </summary>
        /// <param name="g">描画をおこなう Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            int splitCount;
            // 罫線の本数を自動取得
            if (AutoSplit) {
                splitCount = CalcAutoSplit(_chartPriceRange);
            } else {
                splitCount = _splitCount;
            }

            // 罫線表示
            if (splitCount > 1) {
                _pen.Color = _config.ScaleLineColor;
                // With Low 1000, a Range of 600 and 3 splits, the step is 200 and lines fall at
                // 1000, 1200, 1400 and 1600. The loop runs to splitCount inclusive, so both edges
                // get a line.
                double scaleValue = _chartPriceRange.Range / splitCount;
                for (int i = 0; i <= splitCount; i++) {
                    double split = _chartPriceRange.Low + (scaleValue * i);
                    DrawLine(g, split);
                }
            }
            // 指定値表示
            if (_userValues != null) {
                // User lines reuse the same pen with their own colour.
                _pen.Color = _userColor;

                foreach (var item in _userValues) {
                    double scale = (double)item;
                    DrawLine(g, scale);
                }
            }
        }

        /// <summary>
        /// 線を引きます。
        /// </summary>
        /// <param name="g">描画をおこなう Graphics オブジェクト</param>
        /// <param name="value">線を引く価格</param>
        private void DrawLine(System.Drawing.Graphics g, double value) {
            float y = GetYPosition(value);

            // Prices outside the Low to High range are skipped, so user values beyond the current
            // range draw nothing.
            if (_chartPriceRange.High >= value
                        && _chartPriceRange.Low <= value) {
                g.DrawLine(_pen, _clientRect.Left, y, _clientRect.Right, y);
            }
        }

        /// <summary>
        /// 描画するレンジラインの本数を取得します。
        /// </summary>
        /// <param name="srcRange">チャートのデータのレート最大値最小値</param>
        /// <returns>描画するレンジラインの本数</returns>
        protected int CalcAutoSplit(PriceRange srcRange) {
            int split;
            int rangeSegment;
            // 範囲の１区分の大きさを算出
            if (srcRange.Range == 0)                     // （範囲の大きさが０）
                rangeSegment = 0;                      //  ０
            else if (srcRange.Range < 100)              //    ～９９
                rangeSegment = 10;
            else if (srcRange.Range < 1000)             //  １００～９９９
                rangeSegment = 10000 / 100;
            else if (srcRange.Range < 10000)            //１０００～９９９９
                rangeSegment = 1000;
            else if (srcRange.Range < 100000)           //１００００～９９９９９
                rangeSegment = 10000;
            else if (srcRange.Range < 1000000)          //１０００００～９９９９９９
                rangeSegment = 100000;
            else
                rangeSegment = 0;

            // 範囲の大きさを前記１区分の大きさで割り、本数を算出
            if (rangeSegment != 0) {
                // The floored range is tried against the segment first, then against half the
                // segment. A range of 600 uses segment 100 and gives 6. A range of 750 fails for
                // 100, passes for 50, and gives 15.
                if (((int)Math.Floor(srcRange.Range) % rangeSegment) == 0)
                    split = (int)Math.Floor(srcRange.Range / rangeSegment);
                else if (((int)Math.Floor(srcRange.Range) % (rangeSegment / 2)) == 0)
                    split = (int)Math.Floor(srcRange.Range / (rangeSegment / 2));
                else
                    split = 2;

                // ６本以上になる場合は６～２の本数のうちで割り切れるもの
                if (split > 5) {
                    // A count above 5 is replaced by the largest of 6 to 2 that divides the
                    // floored range. For 750 that is 6. The range is already a multiple of the
                    // half segment, which is a multiple of 5, so the loop always stops by 5.
                    double srcVal = (int)Math.Floor(srcRange.Range);
                    for (int i = 6; i >= 2; i--) {
                        if (srcVal % i == 0) {
                            split = i;
                            break;
                        }
                    }
                }
                // ２本未満、１０本以上の時は２をセット
                if (split < 2 || split >= 10) {
                    // Raises a count of 0 or 1 to 2; with the step above, every result from this
                    // branch lies between 2 and 6.
                    split = 2;
                }
            } else {
                // A zero range, or a range of 1,000,000 or more, gives the default of 2.
                split = 2;
            }
            return split;
        }

        /// <summary>
        /// 描画するレンジラインの本数を取得します（価格製線変動考慮バージョン）
        /// </summary>
        /// <param name="srcRange">チャートのデータのレート最大値最小値</param>
        /// <returns>描画するレンジラインの本数</returns>
        protected int CalcAutoSplit2(PriceRange srcRange) {
            // The prices are rounded outward to a segment of 1000 when High is above 10000, or of
            // 100 when High is above 100. The largest of 5, 4 and 3 that divides the rounded range
            // is chosen, else 2. For example, High 1234 and Low 987 become 1300 and 900, and 400 %
            // 5 is 0, so the result is 5. When High is 100 or less, SplitCount is returned.
            int rangeSegment = 0;
            // 範囲の１区分の大きさを算出
            if (srcRange.High > 10000)            //１００００超
                rangeSegment = 1000;
            else if (srcRange.High > 100)              //１００超
                rangeSegment = 100;

            if (rangeSegment > 0) {
                // 最大値を１区分で切り上げる
                double maxPrice = Math.Ceiling(srcRange.High / rangeSegment) * rangeSegment;
                // 最小値を１区分で切り捨てる
                double minPrice = Math.Floor(srcRange.Low / rangeSegment) * rangeSegment;

                PriceRange prange = new PriceRange(maxPrice, minPrice);

                // 余りがでないように区分数を求める
                if (prange.Range % 5 == 0) {
                    return 5;
                }
                if (prange.Range % 4 == 0) {
                    return 4;
                }
                if (prange.Range % 3 == 0) {
                    return 3;
                }
                return 2;
            }

            // 指定があればそれを使用する
            return SplitCount;
        }

        /// <summary>
        /// 描画する準備ができているか確認します。
        /// </summary>
        /// <returns>描画する準備ができているならば true できていないならば false</returns>
        protected override bool ReadyToDraw() {
            // Only the price range and the split settings are checked here.
            return (_chartPriceRange.Range > 0) && (_autoSplit || _splitCount > 1 || (_userValues != null && _userValues.Length > 0));
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// 罫線の本数を取得または設定します。
        /// </summary>
        public int SplitCount {
            get {
                return _splitCount;
            }
            set {
                _splitCount = value;
            }
        }

        /// <summary>
        /// ユーザー指定の罫線の座標値を取得または設定します。
        /// </summary>
        public double[] UserValues {
            get {
                return _userValues;
            }
            set {
                _userValues = value;
            }
        }

        /// <summary>
        /// ユーザー設定の罫線色を取得または設定します。
        /// この罫線は、<see cref="AutoSplit"/> プロパティ及び <see cref="SplitCount" /> プロパティの指定による自動表示される線とは色が異なります。
        /// </summary>
        public Color UserColor {
            get {
                return _userColor;
            }
            set {
                _userColor = value;
            }
        }

        /// <summary>
        /// 罫線の数が、チャートの価格帯によって自動的に吸収している状態かどうかを示す値を取得または設定します。
        /// </summary>
        public bool AutoSplit {
            get { return _autoSplit; }
            set { _autoSplit = value; }
        }

        #endregion

    }
}

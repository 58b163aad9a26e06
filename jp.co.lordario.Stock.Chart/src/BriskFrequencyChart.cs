/*
 * Draws a bar for each data index from the first index given by SetStartPosition up to the span's
 * end index. Each bar rises from the bottom of the client rectangle to the Y position of that
 * index's value. The bar colour is read from the data's config on every draw. ReadyToDraw reports
 * false when the data is missing, empty or has a negative start index.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 株価に対する、売買量の分布を表す表現します。
    /// </summary>
    public class BriskFrequencyChart : AnalysisChartBase {
        /// <summary>データ</summary>
        protected VisibleBriskFrequency _data;

        /// <summary>
        /// BriskFrequencyChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示する／しない</param>
        public BriskFrequencyChart(bool visible)
            : base(visible) {
        }

        /// <summary>
        /// 他のリソースに依存しない描画処理を実行します。
        /// </summary>
        /// <param name="g">描画をおこなう Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            // The brush is kept between draws and only its colour is refreshed, so a colour change
            // in the config is picked up without making a new brush.
            if (_brush == null) {
                _brush = new SolidBrush(_data.Config.LineColor);
            } else {
                ((SolidBrush)_brush).Color = _data.Config.LineColor;
            }

            int startIndex;
            float prevX, xPos;
            float yPos;
            // The margin is cut from the left side only. With pixelPerDay 10 and a margin of 2, a
            // bar spans prevX+2 to prevX+10 and ends flush with the next slot.
            float xPosMargin = _pixelPerDay * DayBoxMargin;

            // Fills in the starting X and the first index to draw from the data's own start index.
            SetStartPosition(_data.StartIndex, out prevX, out startIndex, false);

            for (int i = startIndex; i <= _chartSpan.DataEndIndex; i++) {
                xPos = prevX + _pixelPerDay;
                yPos = GetYPosition(_data[i]);
                // The height is the bottom edge minus the value's Y, so a larger value gives a
                // smaller Y and a taller bar.
                g.FillRectangle(_brush, prevX + xPosMargin, yPos, _pixelPerDay - xPosMargin, _clientRect.Bottom - yPos);

                prevX = xPos;
            }
        }

        /// <summary>
        /// 描画が可能かどうか確認します。継承先で実装してください。
        /// 表示期間はすでに確認済みの状態です。
        /// </summary>
        /// <returns>描画可能ならば true 描画不可能ならば false</returns>
        protected override bool ReadyToDraw() {
            return base.ReadyToDraw()
                && _data != null
                && _data.Count > 0
                && _data.StartIndex > -1;
        }

        /// <summary>
        /// 売買量の分布データを表現するオブジェクトを取得または設定します。
        /// </summary>
        public VisibleBriskFrequency BriskData {
            get { return _data; }
            set { _data = value; }
        }
    }
}

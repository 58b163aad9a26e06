/*
 * Draws a moving average as a polyline joining the centres of neighbouring day slots, from the
 * first index given by SetStartPosition to the span's end index. A segment is drawn only when both
 * of its ends lie within the vertical bounds of the client rectangle, so values outside the price
 * range leave gaps rather than lines across the border. The pen is kept between draws and
 * recoloured from the data's config each time.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 移動平均チャートを表現します。
    /// </summary>
    public class MoveAverageChart : AnalysisChartBase {
        /// <summary>チャート用データ配列</summary>
        protected IVisibleMoveAverage _ave;

        /// <summary>
        /// MoveAveragechartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        public MoveAverageChart(bool visible) 
            : base(visible) {
        }

        /// <summary>
        /// ペンなどの GraphicsObject に依存しないリソースを使用する描画処理を実行します。
        /// </summary>
        /// <param name="g">描画を行う Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            if (_pen == null) {
                _pen = new Pen(_ave.Config.LineColor);
            } else {
                _pen.Color = _ave.Config.LineColor;
            }

            // 設定
            int index;
            float prevX;
            SetStartPosition(_ave.StartIndex, out prevX, out index, false);
            float xPos;
            // The first point is the start index itself, and the loop starts one index later so
            // each pass draws from the previous point to the current one.
            float prevY = GetYPosition(_ave[index]);
            index++;
            // Points are moved half a slot right so they sit at slot centres, for example x 5, 15,
            // 25 for pixelPerDay 10 and a left edge of 0.
            prevX += _pixelPerDay / 2;
            float yPos;
            for (int i = index; i <= _chartSpan.DataEndIndex; i++) {
                xPos = prevX + _pixelPerDay;
                yPos = GetYPosition(_ave[i]);

                // A segment is skipped unless both ends lie between the top and bottom edges.
                if (prevY <= _clientRect.Bottom
                    && prevY >= _clientRect.Top
                    && yPos <= _clientRect.Bottom
                    && yPos >= _clientRect.Top) {

                    g.DrawLine(_pen,
                                prevX,
                                prevY,
                                xPos,
                                yPos);
                }
                prevY = yPos;
                prevX = xPos;
            }
        }

        /// <summary>
        /// 描画が可能かどうか確認します。継承先で実装してください。
        /// 表示期間はすでに確認済みの状態です。
        /// </summary>
        /// <returns>描画可能ならば true 描画不可能ならば false</returns>
        protected override bool ReadyToDraw() {
            // The average must belong to the same StockData the chart shows, so its indexes line
            // up with the chart's indexes. Its start index must be non-negative and before the
            // span's end index.
            return base.ReadyToDraw()
                && _ave != null
                && _ave.Visible
                && _ave.StockData == _stockData
                && _ave.StartIndex >= 0
                && _ave.StartIndex < _chartSpan.DataEndIndex;
        }

        /// <summary>
        /// 移動平均のデータを取得または設定します。
        /// </summary>
        public IVisibleMoveAverage Ave {
            get { return _ave; }
            set { _ave = value; }
        }
    }
}

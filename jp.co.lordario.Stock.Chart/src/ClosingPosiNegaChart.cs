/*
 * Draws one shape per trading day by comparing each close price with the previous close. A rise is
 * an outlined rectangle, a fall is a filled rectangle, and a move of about one pixel or less is a
 * line. Days with Traded false get no shape, but they still advance X and become the previous
 * close for the next day. The pen and brush are created once from the config's line colour and
 * kept afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 陰陽足のプロット表示を表現します。
    /// </summary>
    public class ClosingPosiNegaChart : StockChartBase {
        /// <summary>チャートの表示設定</summary>
        protected StockChartConfig _config;

        /// <summary>
        /// ClosingPosiNegaChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="config">表示設定</param>
        public ClosingPosiNegaChart(StockChartConfig config)
            : base(config != null ? config.Visible : false) {
            // The base has already been built as hidden when config is null; the exception stops
            // construction here.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        /// <summary>
        /// チャートを描画します。
        /// </summary>
        /// <param name="g">描画をおこなう Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            if (_pen == null)
                _pen = new Pen(_config.LineColor);
            if (_brush == null)
                _brush = new SolidBrush(_config.LineColor);

            float prevX = _clientRect.Left;
            float prevY;
            // The first visible day is compared with the day before it when there is one. At index
            // 0 it is compared with itself, so the difference is 0 and that day is drawn as a flat
            // line.
            if (_chartSpan.DataStartIndex > 0) {
                prevY = GetYPosition(_stockData[_chartSpan.DataStartIndex - 1].ClosePrice);
            } else {
                prevY = GetYPosition(_stockData[_chartSpan.DataStartIndex].ClosePrice);
            }

            float yPos;
            for (int i = _chartSpan.DataStartIndex; i <= _chartSpan.DataEndIndex; i++) {
                yPos = GetYPosition(_stockData[i].ClosePrice);
                if (_stockData[i].Traded) {
                    // Screen Y grows downward, so prevY > yPos means the close went up. For
                    // example, prevY 120 and yPos 100 give an outlined box starting at y 100 with
                    // height 20.
                    if (Math.Abs(prevY - yPos) <= 1 || Math.Abs(yPos - prevY) <= 1) {    // ほぼ横ならば直線
                        g.DrawLine(_pen, prevX, prevY, prevX + _pixelPerDay, yPos);
                    } else if (prevY > yPos) {                    // 陽足
                        g.DrawRectangle(_pen, prevX, yPos, _pixelPerDay, prevY - yPos);
                    } else if (prevY < yPos) {                 // 陰足
                        g.FillRectangle(_brush, prevX, prevY, _pixelPerDay, yPos - prevY);
                    } else {                                    // 同値近似
                        g.DrawLine(_pen, prevX, prevY, prevX + _pixelPerDay, yPos);
                    }
                }
                // X and the previous Y advance for untraded days too, which keeps every day in its
                // fixed slot.
                prevX += _pixelPerDay;
                prevY = yPos;
            }
        }
    }
}

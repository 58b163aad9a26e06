/*
 * Draws one volume bar for each day from the span's first to last data index. Each bar rises from
 * the bottom of the client rectangle to that day's volume height. The first bar starts at the
 * client's left edge. The brush is kept between draws and recoloured from the config every time.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 出来高を表現します。
    /// </summary>
    public class VolumeChart : StockChartBase {
        /// <summary>出来高表示設定</summary>
        private StockChartConfig _config;

        /// <summary>
        /// VolumeChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="volumeChartConfig">出来高表示設定</param>
        public VolumeChart(StockChartConfig volumeChartConfig)
            : base(volumeChartConfig != null ? volumeChartConfig.Visible : false) {
            if (volumeChartConfig == null)
                throw new ArgumentNullException("volumeChartConfig");
            _config = volumeChartConfig;
        }

        /// <summary>
        /// 指定したグラフィックにチャートを描画します。
        /// </summary>
        /// <param name="g">描画に使用するGraphicsオブジェクト</param>
        protected override void DrawChart(Graphics g) {
            if (_brush == null) {
                _brush = new SolidBrush(_config.LineColor);
            } else {
                ((SolidBrush)_brush).Color = _config.LineColor;
            }
            float xPos, prevX, yPos;
            // The margin is cut from both sides. With pixelPerDay 10 and a DayBoxMargin of 0.1,
            // the margin is 1, so each bar is 8 wide and starts 1 pixel into its slot.
            float xPosMargin = _pixelPerDay * DayBoxMargin;
            float width = _pixelPerDay - (xPosMargin * 2);

            prevX = _clientRect.Left;
            for (int i = _chartSpan.DataStartIndex; i <= _chartSpan.DataEndIndex; i++) {
                yPos = GetYPosition(_stockData[i].Volume);
                xPos = prevX + _pixelPerDay;
                // The height is the bottom edge minus the volume's Y, so larger volumes give
                // taller bars.
                g.FillRectangle(_brush, prevX + xPosMargin, yPos, width, _clientRect.Bottom - yPos);
                prevX = xPos;
            }
        }
    }
}

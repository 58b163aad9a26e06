/*
 * Draws a data series as vertical bars from a horizontal center line in the client area. Positive
 * values rise above the center, negative values hang below it, and zero values draw nothing. Bar
 * height is the value times _pixelPerPrice, clamped to the client rectangle, and each bar fills
 * one day slot, starting at the position SetStartPosition gives for the data's StartIndex.
 */
using System;
using System.Drawing;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Chart
{
    public class DissociateFrequencyChart : BaseDissociateChart
    {
        /// <summary>
        /// Vertical middle of the client rectangle. It is set at the start of each DrawChart
        /// because GetYPosition measures from it.
        /// </summary>
        private float _vCenterPos = 0.0f;

        public DissociateFrequencyChart(Boolean visible)
            : base(visible)
        {
        }

        protected override void DrawChart(Graphics g)
        {
            // The brush is created once and is given the configured LineColor again on every draw.
            if (_brush == null)
            {
                _brush = new SolidBrush(_data.Config.LineColor);
            }
            else
            {
                (_brush as SolidBrush).Color = _data.Config.LineColor;
            }

            _vCenterPos = (_clientRect.Height / 2) + _clientRect.Top;

            Int32 startIndex = 0;
            float x = 0;
            float x2, y;

            // Gap at the left of each bar inside its day slot; the bar width is the slot width
            // minus this gap.
            float drawDayX = _pixelPerDay * DayBoxMargin;
            SetStartPosition(_data.StartIndex, out x, out startIndex, false);

            for (Int32 loop = startIndex; loop <= _chartSpan.DataEndIndex; loop++)
            {
                x2 = x + _pixelPerDay;

                // Example: with the center at 100, _pixelPerPrice 2 and value 10, y is 80 and the
                // bar is 20 pixels tall above the center.
                y = GetYPosition(_data[loop]);
                if (y > ClientRect.Bottom)
                {
                    y = ClientRect.Bottom;
                }
                else if (y < ClientRect.Top)
                {
                    y = ClientRect.Top;
                }

                if (_data[loop] > 0)
                {   // 正の値のとき
                    // 棒グラフを描く
                    g.FillRectangle(_brush, x + drawDayX, y, _pixelPerDay - drawDayX, (_vCenterPos - y));
                }
                else if (_data[loop] < 0)
                {   // 負の値のとき
                    // 棒グラフを描く
                    g.FillRectangle(_brush, x + drawDayX, _vCenterPos, _pixelPerDay - drawDayX, (y - _vCenterPos));
                }

                x = x2;
            }
        }

        protected override float GetYPosition(double value)
        {
            return _vCenterPos - ((float)_pixelPerPrice * (float)value);
        }

    }
}

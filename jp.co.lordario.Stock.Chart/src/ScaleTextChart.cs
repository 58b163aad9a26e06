/*
 * Draws the price labels of a scale: first text for evenly spaced prices across the chart's price
 * range, then bold labels for user-specified values on a filled background. Each label is
 * formatted with TextFormat plus Suffix and centered vertically on the y position of its price. It
 * spans the client width and uses the shared StringFormat, which the two alignment properties
 * expose. The shared brush is recolored for the user labels and set back to ForeColor in a finally
 * block.
 */
using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
    public class ScaleTextChart : ScaleLineChart
    {
        protected String _suffix;
        protected Font _userFont;
        protected StringFormat _strFmt;
        protected String _textFormat;
        private Color _backFillColor;

        public ScaleTextChart(ScaleChartConfig config)
            : base(config)
        {
            // By default text is right-aligned horizontally and top-aligned within its rectangle.
            _pen = new Pen(_config.ScaleLineColor);
            _brush = new SolidBrush(_config.ForeColor);
            _strFmt = new StringFormat();
            _strFmt.Alignment = StringAlignment.Far;
            _strFmt.LineAlignment = StringAlignment.Near;
        }


        protected override void DrawChart(Graphics g)
        {
            // スケール線
            Int32 splitCount;

            // The division count comes from CalcAutoSplit or from the fixed _splitCount. With one
            // division or fewer, no scale labels are drawn.
            if (AutoSplit == true)
            {
                splitCount = CalcAutoSplit(_chartPriceRange);
            }
            else
            {
                splitCount = _splitCount;
            }

            if (splitCount > 1)
            {
                // splitCount + 1 labels are drawn, from Low to Low + Range. Example: Low 100,
                // Range 50 and splitCount 5 give labels at 100, 110, 120, 130, 140 and 150.
                Double interval = _chartPriceRange.Range / splitCount;

                for (Int32 loop = 0; loop <= splitCount; loop++)
                {
                    Double currentPoint = _chartPriceRange.Low + (interval * loop);
                    DrawText(g, GetDisplayText(currentPoint), GetYPosition(currentPoint), _config.Font);
                }
            }

            // ユーザー設定
            if (_userValues != null)
            {
                (_brush as SolidBrush).Color = _userColor;
                // The brush was switched to the user color just above. The finally block restores
                // ForeColor, so later scale labels keep the normal color even if drawing throws.
                try
                {
                    // A bold copy of the scale font is created only when UserFont is unset, and it
                    // is kept for later draws.
                    if (_userFont == null)
                    {
                        _userFont = new Font(_config.Font, FontStyle.Bold);
                    }

                    // Background brush for the user labels only; it is disposed after the loop.
                    SolidBrush brush = new SolidBrush(BackFillColor);

                    foreach (double value in _userValues)
                    {
                        // 折り返し価格
                        DrawText(g, GetDisplayText(value), GetYPosition(value), _userFont, brush);
                    }

                    brush.Dispose();
                }
                finally
                {
                    // 元に戻しておく
                    (_brush as SolidBrush).Color = _config.ForeColor;
                }
            }
        }

        private String GetDisplayText(Double value)
        {
            // A null _textFormat gives the default numeric text, and a null _suffix adds nothing.
            return value.ToString(_textFormat) + _suffix;
        }

        private void DrawText(Graphics g, String s, float y, Font font)
        {
            DrawText(g, s, y, font, null);
        }

        private void DrawText(Graphics g, String s, float y, Font font, Brush backBrush)
        {
            // Moves up by half the text height so the label is centered on y. The rectangle is one
            // text line high and as wide as the client area.
            y = y - (g.MeasureString(s, font).Height / 2);
            RectangleF rect = new RectangleF(_clientRect.Left, y, _clientRect.Width, g.MeasureString(s, font).Height);

            // Only the user-value labels pass a background brush; scale labels are drawn without a
            // fill.
            if (backBrush != null)
            {
                g.FillRectangle(backBrush, rect);
            }

            g.DrawString(s, font, _brush, rect, _strFmt);
        }

        /// <summary>
        /// 目盛りの文字設定を行います。
        /// </summary>
        public String Suffix
        {
            get { return _suffix; }
            set { _suffix = value; }
        }


        /// <summary>
        /// 指定値部分の文字表示用フォントを設定します。
        /// </summary>
        public Font UserFont
        {
            get { return _userFont; }
            set { _userFont = value; }
        }

        /// <summary>
        /// 価格文字の水平位置を設定します。
        /// </summary>
        public StringAlignment TextAlignment
        {
            get { return _strFmt.Alignment; }
            set { _strFmt.Alignment = value; }
        }

        /// <summary>
        /// 価格文字の垂直位置を設定します。
        /// </summary>
        public StringAlignment TextLineAlignment
        {
            get { return _strFmt.LineAlignment; }
            set { _strFmt.LineAlignment = value; }
        }

        /// <summary>
        /// 価格文字の表示形式を設定します。
        /// </summary>
        public String TextFormat
        {
            get { return _textFormat; }
            set { _textFormat = value; }
        }

        public Color BackFillColor
        {
            get { return _backFillColor; }
            set { _backFillColor = value; }
        }
    }
}

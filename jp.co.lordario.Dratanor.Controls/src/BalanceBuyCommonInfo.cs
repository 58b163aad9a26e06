/*
 * Shows four computed values for one data index next to four fixed titles. The base
 * StockPriceInfoEx gets the titles from GetFixedTextList and the row count from GetItemCount. Draw
 * fills the rectangles in _varRectList with the values, one row for each title, each in its own
 * colour. The order of _titles and the order of the switch cases in Draw must stay the same,
 * because row i of the switch is drawn beside title i.
 */
using System;
using System.Drawing;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls
{
    public class BalanceBuyCommonInfo : StockPriceInfoEx
    {
        /// <summary>
        /// The titles are shared by every instance. Their order sets the row order, so case 0
        /// through case 3 in Draw must follow this array, and GetItemCount reports its length.
        /// </summary>
        private static readonly string[] _titles = new string[] { "株価対M高", "株価対移平", "Mライン日数", "Lライン日数" };

        public BalanceBuyCommonInfo()
        {
        }

        protected override string[] GetFixedTextList()
        {
            return _titles;
        }

        protected override int GetItemCount()
        {
            return _titles.Length;
        }

        #region Drawing Method

        public override void Draw(int dataIndex)
        {
            if (!IsReadyToDraw)
                return;

            Graphics g = Graphics.FromImage(this.Image);
            SolidBrush sb = new SolidBrush(DetailBackgroundColor);

            try
            {
                // Erases only the value column. The rectangle starts at the top-left of the first
                // value cell, is as wide as that cell and runs the full control height, so the
                // fixed titles outside it are left as they are.
                g.FillRectangle(sb, new Rectangle(this._varRectList[0].Location, new Size(this._varRectList[0].Width, this.Height)));

                sb.Color = this.DetailForeColor;
                string s = null;
                double d = 0;

                for (int i = 0; i < this._varRectList.Length; i++)
                {
                    switch (i)
                    {
                        case 0:  //株価対M高
                            // Close divided by the M high, minus one. For example, close 950 and
                            // high 1000 give -0.05, which prints "-5.00%". The three format
                            // sections give a sign for positive and negative values and plain
                            // "0.00%" for zero.
                            d = this.DratanorData.StockData[dataIndex].ClosePrice / this.DratanorData.MHighLow[dataIndex].High - 1;
                            s = d.ToString("+0.00%;-0.00%;0.00%");
                            sb.Color = GetColorByPlusMinus(d);
                            break;

                        case 1:  //株価対移平
                            // The larger of the two averages is the base. For example, Data1 at
                            // 500, Data2 at 480 and close at 510 give 510 / 500 - 1 = +2.00%.
                            if (this.DratanorData.LMData.Data1.Ave[dataIndex] > this.DratanorData.LMData.Data2.Ave[dataIndex])
                            {
                                // This uses base.StockData while case 0 uses DratanorData.StockData.
                                // Both are indexed by the same dataIndex.
                                d = base.StockData[dataIndex].ClosePrice / this.DratanorData.LMData.Data1.Ave[dataIndex] - 1;
                            }
                            else
                            {
                                d = base.StockData[dataIndex].ClosePrice / this.DratanorData.LMData.Data2.Ave[dataIndex] - 1;
                            }

                            s = d.ToString("+0.00%;-0.00%;0.00%");
                            sb.Color = GetColorByPlusMinus(d);
                            break;

                        case 2: //Mラインのスパン
                            MLinePoint point = this.DratanorData.MLine[dataIndex];
                            SessionDateSpan span = point.Span;

                            int spandays = span.Days;
                            // Shows the span as a whole number of days followed by 日. The colour
                            // comes from the line's configured up or down colour, depending on the
                            // trend at this index.
                            s = spandays.ToString() + "日";

                            sb.Color = this.DratanorData.MLine[dataIndex].Trend == EnumTrend.Up ?
                                this.DratanorData.MLine.Config.TrendUpColor : this.DratanorData.MLine.Config.TrendDownColor;
                            break;

                        case 3: //Lラインのスパン
                            MLinePoint lpoint = this.DratanorData.LLine[dataIndex];

                            s = lpoint.Span.Days.ToString() + "日";
                            
                            sb.Color = this.DratanorData.LLine[dataIndex].Trend == EnumTrend.Up ?
                                this.DratanorData.LLine.Config.TrendUpColor : this.DratanorData.LLine.Config.TrendDownColor;
                            break;

                        default:
                            break;
                    }

                    // The switch sets s and the brush colour for the row before it is drawn, so
                    // each value uses the colour its case chose.
                    g.DrawString(s, base.DetailFont, sb, this._varRectList[i], base.VarTextFormat);
                }
            }
            finally
            {
                // The finally block frees the brush and the Graphics even if indexing throws.
                // Refresh then shows whatever was drawn on the image.
                sb.Dispose();
                g.Dispose();
                this.Refresh();
            }
        }

        #endregion
    }

}

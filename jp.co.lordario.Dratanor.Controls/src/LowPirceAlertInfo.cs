/*
 * Shows three computed values for one data index next to three fixed titles, in the same layout as
 * the other StockPriceInfoEx panels. Draw clears the value column, then fills one row for each
 * rectangle in _varRectList, using case 0 to case 2 in title order.
 */
using System.Drawing;

using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Controls
{
    public class LowPirceAlertInfo : StockPriceInfoEx
    {
        public LowPirceAlertInfo()
        {
        }

        protected override string[] GetFixedTextList()
        {
            // A new array is built on each call. GetItemCount returns 3 to match its length and
            // the three switch cases.
            return new string[] { "売圧迫度", "S線下降率", "大陰線注意" };
        }

        protected override int GetItemCount()
        {
            return 3;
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
                g.FillRectangle(sb, new Rectangle(this._varRectList[0].Location, new Size(this._varRectList[0].Width, this.Height)));

                sb.Color = this.DetailForeColor;
                string s = null;
                double d = 0;

                for (int i = 0; i < this._varRectList.Length; i++)
                {
                    switch (i)
                    {
                        case 0:  //売圧迫度
                            // Close divided by the S high, minus one. For example, 900 / 1000 - 1
                            // = -0.1, which prints "-10.00%". It is always drawn in the plain
                            // detail colour.
                            d = this.StockData[dataIndex].ClosePrice / this.DratanorData.SHighLow[dataIndex].High - 1;
                            s = d.ToString("0.00%");

                            sb.Color = base.DetailForeColor;
                            break;

                        case 1:  //S線下降率
                            // Day-over-day change of the S low, with 0 at index 0. A rise or no
                            // change shows a hyphen. For example, 980 / 1000 - 1 = -0.02 is
                            // formatted with "P".
                            d = dataIndex > 0 ? this.DratanorData.SHighLow[dataIndex].Low / this.DratanorData.SHighLow[dataIndex - 1].Low - 1 : 0;
                            s = d >= 0 ? "-" : d.ToString("P");  //上昇の場合はハイフン

                            sb.Color = base.LowColor;
                            break;

                        case 2:  //大陰線
                            // The condition holds when the previous close is at least 1.06 times
                            // today's close. For example, a previous close of 1060 and a close of
                            // 1000 meet it exactly. Otherwise d stays 0 and the row shows "-".
                            if (dataIndex > 0 && this.StockData[dataIndex - 1].ClosePrice >= this.StockData[dataIndex].ClosePrice * 1.06)
                            {
                                d = base.StockData.GetClosePriceBeforeRate(dataIndex);
                            }
                            else
                            {
                                d = 0;
                            }

                            s = d != 0 ? d.ToString("+0.00;-0.00%;0.00%") : "-";
                            sb.Color = GetColorByPlusMinus(d);
                            break;

                        default:
                            break;
                    }

                    g.DrawString(s, base.DetailFont, sb, this._varRectList[i], base.VarTextFormat);
                }
            }
            finally
            {
                sb.Dispose();
                g.Dispose();
                base.Refresh();
            }
        }

        #endregion
    }
}

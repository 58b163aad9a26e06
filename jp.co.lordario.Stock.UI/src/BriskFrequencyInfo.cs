/*
 * Draws the value column of an eight-row panel for one data index of a BriskFrequencyData: the
 * activity value and its maximum, a reduction rate, the high and low lines from the source series,
 * and the close price's distance from each line. The base StockPriceInfo supplies the labels
 * through GetFixedTextList, plus the value cell rectangles, fonts, colors and the backing image.
 * This class writes the value strings in Draw. Setting Brisk also sets the base StockData, and
 * drawing waits until both the base is ready and Brisk is set.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.UI
{
    public class BriskFrequencyInfo : StockPriceInfo
    {
        private BriskFrequencyData _brisk;

        public BriskFrequencyInfo():base()
        {
        }

        protected override string[] GetFixedTextList()
        {
            // Label order must match the case numbers in Draw and GetFixedTextColor; index 5 has a
            // label but no value.
            return new string[] { "活性度数", "最大", "減少率", "高値ライン", "安値ライン", "現状株価", "対高値ライン", "対安値ライン" };
        }

        protected override int GetItemCount()
        {
            // Must equal the label count above, since Draw indexes _varRectList with every value
            // below this count.
            return 8;
        }
        #region オーバーライド

        protected override void InitDefaultFields()
        {
            base.InitDefaultFields();
            this.Title = "活性度数";
        }

        protected override bool IsReadyToDraw
        {
            get
            {
                // In the designer only the base check applies, so the control can render without
                // data.
                return this.DesignMode ? base.IsReadyToDraw : base.IsReadyToDraw && this._brisk != null;
            }
        }

        public override void Draw(int dataIndex)
        {
            if (!this.IsReadyToDraw)
            {
                return;
            }

            Graphics g = Graphics.FromImage(this.Image);
            SolidBrush brush = new SolidBrush(this.DetailBackgroundColor);

            try
            {
                // Blanks the whole value column, from the first value cell down to the control's
                // bottom, so old values vanish and row 5 stays empty.
                g.FillRectangle(brush, new Rectangle(this._varRectList[0].Location, new Size(this._varRectList[0].Width, this.Height)));

                brush.Color = this.DetailForeColor;
                string text = null;
                double value = 0;

                // The brush color carries over between rows: rows 0 and 1 draw in DetailForeColor
                // only because no earlier case has changed it.
                for (int i = 0; i < this.GetItemCount(); i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Scaled by 100 for display, e.g. 0.1234 becomes "12.34".
                            text = (this._brisk[dataIndex]*100).ToString("0.00");
                            break;
                        case 1:
                            value = this._brisk.GetMaxValue(dataIndex);
                            text = (value*100).ToString("0.00");
                            break;
                        case 2:
                            value = this._brisk.GetReduceValue(dataIndex);
                            // Three format sections for positive, negative and zero, e.g. -0.0512
                            // becomes "-5.12%".
                            text = value.ToString("+0.00%;-0.00%;0.00%");
                            brush.Color = this.GetColorByPlusMinus(value);
                            break;
                        case 3:
                            double high = this._brisk.Source[dataIndex].High;
                            text = high.ToString("N");
                            brush.Color = this.HighColor;
                            break;
                        case 4:
                            double low = this._brisk.Source[dataIndex].Low;
                            text = low.ToString("N");
                            brush.Color = this.LowColor;
                            break;
                        case 5:
                            // Skips DrawString, so the cleared background shows for this row.
                            continue;
                        case 6:
                            // Close relative to the high line, e.g. close 950 against high 1000
                            // gives -0.05, shown as "-5.00%".
                            value = (this._brisk.StockData[dataIndex].ClosePrice / this._brisk.Source[dataIndex].High) - 1;
                            text = value.ToString("+0.00%;-0.00%;0.00%");
                            brush.Color = this.GetColorByPlusMinus(value);
                            break;
                        case 7:
                            value = (this._brisk.StockData[dataIndex].ClosePrice / this._brisk.Source[dataIndex].Low) - 1;
                            text = value.ToString("+0.00%;-0.00%;0.00%");
                            brush.Color = this.GetColorByPlusMinus(value);
                            break;
                    }

                    g.DrawString(text, this.DetailFont, brush, this._varRectList[i], this.VarTextFormat);
                }
            }
            finally
            {
                g.Dispose();
                brush.Dispose();
                // Repaints the control so the updated image appears.
                this.Refresh();
            }
        }

        /// <summary>
        /// Colors the high and low rows and the rows measured against them in the same high or low
        /// color.
        /// </summary>
        protected override Color GetFixedTextColor(int itemIndex)
        {
            switch (itemIndex)
            {
                case 3:
                case 6:
                    return this.HighColor;
                case 4:
                case 7:
                    return this.LowColor;
                default:
                    return this.DetailForeColor;
            }
        }
        #endregion
        #region パブリックプロパティ

        public BriskFrequencyData Brisk
        {
            get { return this._brisk; }
            set
            {
                this._brisk = value;
                // Keeps the base StockData in step, so IsReadyToDraw and the base drawing see the
                // same series.
                this.StockData = this._brisk == null ? null : this._brisk.StockData;
            }
        }
        #endregion
    }
}

/*
 * A NumericUpDown that shows a percentage from 0.0 to 100.0 in steps of 0.1. Value exposes it as a
 * fraction from 0.0 to 1.0.
 */
using System.Windows.Forms;

namespace jp.co.lordario.UI
{
    public class PercentageUpDown : NumericUpDown
    {           
        public PercentageUpDown()
        {
            this.Minimum = new decimal(0);
            this.Maximum = new decimal(100);
            this.TextAlign = HorizontalAlignment.Right;
            // Builds the decimal 0.1, which is 1 scaled by one decimal place.
            this.Increment = new decimal(1, 0, 0, false, 1);
            this.DecimalPlaces = 1;
            this.Width = 50;
        }

        public double Value
        {
            get
            {
                // The displayed value is divided by 100. For example, 12.5 becomes 0.125, and the
                // setter turns 0.125 back into 12.5. A fraction above 1 or below 0 falls outside
                // the range, and the base control throws.
                return (double)(base.Value / new decimal(100));
            }
            set
            {
                base.Value = (decimal)((double)value * (double)100);
            }
        }
    }
}

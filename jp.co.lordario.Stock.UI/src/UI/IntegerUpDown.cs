/*
 * A NumericUpDown limited to whole numbers from 1 to 1000. Value is an int that converts to and
 * from the base decimal value, and values outside the range make the base control throw.
 */
using System.Windows.Forms;

namespace jp.co.lordario.UI
{
    public class IntegerUpDown : NumericUpDown
    {
        public IntegerUpDown()
        {
            this.Width = 50;
            this.Minimum = new decimal(1);
            this.Maximum = new decimal(1000);
            this.TextAlign = HorizontalAlignment.Right;
        }

        public int Value
        {
            get
            {
                // The default of zero decimal places keeps the base value whole, so the cast loses
                // nothing.
                return (int)base.Value;
            }
            set
            {
                base.Value = (decimal)value;
            }
        }
    }
}

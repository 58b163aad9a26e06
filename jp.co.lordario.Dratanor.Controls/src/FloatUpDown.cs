/*
 * A right-aligned numeric box with one decimal place and a range of 0 to 1,000,000 that exposes
 * Value as double.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.Controls {
	public class FloatUpDown : NumericUpDown {
		public FloatUpDown() {
			Width = 50;
			DecimalPlaces = 1;
			Minimum = 0;
			Maximum = 1000000;
			TextAlign = HorizontalAlignment.Right;
		}
		// Valueプロパティは、decimalの代わりにdouble
		new public double Value {
			get { return (double)base.Value; }
			// Out-of-range values still throw ArgumentOutOfRangeException from the base setter.
			set { base.Value = (decimal)value; }
		}
	}
}

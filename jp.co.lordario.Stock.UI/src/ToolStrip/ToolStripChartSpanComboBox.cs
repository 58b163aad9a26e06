/*
 * Hosts a ChartSpanComboBox_v2 in a tool strip. ComboBox returns that hosted control cast back to
 * its type.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.ToolStrip
{
	public class ToolStripChartSpanComboBox : ToolStripControlHost
	{
		public ToolStripChartSpanComboBox() : base(new ChartSpanComboBox_v2())
		{
		}

		public ChartSpanComboBox_v2 ComboBox
		{
			get
			{
				return this.Control as ChartSpanComboBox_v2;
			}
		}
	}
}

/*
 * A tool strip text box whose text starts as a fixed greeting string.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.ToolStrip
{
	public class dummy : ToolStripTextBox
	{
		public dummy()
		{
			this.Text = "hello";
		}
	}
}

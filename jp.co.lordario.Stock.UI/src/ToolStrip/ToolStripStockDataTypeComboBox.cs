/*
 * Hosts a StockDataTypeComboBox in a tool strip; ComboBox returns the hosted control typed as that
 * class.
 */
namespace jp.co.lordario.Stock.UI.ToolStrip
{
	public class ToolStripStockDataTypeComboBox : System.Windows.Forms.ToolStripControlHost
	{
		public ToolStripStockDataTypeComboBox()
			: base(new StockDataTypeComboBox())
		{
		}

		public StockDataTypeComboBox ComboBox
		{
			get { return this.Control as StockDataTypeComboBox; }
		}
	}
}

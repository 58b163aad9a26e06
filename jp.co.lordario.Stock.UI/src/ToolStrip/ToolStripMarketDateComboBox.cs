/*
 * Hosts a MarketDateComboBox in a ToolStrip and exposes it typed through the ComboBox property.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.ToolStrip
{
    public class ToolStripMarketDateComboBox : ToolStripControlHost
    {
        public ToolStripMarketDateComboBox()
            : base(new MarketDateComboBox())
        {
        }

        public MarketDateComboBox ComboBox
        {
            get { return this.Control as MarketDateComboBox; }
        }
    }
}

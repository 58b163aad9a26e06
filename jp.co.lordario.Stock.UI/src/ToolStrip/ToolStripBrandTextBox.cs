/*
 * Hosts a BrandTextBox in a ToolStrip and exposes it typed through the BrandTextBox property.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.ToolStrip
{
    public class ToolStripBrandTextBox : ToolStripControlHost
    {
        public ToolStripBrandTextBox()
            : base(new BrandTextBox())
        {
        }

        public BrandTextBox BrandTextBox
        {
            get { return this.Control as BrandTextBox; }
        }
    }
}

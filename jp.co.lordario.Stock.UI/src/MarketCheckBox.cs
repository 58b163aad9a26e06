/*
 * A check box tied to one Market that shows the market's name as its caption.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class MarketCheckBox : CheckBox
	{
		private Market _mk;

		public MarketCheckBox(Market mk)
		{
			if (mk == null)
			{
				throw new System.ArgumentNullException("mk");
			}
			this.Market = mk;
		}

		public Market Market
		{
			get { return this._mk; }
			set
			{
				// Null is ignored, so the box keeps its constructor market or a later non-null
				// one.
				if (value != null)
				{
					this._mk = value;
					this.Text = this._mk.MarketName;
				}
			}
		}
	}
}

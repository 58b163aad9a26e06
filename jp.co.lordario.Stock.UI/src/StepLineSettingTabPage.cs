/*
 * Tab page that docks a single StepLineConfigControl to fill itself and passes every property and
 * method straight through to it, keeping no state beyond that control; the stock data can only be
 * set here, not read back.
 */
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// StepLineConfigControl を載せたタブページです。タブの見出しはコントロールが「買い出動」「売り出動」に設定します。
	/// </summary>
	public class StepLineSettingTabPage : TabPage
	{
		private StepLineConfigControl _control;

		public StepLineSettingTabPage()
		{
			_control = new StepLineConfigControl();
			_control.Dock = DockStyle.Fill;
			this.Controls.Add(_control);
		}

		public StepLineConfig Config
		{
			get { return _control.Config; }
			set { _control.Config = value; }
		}

		public StockData StockData
		{
			set { _control.StockData = value; }
		}

		public void VerifyControlValues()
		{
			_control.VerifyControlValues();
		}

		public void UpdateConfig()
		{
			_control.UpdateConfig();
		}
	}
}

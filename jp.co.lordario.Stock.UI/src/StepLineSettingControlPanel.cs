/*
 * Wraps a single StepLineSettingControl that fills the panel, and passes buy and sell configs
 * straight through to it.
 */
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class StepLineSettingControlPanel : ChartLineSettingControlPanelBase
	{
		#region Control Members
		private StepLineSettingControl _control;
		#endregion
		public StepLineSettingControlPanel()
			: base()
		{
			this._control = new StepLineSettingControl();

			// The panel has no dialog yet at construction, so this assigns null.
			this._control.ColorDialog = this.ColorDialog;
			this._control.Dock = DockStyle.Fill;
			this.Controls.Add(this._control);
		}

		public void SetConfig(StepLineChartConfig buyConfig, StepLineChartConfig selConfig)
		{
			this._control.SetConfig(buyConfig, selConfig);
		}
	}
}

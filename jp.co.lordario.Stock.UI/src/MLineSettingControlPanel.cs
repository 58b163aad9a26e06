/*
 * Rebuilds the panel with one MLineSettingControl per MLineChartConfig, handing each the panel's
 * current ColorDialog and stacking them top to bottom at ControlMargin spacing.
 */
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class MLineSettingControlPanel : ChartLineSettingControlPanelBase
	{
		public MLineSettingControlPanel()
			: base()
		{

		}

		public void SetConfigList(MLineChartConfig[] configList)
		{
			if (configList == null)
			{
				throw new System.ArgumentNullException("configList");
			}
			// An empty list returns before the clear, so the old rows stay; null throws.
			if (configList.Length == 0)
			{
				return;
			}

			this.Controls.Clear();
			this.SuspendLayout();

			for (int i = 0; i < configList.Length; i++)
			{
				MLineSettingControl mct = new MLineSettingControl(configList[i]);
				mct.ColorDialog = this.ColorDialog;
				{
					this.Controls.Add(mct);

					mct.Location = new Point(this.ControlMargin, this.ControlMargin + mct.Height * i);
				}
			}

			this.ResumeLayout();
		}
	}
}

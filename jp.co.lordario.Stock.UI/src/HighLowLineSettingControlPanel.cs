/*
 * Builds one HighLowLineSettingControl per config and stacks them down the panel, each handed the
 * panel's current ColorDialog.
 */
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class HighLowLineSettingControlPanel : ChartLineSettingControlPanelBase
	{
		public HighLowLineSettingControlPanel()
			: base()
		{
		}

		public void AddConfigs(HighLowLineChartConfig[] configList)
		{
			if (configList == null)
			{
				throw new System.ArgumentNullException("configList");
			}
			if (configList.Length == 0)
			{
				return;
			}

			// An empty list returns before this point, so existing rows stay. Example: with margin
			// 5 and 32-pixel rows, row 2 sits at y = 5 + 64 = 69.
			this.Controls.Clear();
			this.SuspendLayout();
			for (int i = 0; i < configList.Length; i++)
			{
				HighLowLineSettingControl mct = new HighLowLineSettingControl(configList[i]);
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

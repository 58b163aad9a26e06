/*
 * Hosts line-setting child controls and passes two operations on to them: handing over the shared
 * ColorDialog and writing edited values back to their configs. Only children of type
 * ChartLineSettingControlBase are touched; any other control in the panel is skipped.
 */
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class ChartLineSettingControlPanelBase : Panel
	{
		private ColorDialog _colorDlg;
		public ChartLineSettingControlPanelBase()
		{
		}

		#region 虚定義
		/// <summary>
		/// Pixel spacing that derived panels use for the left edge and top offset of each stacked
		/// row.
		/// </summary>
		protected virtual int ControlMargin
		{
			get { return 5; }
		}
		#endregion
		#region 虚関数
		protected virtual void OnColorDialogChanged()
		{
			foreach (Control ctl in this.Controls)
			{
				ChartLineSettingControlBase set = ctl as ChartLineSettingControlBase;
				if (set != null)
				{
					set.ColorDialog = this.ColorDialog;
				}
			}
		}
		public virtual void UpdateConfigValues()
		{
			foreach (Control ctl in this.Controls)
			{
				ChartLineSettingControlBase set = ctl as ChartLineSettingControlBase;
				if (set != null)
				{
					set.UpdateConfigValue();
				}
			}
		}
		#endregion

		public ColorDialog ColorDialog
		{
			get { return this._colorDlg; }
			set
			{
				this._colorDlg = value;

				// Any assignment, null included, is pushed at once to the current children; rows
				// added later must be given the dialog separately.
				this.OnColorDialogChanged();
			}
		}
	}
}

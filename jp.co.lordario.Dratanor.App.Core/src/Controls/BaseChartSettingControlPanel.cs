/*
 * Hosts a BaseChartSettingControl as a settings page offset by ControlMargin, and exposes the
 * inner control's AppConfigManager so the page and the control share the same manager.
 */
using System;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor.App.Core.Config;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>基本設定(BaseChartSettingControl)を載せる設定ページ</summary>
	public class BaseChartSettingControlPanel : ChartLineSettingControlPanelBase
	{
		private BaseChartSettingControl _control;

		public BaseChartSettingControlPanel()
		{
			_control = new BaseChartSettingControl();
			_control.Location = new System.Drawing.Point(ControlMargin, ControlMargin);
			Controls.Add(_control);
		}

		/// <summary>編集する設定のマネージャ</summary>
		public DratanorAppConfigManagerBase AppConfigManager
		{
			// The page stores nothing itself; both accessors go straight to the inner control.
			get { return _control.AppConfigManager; }
			set { _control.AppConfigManager = value; }
		}
	}
}

/*
 * Hosts an ActiveBuyAndBalanceBuySettingControl as a settings page, offset by ControlMargin, and
 * passes DataConfig straight through to it.
 */
using System;
using jp.co.lordario.Stock.UI;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>買いシグナル設定(ActiveBuyAndBalanceBuySettingControl)を載せる設定ページ</summary>
	public class ActiveBuyAndBalanceBuySettingControlPanel : ChartLineSettingControlPanelBase
	{
		private ActiveBuyAndBalanceBuySettingControl _control;

		public ActiveBuyAndBalanceBuySettingControlPanel()
		{
			_control = new ActiveBuyAndBalanceBuySettingControl();
			// Using the base page's ControlMargin makes this page line its control up the same way
			// as the other setting pages here.
			_control.Location = new System.Drawing.Point(ControlMargin, ControlMargin);
			Controls.Add(_control);
		}

		/// <summary>編集するデータ設定</summary>
		public jp.co.lordario.Dratanor.Config.DratanorDataConfigBase DataConfig
		{
			// No copy is kept in the page, so the getter always returns what the inner control
			// holds.
			get { return _control.DataConfig; }
			set { _control.DataConfig = value; }
		}
	}
}

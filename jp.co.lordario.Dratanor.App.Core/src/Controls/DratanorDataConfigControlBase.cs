/*
 * Base for controls that edit a DratanorDataConfigBase. Assigning DataConfig stores it and at once
 * calls the overridable InitControlValues, so subclasses fill their controls. ColorLabel_Click
 * lets any label act as a color picker through the inherited ColorDialog.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor.App.Core
{
	/// <summary>
	/// データ設定(DratanorDataConfigBase)の値を編集する設定コントロールの基底クラス。
	/// </summary>
	public class DratanorDataConfigControlBase : jp.co.lordario.Stock.UI.ChartLineSettingControlBase
	{
		private DratanorDataConfigBase _dataConfig;

		/// <summary>編集するデータ設定。設定するとコントロールに値を表示する。</summary>
		public DratanorDataConfigBase DataConfig
		{
			get { return _dataConfig; }
			set
			{
				_dataConfig = value;
				// Runs on every assignment, null included, so overrides must cope with a null
				// DataConfig.
				InitControlValues();
			}
		}

		/// <summary>DataConfig の値をコントロールに表示する。</summary>
		protected virtual void InitControlValues()
		{
		}

		/// <summary>色のラベルをクリックしたとき、ダイアログで色を選択する。</summary>
		protected void ColorLabel_Click(object sender, System.EventArgs e)
		{
			Label lbl = sender as Label;
			// A sender that is not a Label, or a missing dialog, makes the click do nothing.
			if (lbl == null || this.ColorDialog == null)
			{
				return;
			}
			// The dialog opens on the label's current color, and only OK writes the new color
			// back, so Cancel leaves the label unchanged.
			this.ColorDialog.Color = lbl.BackColor;
			if (this.ColorDialog.ShowDialog(this) == DialogResult.OK)
				lbl.BackColor = this.ColorDialog.Color;
		}
	}
}

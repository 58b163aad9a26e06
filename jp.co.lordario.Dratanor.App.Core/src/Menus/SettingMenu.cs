/*
 * Builds the Settings drop-down menu with entries for the system settings and analysis condition
 * dialogs, a separator, and a cache-delete command, each delegating to the main chart controller's
 * model.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// „ÄåË®≠ÂÆöÔºàSÔºâ„Äç„É°„Éã„É•„ÉºÈ†ÖÁõÆ ToolStripMenuItem „ÅÆ‰∏≠Ë∫´„ÇíÊèê‰æõ„Åó„Åæ„Åô„ÄÇ
	/// </summary>
	public class SettingMenu : ToolStripMenuItem
	{
		private App.Core.Forms.MainChartDialogControler _mainControler;

		/// <summary>
		/// SettingMenu „ÅÆÊñ∞„Åó„ÅÑ instance „ÇíÂàùÊúüÂåñ„Åó„Åæ„Åô„ÄÇ
		/// </summary>
		/// <param name="controler">Ë®≠ÂÆö„Åô„Çã [ MainChartDialogControler ]</param>
		public SettingMenu(App.Core.Forms.MainChartDialogControler controler)
		{
			// The controller is required because every click handler goes through its Model.
			if (controler == null) { throw new ArgumentNullException("controler"); }

			this._mainControler = controler;
			Init();
		}

		#region Properties

		private App.Core.Forms.MainChartDialogControler Controler
		{
			get { return this._mainControler; }
		}
		#endregion Properties

		#region Helper
		private void Init()
		{
			// The & before S sets the Alt-key mnemonic for the menu.
			this.Text = "設定(&S)";

			// system setting
			this.DropDownItems.Add("システム設定(&S)", null, new EventHandler(SystemSetting_Click));

			// analysis condition setting
			this.DropDownItems.Add("分析条件設定(&A)", null, new EventHandler(AnalysisConditionSetting_Click));
			
			// A "-" text adds a separator item between the dialog entries and the cache command.
			this.DropDownItems.Add("-");
			#region ***** Êã°ÂºµÊ©üËÉΩ
			#region ***** „Ç≠„É£„ÉÉ„Ç∑„É•„Éï„Ç°„Ç§„É´ÂâäÈô§
			// delete cache file
			this.DropDownItems.Add("キャッシュファイルを削除(&D)", null, new EventHandler(DeleteCache_Click));
			#endregion
			#endregion
		}

		private void DeleteCache_Click(object sender, EventArgs e)
		{
			// The work is done in the model; this handler only forwards the click.
			Controler.Model.DeleteLocalCacheFiles();
		}

		private void SystemSetting_Click(object sender, EventArgs e)
		{
			Controler.Model.ShowSystemSettingDialog();
		}

		private void AnalysisConditionSetting_Click(object sender, EventArgs e)
		{
			Controler.Model.ShowAnalysisConditionDialog();
		}
		#endregion Helper
	}
}

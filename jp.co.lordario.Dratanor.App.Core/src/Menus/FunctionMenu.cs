/*
 * Builds the "機能" menu with a print entry, a separator, and restart and exit entries. Each entry
 * is wired to a handler that forwards to the main window controller passed to the constructor.
 * Printing goes through the controller's model, while restart and exit are called on the
 * controller itself.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// FunctionMenu の概要の説明です。
	/// </summary>
	public class FunctionMenu : System.Windows.Forms.ToolStripMenuItem
	{

		private Forms.MainChartDialogControler _mainControler;

		public FunctionMenu(Forms.MainChartDialogControler c)
		{
			_mainControler = c;
			this.Text = "機能(&F)";
			// The image argument is null, so the entries show text only; a "-" entry adds a
			// separator.
			this.DropDownItems.Add("印刷(&P)",null,new EventHandler(PrintMenu_Click));

			this.DropDownItems.Add("-");
			this.DropDownItems.Add("再起動(&R)",null, new EventHandler(RestartMenu_Click));
			this.DropDownItems.Add("終了(&X)",null,new EventHandler(CloseMenu_Click));


		}



		private MainChartDialogControler Controler{
			get{
				return _mainControler;
			}
		}
		private void PrintMenu_Click(object sender, EventArgs e){
			Controler.Model.PrintChart();
		}
		private void RestartMenu_Click(object sender, EventArgs e){
			Controler.Restart();
		}
		private void CloseMenu_Click(object sender, EventArgs e){
			Controler.Exit();
		}
		private void ValidateMenu_Click(object sender, EventArgs e){
			Controler.Model.ShowDratanorValidatorDialog();
		}


	}
}

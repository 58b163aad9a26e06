/*
 * Opens the modal analysis-condition dialog, sized to the primary screen. Its condition text comes
 * from TextResourceLoader and its analyzers from the app config manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.ConditionViews;
using jp.co.lordario.Dratanor.Controls.Dialogs;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	public class ConditionDialogHelper
	{
		/// <summary>
		/// A working area 800 pixels wide or less gets 800×500; a 1024-wide area gets 960×680.
		/// </summary>
		Size GetWindowSize()
		{
			if (Screen.PrimaryScreen.WorkingArea.Width <= 800)
			{
				return new Size(800, 500);
			}
			return new Size(960, 680);
		}

		public DialogResult ShowDialog(IWin32Window owner, DratanorAnalyzerItem defaultAnalyzer, EnumAnalysisType type, System.EventHandler conditionApplied)
		{
			using (AnalysisConditionDialog ad = new AnalysisConditionDialog())
			{
				ad.TextReader = new ConditionTextXmlReader(new TextResourceLoader().GetConditionViewText());
				ad.Analyzers = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
				ad.Size = GetWindowSize();
				ad.StartPosition = FormStartPosition.CenterParent;
				ad.ConditionApplied += conditionApplied;
				ad.ConditionApplied += new EventHandler(ad_ConditionApplied);
				ad.SetDefaultAnalyzer(defaultAnalyzer, type);
				// The using block disposes the dialog once ShowDialog returns its result.
				return ad.ShowDialog(owner);
			}
		}

		void ad_ConditionApplied(object sender, System.EventArgs e)
		{}
	}
}

/*
 * Shows the DefectBuyUnqualifiedView controls for a DefectSelCondition but greys out the inputs
 * numbered 9 to 13, 15 and 16.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// DefectSelUnqualifiedView の概要の説明です。
	/// </summary>
	public class DefectSelUnqualifiedView : DefectBuyUnqualifiedView
	{
		public DefectSelUnqualifiedView( Control container, ConditionText txt, DefectSelCondition condition ) : base(container, txt, condition)
		{
		}

		protected override void CreateControls()
		{
			// Runs first so that the inherited controls exist before they are disabled here.
			base.CreateControls ();
			// Disabled controls stay visible but cannot be changed by the user, and the same
			// numbered groups are disabled in the checkboxes, labels and up-down inputs below.
			chk9.Enabled = chk10.Enabled = chk11.Enabled = chk12.Enabled = chk13.Enabled = chk15.Enabled = chk16.Enabled = false;
			lbl9_1.Enabled = lbl9_2.Enabled = lbl9_3.Enabled = false;
			lbl10_1.Enabled = lbl10_2.Enabled = false;
			lbl11_1.Enabled = lbl11_2.Enabled = false;
			lbl12_1.Enabled = lbl12_2.Enabled = false;
			lbl13_1.Enabled = lbl13_2.Enabled = false;
			lbl15_1.Enabled = lbl15_2.Enabled = false;
			lbl16_1.Enabled = lbl16_2.Enabled = false;
			fud9.Enabled = iud9.Enabled = fud10.Enabled = pud11.Enabled = pud12.Enabled = pud13.Enabled = pud15.Enabled = pud16.Enabled = false;
		}
	}
}

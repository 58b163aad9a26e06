/*
 * Reuses the DefectBuyView layout and behaviour for a DefectSelCondition; the constructor only
 * passes its arguments to the base.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// DefectSelPreMainView の概要の説明です。
	/// </summary>
	public class DefectSelPreMainView : DefectBuyView
	{
		public DefectSelPreMainView( Control container, ConditionText txt, DefectSelCondition condition ) : base(container, txt, condition)
		{
		}
	}
}

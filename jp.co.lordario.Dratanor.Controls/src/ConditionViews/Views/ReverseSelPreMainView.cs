/*
 * Reuses the ReverseBuyPreMainView layout and behaviour for a ReverseSelCondition without adding
 * anything.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// ReverseSelPreMainView の概要の説明です。
	/// </summary>
	public class ReverseSelPreMainView : ReverseBuyPreMainView
	{
		public ReverseSelPreMainView( Control container, ConditionText txt, ReverseSelCondition condition ) : base(container, txt, condition)
		{
		}
	}
}

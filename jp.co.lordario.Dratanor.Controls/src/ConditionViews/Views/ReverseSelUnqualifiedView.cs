/*
 * Reuses the ReverseBuyUnqualifiedView layout and behaviour for a ReverseSelCondition without
 * adding anything.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// ReverseSelUnqualifiedView の概要の説明です。
	/// </summary>
	public class ReverseSelUnqualifiedView : ReverseBuyUnqualifiedView
	{
		public ReverseSelUnqualifiedView( Control container, ConditionText txt, ReverseSelCondition condition ) : base(container, txt, condition)
		{
		}
	}
}

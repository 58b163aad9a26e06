/*
 * Static helpers show error, information and yes/no messages with fixed Japanese captions and
 * icons. The private constructor keeps the class from being instantiated. The file also declares
 * two delegates: one for progress messages and one for the brand and analyzer selected in a list.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core
{
	/// <summary>
	/// アプリケーション共通のメッセージボックス表示
	/// </summary>
	public class MessageBoxService
	{
		private MessageBoxService()
		{
		}

		/// <summary>例外のメッセージをエラーとして表示する。ownerはnullでもよい。</summary>
		public static void ShowErrorMessage(IWin32Window owner, Exception ex)
		{
			// Only the exception's Message is shown, not its type or stack trace.
			MessageBox.Show(owner, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>情報メッセージを表示する。</summary>
		public static void ShowInfomationMessage(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>はい/いいえの確認メッセージを表示する。</summary>
		public static DialogResult ShowYesNoMessage(IWin32Window owner, string message)
		{
			// Returns DialogResult.Yes or DialogResult.No, since the box offers only those two
			// buttons.
			return MessageBox.Show(owner, message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}

	/// <summary>処理状況などのメッセージを通知する</summary>
	public delegate void NotifyMessageEventHandler(object sender, string msg);

	/// <summary>一覧で選択された銘柄と分析条件を通知する</summary>
	public delegate void SelectedBrandRowChangeEventHandler(object sender, string brandID, jp.co.lordario.Dratanor.Analysis.DratanorAnalyzerItem analyzer);
}

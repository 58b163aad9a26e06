/*
 * A condition view with no inputs that fills its container with one centered, bold red message.
 * The message says the condition has no premise/main section or no failing section, depending on
 * the mode. It never reports edits, and writing back to the condition does nothing.
 */
using System.Windows.Forms;
using System.Drawing;
using jp.co.lordario.Dratanor.Analysis;


namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views {
	public class NotExitView : ConditionViewBase {
		private IAnalysisCondition _con;

		public NotExitView(Control container, ConditionText txt, IAnalysisCondition condition,
						ConditionViewMode mode)
			: base(container, txt, condition) {
			_con = condition;
			// Set before Init, since CreateControls reads ViewMode to choose the message.
			ViewMode = mode;
			Init();
		}

		// 主要コントロールの作成
		protected override void CreateControls() {
			Label lbl = new Label();
			lbl.Dock = DockStyle.Fill;
			lbl.TextAlign = ContentAlignment.MiddleCenter;
			lbl.Font = new Font(lbl.Font.FontFamily.Name, 16, FontStyle.Bold);
			lbl.ForeColor = Color.Red;
			// Any mode other than PreMain gets the failing-condition wording.
			string mode = (ViewMode == ConditionViewMode.PreMain) ? "前提・主要条件" : "不合格条件";
			lbl.Text = string.Format("{0} には {1} はありません。", _con.Name, mode);
			ViewContainer.Controls.Add(lbl);
		}
		// IsEditedを指定のビュー使って求める
		protected override bool GetIsEdited() {
			return false;
		}
		// コントロールのロケーションを設定する処理
		protected override void SetControlLocation() {
		}
		// コントロールの状態を設定する処理
		protected override void SetControlValue() {
		}
		// コントロールのEnabled状態を設定する処理
		protected override void SetViewMode() {
		}
		// ビューから値を反映させる処理
		public override void UpdateCondition() {
			//Nothing to do.
		}
	}
}

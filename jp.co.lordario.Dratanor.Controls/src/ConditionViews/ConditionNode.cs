/*
 * A tree node that holds one analysis condition, its root condition and a text reader. It builds
 * two views of that condition, one in PreMain mode and one in Unqualified mode. Until CreateView
 * has run, both views are null, UpdateCondition does nothing and IsConditionEdited is false. When
 * the root condition is read-only, the controls placed in both containers are disabled after the
 * views are built.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews {
	public class ConditionNode : TreeNode, IConditionNode {
		private ConditionViewBase _viewPreMain = null;
		private ConditionViewBase _viewUnqualified = null;
		private IAnalysisCondition _condition;
		private DratanorAnalysisCondition _rootCondition;
		private ConditionTextXmlReader _textReader;

		public ConditionNode(IAnalysisCondition condition, DratanorAnalysisCondition rootCondition,
						ConditionTextXmlReader textReader) {
			if(condition == null) {
				throw new ArgumentNullException("condition");
			}
			if(rootCondition == null) {
				throw new ArgumentNullException("rootCondition");
			}
			if(textReader == null) {
				throw new ArgumentNullException("textReader");
			}
			_condition = condition;
			_rootCondition = rootCondition;
			_textReader = textReader;
			_viewPreMain = null;
			_viewUnqualified = null;
			//条件名の設定
			this.Text = condition.Name;
		}

		/// <summary>
		/// Only direct children are disabled; nested controls are disabled in effect through their
		/// disabled parent.
		/// </summary>
		private void SetReadOnly(Control container) {
			foreach(Control c in container.Controls) {
				c.Enabled = false;
			}
		}

		/// <summary>
		/// 新たにPanelコントロールを作成して、それをビュー要素とする
		/// </summary>
		public void CreateView() {
			// Both default panels scroll, so views taller than the panel stay reachable.
			Panel viewMain = new Panel();
			viewMain.AutoScroll = true;
			Panel viewUnqualified = new Panel();
			viewUnqualified.AutoScroll = true;
			CreateView(viewMain, viewUnqualified);
		}

		/// <summary>
		/// 指定のコントロールをビュー要素とする
		/// </summary>
		public void CreateView(Control preMainContainer, Control unqualifiedContainer) {
			if(preMainContainer == null) {
				throw new ArgumentNullException("preMainContainer");
			}
			if(unqualifiedContainer == null) {
				throw new ArgumentNullException("unqualifiedContainer");
			}
			ConditionViewFactory factory = new ConditionViewFactory(_textReader);
			// One factory builds both views from the same condition; only the mode differs.
			_viewPreMain = factory.Create(preMainContainer, _condition, ConditionViewMode.PreMain);
			_viewUnqualified = factory.Create(unqualifiedContainer, _condition, ConditionViewMode.Unqualified);

			//条件が読み取り専用ならば、コントロールをすべて読み取り専用コントロールにする。
			if(_rootCondition.ReadOnly) {
				SetReadOnly(preMainContainer);
				SetReadOnly(unqualifiedContainer);
			}
		}

		/// <summary>
		/// ビューで編集された条件を条件クラスに設定する処理。
		/// </summary>
		public void UpdateCondition() {
			if(_viewPreMain != null) {
				_viewPreMain.UpdateCondition();
			}
			if(_viewUnqualified != null) {
				_viewUnqualified.UpdateCondition();
			}
		}
		public ConditionViewBase PreMainView {
			get { return _viewPreMain; }
		}
		public ConditionViewBase UnqualifiedView {
			get { return _viewUnqualified; }
		}
		public bool IsConditionEdited {
			get {
				return (PreMainView != null && PreMainView.IsEdited) ||
						(UnqualifiedView != null && UnqualifiedView.IsEdited);
			}
		}
		public IAnalysisCondition Condition {
			get { return _condition; }
		}
		/// <summary>
		/// The name comes from the root condition, while the node's Text shows the node condition's
		/// own Name.
		/// </summary>
		public string ConditionName {
			get { return _rootCondition.ConditionName; }
		}
	}
}

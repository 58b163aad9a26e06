using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using System.Drawing;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
	/// <summary>
	/// 条件画面の基底クラス。
	/// </summary>
	public abstract class ConditionViewBase
	{
		/// <summary>
		/// コントロールの左右のマージン。
		/// </summary>
		private const int SIDE_MARGIN = 5;
		/// <summary>
		/// コントロールの上下のマージン。
		/// </summary>
		private const int VERTICAL_MARGIN = 5;
		/// <summary>
		/// テキストボックスの上のマージン。
		/// </summary>
		private const int TEXT_BOX_TOP_MARGIN = -5;
		/// <summary>
		/// テキストボックスの幅。
		/// </summary>
		private const int TEXT_BOX_WIDTH = 50;

		/// <summary>
		/// 条件が編集されているか取得する。
		/// </summary>
		public bool IsEdited
		{
			get { return GetIsEdited(); }
		}

		/// <summary>
		/// ビューの親コントロールを取得する。
		/// </summary>
		public Control ViewContainer
		{
			get { return _container; }
		}

		/// <summary>
		/// 左右のコントロール配置マージンを取得する。
		/// </summary>
		protected int SideMargin
		{
			get { return ConditionViewBase.SIDE_MARGIN; }
		}
		/// <summary>
		/// 上下のコントロール配置マージンを取得する。
		/// </summary>
		protected int VerticalMargin
		{
			get { return ConditionViewBase.VERTICAL_MARGIN; }
		}
		/// <summary>
		/// テキストボックスの上部マージンを取得する。
		/// </summary>
		protected int TextBoxTopMargin
		{
			get { return ConditionViewBase.TEXT_BOX_TOP_MARGIN; }
		}
		/// <summary>
		/// テキストボックスの幅を取得する。
		/// </summary>
		protected int TextBoxWidth
		{
			get { return ConditionViewBase.TEXT_BOX_WIDTH; }
		}

		/// <summary>
		/// 表示文言オブジェクトを取得する。
		/// </summary>
		protected ConditionText Texts
		{
			get { return _texts; }
		}

		/// <summary>
		/// ビューの表示区分を取得または設定する。
		/// </summary>
		public ConditionViewMode ViewMode
		{
			get { return _viewMode; }
			set { _viewMode = value; }
		}

		/// <summary>
		/// ViewMode を設定する。
		/// </summary>
		protected abstract void SetViewMode();

		/// <summary>
		/// 表示するコントロールを作成する。
		/// </summary>
		protected abstract void CreateControls();

		/// <summary>
		/// コントロールに設定値を入力する。
		/// </summary>
		protected abstract void SetControlValue();

		/// <summary>
		/// コントロールの配置を行う。
		/// </summary>
		protected abstract void SetControlLocation();

		/// <summary>
		/// 条件が編集されているか取得する。
		/// </summary>
		/// <returns>
		/// <c>true</c> 編集されている。<br/>
		/// <c>false</c> 編集されていない。
		/// </returns>
		protected abstract bool GetIsEdited();

		/// <summary>
		/// 編集した条件を内部オブジェクトに設定する。
		/// </summary>
		/// <remarks>
		/// WinForm 上で値が編集された時点で内部オブジェクトに設定した方が、管理しやすいが、
		/// バリデートエラーの内容を表示する方法が今の実装では難しい。
		/// そのため、最後にまとめて設定する方式をとっている。
		/// </remarks>
		public abstract void UpdateCondition();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="container">当画面の格納先となるコンテナ。</param>
		/// <param name="texts">表示文言オブジェクト。</param>
		/// <param name="condition">
		/// 売買条件。
		/// </param>
		protected ConditionViewBase(Control container, ConditionText texts, IAnalysisCondition condition) {
			// All three arguments are required. condition is only null-checked here; derived
			// classes keep their own typed reference to it.
			if (container == null) {
				throw new ArgumentNullException("container");
			}
			if (texts == null) {
				throw new ArgumentNullException("texts");
			}
			if (condition == null) {
				throw new ArgumentNullException("condition");
			}

			_container = container;
			_texts = texts;
			// This is a bold copy of the container's font and is shared by every title control. It
			// is created once per view.
			_titleFont = new Font(container.Font.Name, container.Font.Size, FontStyle.Bold);
		}

		/// <summary>
		/// 親コンテナのサイズ変更時にコントロールを再配置する。
		/// </summary>
		private void _container_SizeChanged(object sender, EventArgs e) {
			try {
				// Layout is suspended while the controls are moved, so each resize gives one
				// layout pass. The finally block makes sure layout resumes even if
				// SetControlLocation throws.
				this.ViewContainer.SuspendLayout();
				this.SetControlLocation();
			} finally {
				this.ViewContainer.ResumeLayout();
			}
		}

		/// <summary>
		/// グループボックスのタイトルのフォントサイズを設定する。
		/// </summary>
		/// <param name="cont">グループボックスのコンテナ。</param>
		private void SetTitleFont(Control cont) {
			CheckBox chk;
			RadioButton rb;
			// This recurses into child containers such as group boxes, where the title check boxes
			// and radio buttons sit.
			foreach (Control c in cont.Controls) {
				if (c.Controls.Count > 0) {
					this.SetTitleFont(c);
				}

				chk = c as CheckBox;
				if (chk != null) {
					// タイトル用チェックボックスはフォントを変更し、色をつける
					c.Font = _titleFont;
					chk.ForeColor = Color.Blue;
					chk.FlatStyle = FlatStyle.System;
				} else {
					rb = c as RadioButton;
					if (rb != null) {
						// タイトル用ラジオボタンはフォントを変更し、色をつける
						rb.Font = _titleFont;
						rb.ForeColor = Color.Blue;
						rb.FlatStyle = FlatStyle.System;
					}
				}
			}
		}

		/// <summary>
		/// 表示するラベルの幅、高さを設定する。
		/// </summary>
		/// <param name="c">サイズを調整するラベル。</param>
		private void SetDefaultTextSize(Label c) {
			using (Graphics g = c.CreateGraphics()) {
				SizeF size = g.MeasureString(c.Text, c.Font);
				// Size.Ceiling rounds up, so a measured 57.3 x 12.1 becomes 58 x 13 and the text
				// is never cut off.
				c.Size = Size.Ceiling(size);
			}
		}

		/// <summary>
		/// 表示チェックボックスの幅、高さを設定する。
		/// </summary>
		/// <param name="c">チェックボックスまたはラジオボタン。</param>
		/// <remarks>
		/// SetDefaultTextSize を用いるとデフォルトより小さくなるので別途用いる。
		/// </remarks>
		private void SetDefaultCheckBoxSize(Control c) {
			using (Graphics g = c.CreateGraphics()) {
				SizeF size = g.MeasureString(c.Text, c.Font);
				// The extra 40 pixels of width leave room for the check glyph and its gap. The
				// extra 2 pixels of height stop the text being clipped. Without them the box comes
				// out smaller than the default size.
				size.Width = size.Width + 40;
				size.Height = size.Height + 2;
				c.Size = Size.Ceiling(size);
			}
		}

		/// <summary>
		/// 内部オブジェクトに値を設定するコントロールの配置を設定する。
		/// </summary>
		/// <param name="c">配置をあわせるコントロール</param>
		/// <param name="leftC">ラベルが左側にあるコントロール</param>
		/// <param name="container">画面の親コンテナ</param>
		protected void SetInputControlLocation(Control c, Control leftC, Control container) {
			// If the control would end within 10 pixels of the container's right edge, it wraps to
			// a new line indented by twice the side margin. Otherwise it sits right of leftC,
			// raised by TextBoxTopMargin (-5) so the box lines up with the label text.
			if (c.Width + leftC.Right > container.Width - 10) {
				c.Location = new Point(this.SideMargin * 2, leftC.Bottom + this.VerticalMargin);
			} else {
				c.Location = new Point(leftC.Right, leftC.Top + this.TextBoxTopMargin);
			}
		}

		/// <summary>
		/// チェックボックスの配置を設定する。
		/// </summary>
		/// <param name="c">チェックボックス</param>
		/// <param name="aboveControl">直前のチェックボックス</param>
		protected void SetCheckBoxBound(CheckBox c, Control aboveControl) {
			this.SetDefaultCheckBoxSize(c);

			if (aboveControl == null) {
				c.Location = new Point(this.SideMargin, this.VerticalMargin * 3);
			} else {
				c.Location = new Point(this.SideMargin, aboveControl.Bottom + this.VerticalMargin * 3);
			}
		}

		/// <summary>
		/// ラベルのサイズを調整する。
		/// </summary>
		/// <param name="lbl">ラベル</param>
		/// <param name="leftC">左側のコントロール</param>
		/// <param name="container">配置を行うコンテナ</param>
		protected void SetLabelBounds(Label lbl, Control leftC, Control container) {
			int margin = 15;

			this.SetDefaultTextSize(lbl);

			// If the label won't fit beside leftC, it wraps below it. If it is still too wide,
			// AutoSize is turned off and it is given two lines of height.
			if (lbl.Width + leftC.Right >= container.Width - margin) {
				if (lbl.Width > container.Right - margin) {
					lbl.AutoSize = false;
					lbl.Bounds = new Rectangle(
						new Point(this.SideMargin * 2, leftC.Bottom + this.VerticalMargin),
						new Size(container.Width - lbl.Left - margin, lbl.Height * 2)
					);
				} else {
					lbl.Location = new Point(this.SideMargin * 2, leftC.Bottom + this.VerticalMargin);
					lbl.AutoSize = true;
				}
			} else {
				// Subtracting the negative TextBoxTopMargin lowers the label by 5 pixels. This
				// undoes the raise applied to the input box beside it, so label and label
				// baselines line up.
				lbl.Location = new Point(leftC.Right, leftC.Top - this.TextBoxTopMargin);
				lbl.AutoSize = true;
			}
		}

		/// <summary>
		/// チェックボックスの隣に表示するラベルのサイズを調整する。
		/// </summary>
		protected void SetLabelBounds(Label lbl, CheckBox chk, Control container) {
			this.SetDefaultTextSize(lbl);

			// lbl.Right still reflects the label's previous location, not the wrapped one, so this
			// test depends on where the label was last placed.
			if (lbl.Right >= container.Width) {
				lbl.AutoSize = false;
				lbl.SetBounds(
					this.SideMargin * 2,
					chk.Bottom + this.VerticalMargin,
					container.Width - lbl.Left,
					lbl.Height * 2);
			} else {
				lbl.Location = new Point(this.SideMargin * 2, chk.Bottom + this.VerticalMargin);
			}
		}

		/// <summary>
		/// ラジオボタンの隣に表示するラベルのサイズを調整する。
		/// </summary>
		protected void SetLabelBounds(Label lbl, RadioButton rb) {
			this.SetDefaultTextSize(lbl);
			lbl.Location = new Point(this.SideMargin * 2, rb.Bottom + this.VerticalMargin);
		}

		/// <summary>
		/// ビューの初期化を行う。
		/// </summary>
		protected void Init() {
			this.ViewContainer.SuspendLayout();
			// SetViewMode must run first, before any control is created, because the control
			// handles do not exist yet while the view is being constructed.
			this.SetViewMode();	// ConditionTool が ConditionView を生成している間は、コントロールの　ishandlesCreate() が偽なため、先にセットしておく。

			this.CreateControls();

			// FlatStyle を反映
			foreach (Control c in this.ViewContainer.Controls) {
				GroupBox gb = (c as GroupBox);
				if (gb != null) {
					gb.FlatStyle = FlatStyle.System;
					gb.Anchor =
						AnchorStyles.Top |
						AnchorStyles.Left |
						AnchorStyles.Right;
				}
			}
			// Fonts are applied before SetControlValue and SetControlLocation, because the sizing
			// helpers measure text with each control's current font; a later font change would
			// leave the measured sizes stale.
			this.SetTitleFont(this.ViewContainer);	// フォントとマージンの調整は SetControlValue の前に行う。

			this.SetControlValue();
			this.SetControlLocation();
			this.ViewContainer.ResumeLayout();

			// The handler is attached only after the first layout. Each instance adds one more
			// handler, and nothing shown removes it.
			_container.SizeChanged += _container_SizeChanged;
		}

		#region メンバ変数
		/// <summary>
		/// 親コンテナ
		/// </summary>
		private Control _container;

		/// <summary>
		/// 売買条件ビューの表示区分
		/// </summary>
		protected ConditionViewMode _viewMode;

		/// <summary>
		/// 表示文言オブジェクト
		/// </summary>
		private ConditionText _texts;

		/// <summary>
		/// タイトル用フォント
		/// </summary>
		private Font _titleFont;
		#endregion
	}
}

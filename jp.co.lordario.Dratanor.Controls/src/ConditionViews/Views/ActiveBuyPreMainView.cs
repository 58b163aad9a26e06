/*
 * Builds a WinForms editor for the pre-condition and main-condition settings of an
 * ActiveBuyCondition. The pre group holds one checkbox and one percentage box. The main group
 * holds Main1 and Main2 checkboxes joined by a two-item combo box, plus Main3 and Main4 radio
 * buttons, each with percentage boxes. SetControlValue copies the condition into the controls,
 * GetIsEdited compares them with it, and UpdateCondition writes them back into the same object.
 * Layout places the pre group first, because the main group is positioned below it.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using System.Drawing;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	public class ActiveBuyPreMainView : ConditionViewBase
	{
		#region UI members

		private GroupBox _gbPre;
		private GroupBox _gbMain;
		private CheckBox _chkPre;
		private CheckBox _chkMain1;
		private CheckBox _chkMain2;
		private Label _lblPre1;
		private Label _lblPre2;
		private Label _lblMain1_1;
		private Label _lblMain1_2;
		private Label _lblMain2_1;
		private Label _lblMain2_2;
		private Label _lblMain2_3;
		private Label _lblMain3_1;
		private Label _lblMain3_2;
		private Label _lblMain4_1;
		private Label _lblMain4_2;
		private ComboBox _cmbMain;
		/// <summary>
		/// Both radio buttons sit in _gbMain, so WinForms lets at most one be checked; Main3 and
		/// Main4 act as alternatives, while Main1 and Main2 use independent checkboxes.
		/// </summary>
		private RadioButton _rbMain3;
		private RadioButton _rbMain4;
		private PercentageUpDown _udPre;
		private PercentageUpDown _udMain1;
		private PercentageUpDown _udMain2_1;
		private PercentageUpDown _udMain2_2;
		private PercentageUpDown _udMain3;
		private PercentageUpDown _udMain4;

		#endregion

		#region members

		/// <summary>
		/// The condition edited in place: SetControlValue and GetIsEdited read it and
		/// UpdateCondition writes it; it is never replaced after the constructor.
		/// </summary>
		private ActiveBuyCondition _con;

		#endregion

		#region methods

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="container">条件ビューを表示するコンテナとなるコントロール。</param>
		/// <param name="texts">ビューで表示する文字列。</param>
		/// <param name="condition">ビューで表示・編集する条件。</param>
		/// <exception cref="ArgumentNullException"><c>texts</c> または <c>condition</c> が null である。</exception>
		public ActiveBuyPreMainView(Control container, ConditionText texts, ActiveBuyCondition condition)
			: base(container, texts, condition)
		{
			if (condition == null) throw new ArgumentNullException("condition");

			// _con is assigned before Init() so that any override Init reaches finds it set, since
			// every override dereferences it.
			_con = condition;
			Init();
		}

		protected override bool GetIsEdited()
		{
			// True as soon as any control differs from the condition. The combo compares as a
			// boolean: index 0 means CombineM1M2 true, so with CombineM1M2 false and index 1
			// selected this term is false; an empty selection (-1) also reads as false.
			return _chkPre.Checked != _con.Pre.Use ||
				_udPre.Value != _con.Pre.Value ||
				_chkMain1.Checked != _con.Main1.Use ||
				_chkMain2.Checked != _con.Main2.Use ||
				_rbMain3.Checked != _con.Main3.Use ||
				_rbMain4.Checked != _con.Main4.Use ||
				(_cmbMain.SelectedIndex == 0) != _con.CombineM1M2 ||
				_udMain1.Value != _con.Main1.Value ||
				_udMain2_1.Value != _con.Main2.Value1 ||
				_udMain2_2.Value != _con.Main2.Value2 ||
				_udMain3.Value != _con.Main3.Value ||
				_udMain4.Value != _con.Main4.Value;
		}

		protected override void CreateControls()
		{
			_gbPre = new GroupBox();
			_gbMain = new GroupBox();
			_chkPre = new CheckBox();
			_chkMain1 = new CheckBox();
			_chkMain2 = new CheckBox();
			_lblPre1 = new Label();
			_lblPre2 = new Label();
			_lblMain1_1 = new Label();
			_lblMain1_2 = new Label();
			_lblMain2_1 = new Label();
			_lblMain2_2 = new Label();
			_lblMain2_3 = new Label();
			_lblMain3_1 = new Label();
			_lblMain3_2 = new Label();
			_lblMain4_1 = new Label();
			_lblMain4_2 = new Label();
			_cmbMain = new ComboBox();
			_rbMain3 = new RadioButton();
			_rbMain4 = new RadioButton();
			_udPre = new PercentageUpDown();
			_udMain1 = new PercentageUpDown();
			_udMain2_1 = new PercentageUpDown();
			_udMain2_2 = new PercentageUpDown();
			_udMain3 = new PercentageUpDown();
			_udMain4 = new PercentageUpDown();

			_gbPre.Location = new Point(SideMargin, VerticalMargin);

			_gbPre.Text = "前提条件";
			_gbMain.Text = "主要条件";

			// Item order matters: index 0 maps to CombineM1M2 true and index 1 to false in every
			// method that reads or writes it. DropDownList stops the user typing free text.
			_cmbMain.Items.AddRange(new object[] { "かつ", "または" });
			_cmbMain.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbMain.Width = 60;

			_lblPre1.AutoSize = true;
			_lblPre2.AutoSize = true;
			_lblMain1_1.AutoSize = true;
			_lblMain1_2.AutoSize = true;
			_lblMain2_1.AutoSize = true;
			_lblMain2_2.AutoSize = true;
			_lblMain2_3.AutoSize = true;
			_lblMain3_1.AutoSize = true;
			_lblMain3_2.AutoSize = true;
			_lblMain4_1.AutoSize = true;
			_lblMain4_2.AutoSize = true;

			_udPre.TextAlign = _udMain1.TextAlign = _udMain2_1.TextAlign = _udMain2_2.TextAlign
				= _udMain3.TextAlign = _udMain4.TextAlign = HorizontalAlignment.Right;
			_udPre.Width = _udMain1.Width = _udMain2_1.Width = _udMain2_2.Width
				= _udMain3.Width = _udMain4.Width = TextBoxWidth;

			_gbPre.Controls.AddRange(new Control[] { _chkPre, _lblPre1, _lblPre2, _udPre });
			_gbMain.Controls.AddRange(new Control[] { _chkMain1, _chkMain2,
				_rbMain3, _rbMain4, _lblMain1_1, _lblMain1_2, _lblMain2_1, _lblMain2_2,
				_lblMain2_3, _lblMain3_1, _lblMain3_2, _lblMain4_1, _lblMain4_2,
				_udMain1, _udMain2_1, _udMain2_2, _udMain3, _udMain4, _cmbMain });
			ViewContainer.Controls.AddRange(new Control[] { _gbPre, _gbMain });
		}

		protected override void SetControlLocation()
		{
			// Order is required: SetMainLocation reads _gbPre.Bottom, so the pre group must
			// already have its final height.
			SetPreLocation();
			SetMainLocation();
		}

		protected override void SetControlValue()
		{
			// Texts.PreMain must supply at least 16 strings, indices 0–15, in row order: the pre
			// checkbox and two labels, then Main1, Main2 with three labels, Main3 and Main4.
			_chkPre.Text = Texts.PreMain[0];
			_lblPre1.Text = Texts.PreMain[1];
			_lblPre2.Text = Texts.PreMain[2];
			_chkMain1.Text = Texts.PreMain[3];
			_lblMain1_1.Text = Texts.PreMain[4];
			_lblMain1_2.Text = Texts.PreMain[5];
			_chkMain2.Text = Texts.PreMain[6];
			_lblMain2_1.Text = Texts.PreMain[7];
			_lblMain2_2.Text = Texts.PreMain[8];
			_lblMain2_3.Text = Texts.PreMain[9];
			_rbMain3.Text = Texts.PreMain[10];
			_lblMain3_1.Text = Texts.PreMain[11];
			_lblMain3_2.Text = Texts.PreMain[12];
			_rbMain4.Text = Texts.PreMain[13];
			_lblMain4_1.Text = Texts.PreMain[14];
			_lblMain4_2.Text = Texts.PreMain[15];

			_chkPre.Checked = _con.Pre.Use;
			_chkMain1.Checked = _con.Main1.Use;
			_chkMain2.Checked = _con.Main2.Use;
			_rbMain3.Checked = _con.Main3.Use;
			_rbMain4.Checked = _con.Main4.Use;

			_udPre.Value = _con.Pre.Value;
			_udMain1.Value = _con.Main1.Value;
			_udMain2_1.Value = _con.Main2.Value1;
			_udMain2_2.Value = _con.Main2.Value2;
			_udMain3.Value = _con.Main3.Value;
			_udMain4.Value = _con.Main4.Value;

			_cmbMain.SelectedIndex = _con.CombineM1M2 ? 0 : 1;
		}

		protected override void SetViewMode()
		{
			_viewMode = ConditionViewMode.PreMain;
		}

		private void SetPreLocation()
		{
			// Each group is the container width minus five side margins; e.g. a 400-pixel
			// container with SideMargin 8 gives 360.
			_gbPre.Width = ViewContainer.Width - SideMargin * 5;
			_chkPre.Location = new Point(SideMargin, VerticalMargin * 3);

			SetLabelBounds(_lblPre1, _chkPre, _gbPre);
			// Each input box starts at the right edge of the label before it and is lowered by
			// TextBoxTopMargin from that label's top, so label and box run on one line.
			_udPre.Location = new Point(_lblPre1.Right, _lblPre1.Top + TextBoxTopMargin);
			SetLabelBounds(_lblPre2, _udPre, _gbPre);

			// Height is the last label's bottom plus two vertical margins, since child coordinates
			// are relative to the group; with _lblPre2.Bottom 60 and VerticalMargin 5 the group is
			// 70 high. Top is kept from CreateControls.
			_gbPre.SetBounds(SideMargin, _gbPre.Top, _gbPre.Width, _lblPre2.Bottom + VerticalMargin * 2);
		}

		private void SetMainLocation()
		{
			_gbMain.Width = ViewContainer.Width - SideMargin * 5;
			_chkMain1.Location = new Point(SideMargin, VerticalMargin * 3);

			SetLabelBounds(_lblMain1_1, _chkMain1, _gbMain);
			_udMain1.Location = new Point(_lblMain1_1.Right, _lblMain1_1.Top + TextBoxTopMargin);
			SetLabelBounds(_lblMain1_2, _udMain1, _gbMain);

			_cmbMain.Location = new Point(SideMargin, _lblMain1_2.Bottom + VerticalMargin * 3);

			_chkMain2.Location = new Point(SideMargin, _cmbMain.Bottom + VerticalMargin * 3);
			_chkMain2.Width = _gbMain.Width / 2;
			SetLabelBounds(_lblMain2_1, _chkMain2, _gbMain);
			_udMain2_1.Location = new Point(_lblMain2_1.Right, _lblMain2_1.Top + TextBoxTopMargin);
			// Main2 has two boxes on one row: the middle label goes at the first box's right edge
			// and at the row's label top, not lowered like the boxes.
			_lblMain2_2.Location = new Point(_udMain2_1.Right, _lblMain2_1.Top);
			_udMain2_2.Location = new Point(_lblMain2_2.Right, _lblMain2_2.Top + TextBoxTopMargin);
			SetLabelBounds(_lblMain2_3, _udMain2_2, _gbMain);

			_rbMain3.Location = new Point(SideMargin, _lblMain2_3.Bottom + VerticalMargin * 2);
			_rbMain3.Width = _gbMain.Width / 2;
			SetLabelBounds(_lblMain3_1, _rbMain3);
			_udMain3.Location = new Point(_lblMain3_1.Right, _lblMain3_1.Top + TextBoxTopMargin);
			SetLabelBounds(_lblMain3_2, _udMain3, _gbMain);

			_rbMain4.Location = new Point(SideMargin, _lblMain3_2.Bottom + VerticalMargin * 2);
			_rbMain4.Width = _rbMain3.Width;
			SetLabelBounds(_lblMain4_1, _rbMain4);
			_udMain4.Location = new Point(_lblMain4_1.Right, _lblMain4_1.Top + TextBoxTopMargin);
			SetLabelBounds(_lblMain4_2, _udMain4, _gbMain);

			_gbMain.Bounds = new Rectangle(new Point(SideMargin, _gbPre.Bottom + VerticalMargin * 3),
				new Size(_gbMain.Width, _lblMain4_2.Bottom + VerticalMargin * 2));
		}

		/// <summary>
		/// ビューで編集した値を同ビューで参照している条件オブジェクトに反映させます。
		/// </summary>
		public override void UpdateCondition()
		{
			// Mirrors SetControlValue field for field, writing every control back into _con;
			// CombineM1M2 becomes true only when the first combo item is selected.
			_con.Pre.Use = _chkPre.Checked;
			_con.Pre.Value = _udPre.Value;
			_con.Main1.Use = _chkMain1.Checked;
			_con.Main2.Use = _chkMain2.Checked;
			_con.Main3.Use = _rbMain3.Checked;
			_con.Main4.Use = _rbMain4.Checked;
			_con.Main1.Value = _udMain1.Value;
			_con.Main2.Value1 = _udMain2_1.Value;
			_con.Main2.Value2 = _udMain2_2.Value;
			_con.Main3.Value = _udMain3.Value;
			_con.Main4.Value = _udMain4.Value;
			_con.CombineM1M2 = _cmbMain.SelectedIndex == 0;
		}

		#endregion
	}
}

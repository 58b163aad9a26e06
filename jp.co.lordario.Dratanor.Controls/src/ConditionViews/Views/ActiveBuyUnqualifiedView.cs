/*
 * Builds a WinForms editor for the seven Un1–Un7 settings of an ActiveBuyCondition, each a
 * checkbox row inside a single group box with labels and input boxes: percentage boxes hold Value
 * and integer boxes hold Days. SetControlValue copies the condition into the controls, GetIsEdited
 * reports whether any control differs from it, and UpdateCondition writes the controls back into
 * the same object. SetControlLocation stacks the rows top to bottom, each checkbox placed from the
 * last label of the row above and each row's labels and boxes chained left to right.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using System.Drawing;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	public class ActiveBuyUnqualifiedView : ConditionViewBase
	{
		#region members

		#region UI members

		private GroupBox gb;
		private CheckBox chk1;
		private CheckBox chk2;
		private CheckBox chk3;
		private CheckBox chk4;
		private CheckBox chk5;
		private CheckBox chk6;
		private CheckBox chk7;
		private Label lbl1_1;
		private Label lbl1_2;
		private Label lbl2_1;
		private Label lbl2_2;
		private Label lbl3_1;
		private Label lbl3_2;
		private Label lbl3_3;
		private Label lbl4_1;
		private Label lbl4_2;
		private Label lbl4_3;
		private Label lbl5_1;
		private Label lbl5_2;
		private Label lbl5_3;
		private Label lbl6_1;
		private Label lbl6_2;
		private Label lbl6_3;
		private Label lbl7_1;
		private Label lbl7_2;
		/// <summary>
		/// Percentage inputs exist for rows 1 and 3–7; row 2 has none.
		/// </summary>
		private PercentageUpDown pud1;
		private PercentageUpDown pud3;
		private PercentageUpDown pud4;
		private PercentageUpDown pud5;
		private PercentageUpDown pud6;
		private PercentageUpDown pud7;
		/// <summary>
		/// Integer Days inputs exist for rows 2–6; rows 1 and 7 have only a percentage.
		/// </summary>
		private IntegerUpDown nud2;
		private IntegerUpDown nud3;
		private IntegerUpDown nud4;
		private IntegerUpDown nud5;
		private IntegerUpDown nud6;

		#endregion

		#region members

		/// <summary>
		/// The condition edited in place, set once in the constructor; every read and write of
		/// Un1–Un7 goes through it.
		/// </summary>
		private ActiveBuyCondition _con;

		#endregion

		#endregion

		#region methods

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="container">条件ビューを表示するコンテナとなるコントロール。</param>
		/// <param name="texts">ビューで表示する文字列。</param>
		/// <param name="condition">ビューで表示・編集する条件。</param>
		/// <exception cref="ArgumentNullException"><c>texts</c> または <c>condition</c> が null である。</exception>
		public ActiveBuyUnqualifiedView(Control container, ConditionText texts, ActiveBuyCondition condition)
			: base(container, texts, condition)
		{
			// Null is refused before _con is set and Init() runs, since every override
			// dereferences _con and any override Init reaches needs it assigned.
			if (condition == null) throw new ArgumentNullException("condition");

			_con = condition;
			Init();
		}

		// オブジェクト生成
		protected override void CreateControls()
		{
			gb = new GroupBox();
			chk1 = new CheckBox();
			chk2 = new CheckBox();
			chk3 = new CheckBox();
			chk4 = new CheckBox();
			chk5 = new CheckBox();
			chk6 = new CheckBox();
			chk7 = new CheckBox();
			lbl1_1 = new Label();
			lbl1_2 = new Label();
			lbl2_1 = new Label();
			lbl2_2 = new Label();
			lbl3_1 = new Label();
			lbl3_2 = new Label();
			lbl3_3 = new Label();
			lbl4_1 = new Label();
			lbl4_2 = new Label();
			lbl4_3 = new Label();
			lbl5_1 = new Label();
			lbl5_2 = new Label();
			lbl5_3 = new Label();
			lbl6_1 = new Label();
			lbl6_2 = new Label();
			lbl6_3 = new Label();
			lbl7_1 = new Label();
			lbl7_2 = new Label();
			pud1 = new PercentageUpDown();
			pud3 = new PercentageUpDown();
			pud4 = new PercentageUpDown();
			pud5 = new PercentageUpDown();
			pud6 = new PercentageUpDown();
			pud7 = new PercentageUpDown();
			nud2 = new IntegerUpDown();
			nud3 = new IntegerUpDown();
			nud4 = new IntegerUpDown();
			nud5 = new IntegerUpDown();
			nud6 = new IntegerUpDown();

			// All row controls go into the one group box, so their locations in SetControlLocation
			// are relative to it; only the group itself is added to the container.
			gb.Controls.AddRange(new Control[] { chk1, chk2, chk3, chk4, chk5, chk6, chk7,
			lbl1_1, lbl1_2, lbl2_1, lbl2_2, lbl3_1, lbl3_2, lbl3_3, lbl4_1, lbl4_2, lbl4_3,
			lbl5_1, lbl5_2, lbl5_3, lbl6_1, lbl6_2, lbl6_3, lbl7_1, lbl7_2,
			pud1, pud3, pud4, pud5, pud6, pud7,
			nud2, nud3, nud4, nud5, nud6 });

			ViewContainer.Controls.Add(gb);
		}

		protected override bool GetIsEdited()
		{
			// True when any checkbox, percentage or day count differs from the condition; 18
			// comparisons, one per property the view edits.
			return chk1.Checked != _con.Un1.Use ||
				chk2.Checked != _con.Un2.Use ||
				chk3.Checked != _con.Un3.Use ||
				chk4.Checked != _con.Un4.Use ||
				chk5.Checked != _con.Un5.Use ||
				chk6.Checked != _con.Un6.Use ||
				chk7.Checked != _con.Un7.Use ||
				pud1.Value != _con.Un1.Value ||
				pud3.Value != _con.Un3.Value ||
				pud4.Value != _con.Un4.Value ||
				pud5.Value != _con.Un5.Value ||
				pud6.Value != _con.Un6.Value ||
				pud7.Value != _con.Un7.Value ||
				nud2.Value != _con.Un2.Days ||
				nud3.Value != _con.Un3.Days ||
				nud4.Value != _con.Un4.Days ||
				nud5.Value != _con.Un5.Days ||
				nud6.Value != _con.Un6.Days;
		}

		protected override void SetControlLocation()
		{
			// Width is the container width minus five side margins, the same rule as in
			// ActiveBuyPreMainView.
			gb.Width = ViewContainer.Width - SideMargin * 5;

			// Each row's checkbox is positioned from the last label of the row above, null for the
			// first row, so rows must be laid out in this order because each call reads the
			// previous row's final position.
			SetCheckBoxBound(chk1, null);
			SetLabelBounds(lbl1_1, chk1, gb);
			SetInputControlLocation(pud1, lbl1_1, gb);
			SetLabelBounds(lbl1_2, pud1, gb);

			SetCheckBoxBound(chk2, lbl1_2);
			SetLabelBounds(lbl2_1, chk2, gb);
			SetInputControlLocation(nud2, lbl2_1, gb);
			SetLabelBounds(lbl2_2, nud2, gb);

			// Rows 3 to 6 share one pattern: checkbox, label, day count, label, percentage, label;
			// the day box comes before the percentage box.
			SetCheckBoxBound(chk3, lbl2_2);
			SetLabelBounds(lbl3_1, chk3, gb);
			SetInputControlLocation(nud3, lbl3_1, gb);
			SetLabelBounds(lbl3_2, nud3, gb);
			SetInputControlLocation(pud3, lbl3_2, gb);
			SetLabelBounds(lbl3_3, pud3, gb);

			SetCheckBoxBound(chk4, lbl3_3);
			SetLabelBounds(lbl4_1, chk4, gb);
			SetInputControlLocation(nud4, lbl4_1, gb);
			SetLabelBounds(lbl4_2, nud4, gb);
			SetInputControlLocation(pud4, lbl4_2, gb);
			SetLabelBounds(lbl4_3, pud4, gb);

			SetCheckBoxBound(chk5, lbl4_3);
			SetLabelBounds(lbl5_1, chk5, gb);
			SetInputControlLocation(nud5, lbl5_1, gb);
			SetLabelBounds(lbl5_2, nud5, gb);
			SetInputControlLocation(pud5, lbl5_2, gb);
			SetLabelBounds(lbl5_3, pud5, gb);

			SetCheckBoxBound(chk6, lbl5_3);
			SetLabelBounds(lbl6_1, chk6, gb);
			SetInputControlLocation(nud6, lbl6_1, gb);
			SetLabelBounds(lbl6_2, nud6, gb);
			SetInputControlLocation(pud6, lbl6_2, gb);
			SetLabelBounds(lbl6_3, pud6, gb);

			// Row 7 mirrors row 1 with only a percentage box.
			SetCheckBoxBound(chk7, lbl6_3);
			SetLabelBounds(lbl7_1, chk7, gb);
			SetInputControlLocation(pud7, lbl7_1, gb);
			SetLabelBounds(lbl7_2, pud7, gb);

			// Height is the last label's bottom plus two vertical margins; e.g. lbl7_2.Bottom 300
			// and VerticalMargin 5 give 310. The current Top is kept.
			gb.Bounds = new Rectangle(SideMargin, gb.Top, gb.Width, lbl7_2.Bottom + VerticalMargin * 2);
		}

		protected override void SetControlValue()
		{
			// Texts.Unqualified needs at least 25 strings, indices 0–24: the checkbox and two
			// labels for rows 1, 2 and 7, and the checkbox and three labels for rows 3–6.
			chk1.Text = Texts.Unqualified[0];
			lbl1_1.Text = Texts.Unqualified[1];
			lbl1_2.Text = Texts.Unqualified[2];
			chk2.Text = Texts.Unqualified[3];
			lbl2_1.Text = Texts.Unqualified[4];
			lbl2_2.Text = Texts.Unqualified[5];
			chk3.Text = Texts.Unqualified[6];
			lbl3_1.Text = Texts.Unqualified[7];
			lbl3_2.Text = Texts.Unqualified[8];
			lbl3_3.Text = Texts.Unqualified[9];
			chk4.Text = Texts.Unqualified[10];
			lbl4_1.Text = Texts.Unqualified[11];
			lbl4_2.Text = Texts.Unqualified[12];
			lbl4_3.Text = Texts.Unqualified[13];
			chk5.Text = Texts.Unqualified[14];
			lbl5_1.Text = Texts.Unqualified[15];
			lbl5_2.Text = Texts.Unqualified[16];
			lbl5_3.Text = Texts.Unqualified[17];
			chk6.Text = Texts.Unqualified[18];
			lbl6_1.Text = Texts.Unqualified[19];
			lbl6_2.Text = Texts.Unqualified[20];
			lbl6_3.Text = Texts.Unqualified[21];
			chk7.Text = Texts.Unqualified[22];
			lbl7_1.Text = Texts.Unqualified[23];
			lbl7_2.Text = Texts.Unqualified[24];

			// Row 2 sets only Days and rows 1 and 7 only Value, matching which inputs each row
			// has.
			chk1.Checked = _con.Un1.Use;
			chk2.Checked = _con.Un2.Use;
			chk3.Checked = _con.Un3.Use;
			chk4.Checked = _con.Un4.Use;
			chk5.Checked = _con.Un5.Use;
			chk6.Checked = _con.Un6.Use;
			chk7.Checked = _con.Un7.Use;
			pud1.Value = _con.Un1.Value;
			nud2.Value = _con.Un2.Days;
			nud3.Value = _con.Un3.Days;
			pud3.Value = _con.Un3.Value;
			nud4.Value = _con.Un4.Days;
			pud4.Value = _con.Un4.Value;
			nud5.Value = _con.Un5.Days;
			pud5.Value = _con.Un5.Value;
			nud6.Value = _con.Un6.Days;
			pud6.Value = _con.Un6.Value;
			pud7.Value = _con.Un7.Value;
		}

		protected override void SetViewMode()
		{
			_viewMode = ConditionViewMode.Unqualified;
		}

		/// <summary>
		/// ビューで編集した値を同ビューで参照している条件オブジェクトに反映させます。
		/// </summary>
		public override void UpdateCondition()
		{
			// Mirrors SetControlValue, writing all 18 edited properties back whether or not they
			// changed.
			_con.Un1.Use = chk1.Checked;
			_con.Un2.Use = chk2.Checked;
			_con.Un3.Use = chk3.Checked;
			_con.Un4.Use = chk4.Checked;
			_con.Un5.Use = chk5.Checked;
			_con.Un6.Use = chk6.Checked;
			_con.Un7.Use = chk7.Checked;
			_con.Un1.Value = pud1.Value;
			_con.Un3.Value = pud3.Value;
			_con.Un4.Value = pud4.Value;
			_con.Un5.Value = pud5.Value;
			_con.Un6.Value = pud6.Value;
			_con.Un7.Value = pud7.Value;
			_con.Un2.Days = nud2.Value;
			_con.Un3.Days = nud3.Value;
			_con.Un4.Days = nud4.Value;
			_con.Un5.Days = nud5.Value;
			_con.Un6.Days = nud6.Value;
		}

		#endregion
	}
}

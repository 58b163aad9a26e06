/*
 * Edits the seven unqualified-case parts of a reverse-buy condition, one row each inside a single
 * group box. Every row pairs an enabling check box with one value between two labels: rows 1, 3
 * and 4 take a percentage, and rows 2, 5, 6 and 7 take a day count. The controls are created,
 * stacked row by row, filled from the condition and Texts.Unqualified, checked for edits, and
 * copied back by UpdateCondition.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	public class ReverseBuyUnqualifiedView : ConditionViewBase
	{
		/// <summary>
		/// Condition whose Un1 to Un7 parts the rows edit; it is set before Init() because the
		/// overrides read it.
		/// </summary>
		ReverseBuyCondition _con;

		GroupBox gb;
		CheckBox chk1;
		CheckBox chk2;
		CheckBox chk3;
		CheckBox chk4;
		CheckBox chk5;
		CheckBox chk6;
		CheckBox chk7;
		/// <summary>
		/// The number in each control name gives its row, so there is no pud for rows 2, 5, 6 or 7,
		/// whose values are held by the iud fields instead.
		/// </summary>
		PercentageUpDown pud1;
		PercentageUpDown pud3;
		PercentageUpDown pud4;
		IntegerUpDown iud2;
		IntegerUpDown iud5;
		IntegerUpDown iud6;
		IntegerUpDown iud7;
		Label lbl1_1;
		Label lbl1_2;
		Label lbl2_1;
		Label lbl2_2;
		Label lbl3_1;
		Label lbl3_2;
		Label lbl4_1;
		Label lbl4_2;
		Label lbl5_1;
		Label lbl5_2;
		Label lbl6_1;
		Label lbl6_2;
		Label lbl7_1;
		Label lbl7_2;

		public ReverseBuyUnqualifiedView(Control container, ConditionText txt, ReverseBuyCondition condition)
			: base(container, txt, condition)
		{
			_con = condition;
			Init();
		}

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
			pud1 = new PercentageUpDown();
			pud3 = new PercentageUpDown();
			pud4 = new PercentageUpDown();
			iud2 = new IntegerUpDown();
			iud5 = new IntegerUpDown();
			iud6 = new IntegerUpDown();
			iud7 = new IntegerUpDown();
			lbl1_1 = new Label();
			lbl1_2 = new Label();
			lbl2_1 = new Label();
			lbl2_2 = new Label();
			lbl3_1 = new Label();
			lbl3_2 = new Label();
			lbl4_1 = new Label();
			lbl4_2 = new Label();
			lbl5_1 = new Label();
			lbl5_2 = new Label();
			lbl6_1 = new Label();
			lbl6_2 = new Label();
			lbl7_1 = new Label();
			lbl7_2 = new Label();
			gb.Controls.AddRange(new Control[]
			{
				chk1,
				chk2,
				chk3,
				chk4,
				chk5,
				chk6,
				chk7,
				lbl1_1,
				lbl1_2,
				lbl2_1,
				lbl2_2,
				lbl3_1,
				lbl3_2,
				lbl4_1,
				lbl4_2,
				lbl5_1,
				lbl5_2,
				lbl6_1,
				lbl6_2,
				lbl7_1,
				lbl7_2,
				pud1,
				pud3,
				pud4,
				iud2,
				iud5,
				iud6,
				iud7
			});

			ViewContainer.Controls.Add(gb);
		}

		/// <summary>
		/// True if any check box or value differs from its row's condition part; percentage rows
		/// compare Value and day rows compare Days, so each row checks exactly two fields.
		/// </summary>
		protected override bool GetIsEdited()
		{
			return chk1.Checked != _con.Un1.Use
				|| chk2.Checked != _con.Un2.Use
				|| chk3.Checked != _con.Un3.Use
				|| chk4.Checked != _con.Un4.Use
				|| chk5.Checked != _con.Un5.Use
				|| chk6.Checked != _con.Un6.Use
				|| chk7.Checked != _con.Un7.Use
				|| pud1.Value != _con.Un1.Value
				|| pud3.Value != _con.Un3.Value
				|| pud4.Value != _con.Un4.Value
				|| iud2.Value != _con.Un2.Days
				|| iud5.Value != _con.Un5.Days
				|| iud6.Value != _con.Un6.Days
				|| iud7.Value != _con.Un7.Days;
		}

		protected override void SetControlLocation()
		{
			gb.Width = ViewContainer.Width - SideMargin * 2;

			// The first row starts from null, and each later check box is placed from the trailing
			// label of the row above. Rows must therefore be positioned top to bottom, and moving
			// a row means changing the label it is chained to.
			SetCheckBoxBound(chk1, null);
			SetLabelBounds(lbl1_1, chk1, gb);
			SetInputControlLocation(pud1, lbl1_1, gb);
			SetLabelBounds(lbl1_2, pud1, gb);

			SetCheckBoxBound(chk2, lbl1_2);
			SetLabelBounds(lbl2_1, chk2, gb);
			SetInputControlLocation(iud2, lbl2_1, gb);
			SetLabelBounds(lbl2_2, iud2, gb);

			SetCheckBoxBound(chk3, lbl2_2);
			SetLabelBounds(lbl3_1, chk3, gb);
			SetInputControlLocation(pud3, lbl3_1, gb);
			SetLabelBounds(lbl3_2, pud3, gb);

			SetCheckBoxBound(chk4, lbl3_2);
			SetLabelBounds(lbl4_1, chk4, gb);
			SetInputControlLocation(pud4, lbl4_1, gb);
			SetLabelBounds(lbl4_2, pud4, gb);

			SetCheckBoxBound(chk5, lbl4_2);
			SetLabelBounds(lbl5_1, chk5, gb);
			SetInputControlLocation(iud5, lbl5_1, gb);
			SetLabelBounds(lbl5_2, iud5, gb);

			SetCheckBoxBound(chk6, lbl5_2);
			SetLabelBounds(lbl6_1, chk6, gb);
			SetInputControlLocation(iud6, lbl6_1, gb);
			SetLabelBounds(lbl6_2, iud6, gb);

			SetCheckBoxBound(chk7, lbl6_2);
			SetLabelBounds(lbl7_1, chk7, gb);
			SetInputControlLocation(iud7, lbl7_1, gb);
			SetLabelBounds(lbl7_2, iud7, gb);

			// Top is passed back unchanged, so only the width and the height change; the height is
			// the last label's bottom plus three vertical margins.
			gb.SetBounds(SideMargin, gb.Top, gb.Width, lbl7_2.Bottom + VerticalMargin * 3);
		}

		protected override void SetControlValue()
		{
			chk1.Checked = _con.Un1.Use;
			chk2.Checked = _con.Un2.Use;
			chk3.Checked = _con.Un3.Use;
			chk4.Checked = _con.Un4.Use;
			chk5.Checked = _con.Un5.Use;
			chk6.Checked = _con.Un6.Use;
			chk7.Checked = _con.Un7.Use;
			pud1.Value = _con.Un1.Value;
			pud3.Value = _con.Un3.Value;
			pud4.Value = _con.Un4.Value;
			iud2.Value = _con.Un2.Days;
			iud5.Value = _con.Un5.Days;
			iud6.Value = _con.Un6.Days;
			iud7.Value = _con.Un7.Days;

			// Unqualified is read in groups of three per row: the check box text, the label before
			// the value and the label after it. Row n uses indices 3(n-1) to 3(n-1)+2, so row 5
			// reads 12, 13 and 14.
			chk1.Text = Texts.Unqualified[0];
			lbl1_1.Text = Texts.Unqualified[1];
			lbl1_2.Text = Texts.Unqualified[2];
			chk2.Text = Texts.Unqualified[3];
			lbl2_1.Text = Texts.Unqualified[4];
			lbl2_2.Text = Texts.Unqualified[5];
			chk3.Text = Texts.Unqualified[6];
			lbl3_1.Text = Texts.Unqualified[7];
			lbl3_2.Text = Texts.Unqualified[8];
			chk4.Text = Texts.Unqualified[9];
			lbl4_1.Text = Texts.Unqualified[10];
			lbl4_2.Text = Texts.Unqualified[11];
			chk5.Text = Texts.Unqualified[12];
			lbl5_1.Text = Texts.Unqualified[13];
			lbl5_2.Text = Texts.Unqualified[14];
			chk6.Text = Texts.Unqualified[15];
			lbl6_1.Text = Texts.Unqualified[16];
			lbl6_2.Text = Texts.Unqualified[17];
			chk7.Text = Texts.Unqualified[18];
			lbl7_1.Text = Texts.Unqualified[19];
			lbl7_2.Text = Texts.Unqualified[20];
		}

		protected override void SetViewMode()
		{
			ViewMode = ConditionViewMode.Unqualified;
		}

		/// <summary>
		/// Writes back the same fourteen pairs that GetIsEdited compares, in the reverse direction.
		/// </summary>
		public override void UpdateCondition()
		{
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
			_con.Un2.Days = iud2.Value;
			_con.Un5.Days = iud5.Value;
			_con.Un6.Days = iud6.Value;
			_con.Un7.Days = iud7.Value;
		}
	}
}

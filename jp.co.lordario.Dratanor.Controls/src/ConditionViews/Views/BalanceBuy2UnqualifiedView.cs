/*
 * Edits the twenty-two numbered Un sub-conditions of a BalanceBuyConditionMid. Each sub-condition
 * is a row in one group box: a check box for Use, captions and, on most rows, a numeric input.
 * CreateControls builds and parents the controls, SetControlLocation chains each row under the one
 * above and sizes the box, and SetControlValue copies the condition into the controls and loads
 * the captions. GetIsEdited compares the controls with the condition, and UpdateCondition writes
 * them back, so the three methods must cover the same pairs. The shared state is _con, the
 * condition passed in at construction. Row 6 has no input, and row 19 has two, for Days and Value;
 * this shifts the caption indices and the layout anchors after them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
    /// <summary>
    /// The layout helpers used below (SetCheckBoxBound, SetLabelBounds, SetInputControlLocation)
    /// and ViewContainer are not declared in this class and are reached through the
    /// ConditionViewBase hierarchy.
    /// </summary>
    public class BalanceBuy2UnqualifiedView : ConditionViewBase
    {
        /// <summary>
        /// Same condition object handed to the base constructor; every read in GetIsEdited and
        /// SetControlValue and every write in UpdateCondition goes straight to it.
        /// </summary>
        private BalanceBuyConditionMid _con = null;
        /// <summary>
        /// chk1 to chk22 map one to one onto Un1.Use to Un22.Use; the number in each control name
        /// is both the row and the Un index it edits.
        /// </summary>
        private CheckBox chk1;
        private CheckBox chk2;
        private CheckBox chk3;
        private CheckBox chk4;
        private CheckBox chk5;
        private CheckBox chk6;
        private CheckBox chk7;
        private CheckBox chk8;
        private CheckBox chk9;
        private CheckBox chk10;
        private CheckBox chk11;
        private CheckBox chk12;
        private CheckBox chk13;
        private CheckBox chk14;
        private CheckBox chk15;
        private CheckBox chk16;
        private CheckBox chk17;
        private CheckBox chk18;
        private CheckBox chk19;
        private CheckBox chk20;
        private CheckBox chk21;
        private CheckBox chk22;
        /// <summary>
        /// Single parent for every row control; only this box is added to ViewContainer.
        /// </summary>
        private GroupBox gb;
        /// <summary>
        /// Per row, _1 follows the check box and _2 follows the input; row 6 has only _1 because it
        /// has no input, and row 19 adds _3 after its second input.
        /// </summary>
        private Label lbl1_1;
        private Label lbl1_2;
        private Label lbl2_1;
        private Label lbl2_2;
        private Label lbl3_1;
        private Label lbl3_2;
        private Label lbl4_1;
        private Label lbl4_2;
        private Label lbl5_1;
        private Label lbl5_2;
        private Label lbl6_1;
        private Label lbl7_1;
        private Label lbl7_2;
        private Label lbl8_1;
        private Label lbl8_2;
        private Label lbl9_1;
        private Label lbl9_2;
        private Label lbl10_1;
        private Label lbl10_2;
        private Label lbl11_1;
        private Label lbl11_2;
        private Label lbl12_1;
        private Label lbl12_2;
        private Label lbl13_1;
        private Label lbl13_2;
        private Label lbl14_1;
        private Label lbl14_2;
        private Label lbl15_1;
        private Label lbl15_2;
        private Label lbl16_1;
        private Label lbl16_2;
        private Label lbl17_1;
        private Label lbl17_2;
        private Label lbl18_1;
        private Label lbl18_2;
        private Label lbl19_1;
        private Label lbl19_2;
        private Label lbl19_3;
        private Label lbl20_1;
        private Label lbl20_2;
        private Label lbl21_1;
        private Label lbl21_2;
        private Label lbl22_1;
        private Label lbl22_2;
        /// <summary>
        /// Percentage inputs exist only for rows 1-5, 7-9 and 14-16, which bind to Value, and rows
        /// 20-22, which bind to Percent.
        /// </summary>
        private PercentageUpDown pud1;
        private PercentageUpDown pud2;
        private PercentageUpDown pud3;
        private PercentageUpDown pud4;
        private PercentageUpDown pud5;
        private PercentageUpDown pud7;
        private PercentageUpDown pud8;
        private PercentageUpDown pud9;
        private PercentageUpDown pud14;
        private PercentageUpDown pud15;
        private PercentageUpDown pud16;
        private PercentageUpDown pud20;
        private PercentageUpDown pud21;
        private PercentageUpDown pud22;
        /// <summary>
        /// Integer inputs bind to Days on rows 10, 11, 17, 18 and 19.
        /// </summary>
        private IntegerUpDown iud10;
        private IntegerUpDown iud11;
        private IntegerUpDown iud17;
        /// <summary>
        /// Float inputs bind to Value on rows 12, 13 and 19; row 19 pairs fud19 with iud19, so that
        /// row edits both Days and Value.
        /// </summary>
        private FloatUpDown fud12;
        private FloatUpDown fud13;
        private FloatUpDown fud19;
        private IntegerUpDown iud18;
        private IntegerUpDown iud19;

        public BalanceBuy2UnqualifiedView(Control container, ConditionText txt, BalanceBuyConditionMid condition)
            : base(container, txt, condition)
        {
            // _con is set before Init() so that any override Init reaches already sees the
            // condition; SetControlValue, GetIsEdited and UpdateCondition all dereference it
            // without a null check.
            _con = condition;
            Init();
        }

        /// <summary>
        /// Creates the group box and its 88 children (22 check boxes, 44 labels, 22 inputs) without
        /// positions, values or captions; those come later from SetControlLocation and
        /// SetControlValue.
        /// </summary>
        protected override void CreateControls()
        {
            gb = new GroupBox();
		    chk1 = new System.Windows.Forms.CheckBox();
			chk2 = new System.Windows.Forms.CheckBox();
			chk3 = new System.Windows.Forms.CheckBox();
			chk4 = new System.Windows.Forms.CheckBox();
			chk5 = new System.Windows.Forms.CheckBox();
			chk6 = new System.Windows.Forms.CheckBox();
			chk7 = new System.Windows.Forms.CheckBox();
			chk8 = new System.Windows.Forms.CheckBox();
			chk9 = new System.Windows.Forms.CheckBox();
			chk10 = new System.Windows.Forms.CheckBox();
			chk11 = new System.Windows.Forms.CheckBox();
			chk12 = new System.Windows.Forms.CheckBox();
			chk13 = new System.Windows.Forms.CheckBox();
            chk14 = new System.Windows.Forms.CheckBox();
            chk15 = new System.Windows.Forms.CheckBox();
            chk16 = new System.Windows.Forms.CheckBox();
            chk17 = new System.Windows.Forms.CheckBox();
            chk18 = new System.Windows.Forms.CheckBox();
            chk19 = new System.Windows.Forms.CheckBox();
            chk20 = new System.Windows.Forms.CheckBox();
            chk21 = new System.Windows.Forms.CheckBox();
            chk22 = new System.Windows.Forms.CheckBox();
            pud1 = new PercentageUpDown();
			pud2 = new PercentageUpDown();
			pud3 = new PercentageUpDown();
			pud4 = new PercentageUpDown();
			pud5 = new PercentageUpDown();
			pud7 = new PercentageUpDown();
			pud8 = new PercentageUpDown();
			pud9 = new PercentageUpDown();
			pud14 = new PercentageUpDown();
			pud15 = new PercentageUpDown();
			pud16 = new PercentageUpDown();
            pud20 = new PercentageUpDown();
            pud21 = new PercentageUpDown();
            pud22 = new PercentageUpDown();
            iud10 = new IntegerUpDown();
			iud11 = new IntegerUpDown();
			iud17 = new IntegerUpDown();
			fud12 = new FloatUpDown();
			fud13 = new FloatUpDown();
			iud18 = new IntegerUpDown();
            iud19 = new IntegerUpDown();
            fud19 = new FloatUpDown();
			lbl1_1 = new System.Windows.Forms.Label();
			lbl1_2 = new System.Windows.Forms.Label();
			lbl2_1 = new System.Windows.Forms.Label();
			lbl2_2 = new System.Windows.Forms.Label();
			lbl3_1 = new System.Windows.Forms.Label();
			lbl3_2 = new System.Windows.Forms.Label();
			lbl4_1 = new System.Windows.Forms.Label();
			lbl4_2 = new System.Windows.Forms.Label();
			lbl5_1 = new System.Windows.Forms.Label();
			lbl5_2 = new System.Windows.Forms.Label();
			lbl6_1 = new System.Windows.Forms.Label();
			lbl7_1 = new System.Windows.Forms.Label();
			lbl7_2 = new System.Windows.Forms.Label();
			lbl8_1 = new System.Windows.Forms.Label();
			lbl8_2 = new System.Windows.Forms.Label();
			lbl9_1 = new System.Windows.Forms.Label();
			lbl9_2 = new System.Windows.Forms.Label();
			lbl10_1 = new System.Windows.Forms.Label();
			lbl10_2 = new System.Windows.Forms.Label();
			lbl11_1 = new System.Windows.Forms.Label();
			lbl11_2 = new System.Windows.Forms.Label();
			lbl12_1 = new System.Windows.Forms.Label();
			lbl12_2 = new System.Windows.Forms.Label();
			lbl13_1 = new System.Windows.Forms.Label();
			lbl13_2 = new System.Windows.Forms.Label();
			lbl14_1 = new System.Windows.Forms.Label();
			lbl14_2 = new System.Windows.Forms.Label();
			lbl15_1 = new System.Windows.Forms.Label();
			lbl15_2 = new System.Windows.Forms.Label();
			lbl16_1 = new System.Windows.Forms.Label();
			lbl16_2 = new System.Windows.Forms.Label();
			lbl17_1 = new System.Windows.Forms.Label();
			lbl17_2 = new System.Windows.Forms.Label();
			lbl18_1 = new System.Windows.Forms.Label();
			lbl18_2 = new System.Windows.Forms.Label();
			lbl19_1 = new System.Windows.Forms.Label();
			lbl19_2 = new System.Windows.Forms.Label();
            lbl19_3 = new System.Windows.Forms.Label();
            lbl20_1 = new System.Windows.Forms.Label();
            lbl20_2 = new System.Windows.Forms.Label();
            lbl21_1 = new System.Windows.Forms.Label();
            lbl21_2 = new System.Windows.Forms.Label();
            lbl22_1 = new System.Windows.Forms.Label();
            lbl22_2 = new System.Windows.Forms.Label();

			// A child missing from this list would never be shown. The list order differs from the
			// creation order (fud13 before fud12, pud16 after them), but each control's position
			// is set explicitly in SetControlLocation.
			gb.Controls.AddRange(new System.Windows.Forms.Control[] {
			chk1, chk2, chk3, chk4, chk5, chk6, chk7, chk8, chk9,
			chk10, chk11, chk12, chk13, chk14, chk15, chk16, chk17, chk18, chk19, chk20, chk21, chk22,
			lbl1_1, lbl1_2, lbl2_1, lbl2_2, lbl3_1, lbl3_2, lbl4_1, lbl4_2, lbl5_1, lbl5_2, lbl6_1, lbl7_1,
			lbl7_2, lbl8_1, lbl8_2, lbl9_1, lbl9_2, lbl10_1, lbl10_2, lbl11_1, lbl11_2, lbl12_1, lbl12_2,
			lbl13_1, lbl13_2, lbl14_1, lbl14_2, lbl15_1, lbl15_2, lbl16_1, lbl16_2, lbl17_1, lbl17_2,
			lbl18_1, lbl18_2, lbl19_1, lbl19_2, lbl19_3, lbl20_1, lbl20_2, lbl21_1, lbl21_2, lbl22_1, lbl22_2,
            pud1, pud2, pud3, pud4, pud5, pud7, pud8, pud9, pud14, pud15, iud10, iud11, fud13, fud12, pud16,
			iud17, iud18, iud19, fud19, pud20, pud21, pud22});

			// Only the group box goes into the container; the row controls reach the screen
			// through it.
			ViewContainer.Controls.Add(gb);
        }

        /// <summary>
        /// Reports whether any control differs from _con, checking the same 44 pairs that
        /// SetControlValue and UpdateCondition copy: 22 Use flags and 22 inputs. Row 6 is compared
        /// only on Use, and row 19 on both Days and Value.
        /// </summary>
        protected override bool GetIsEdited()
        {
            // The || chain stops at the first difference: toggling only chk3 makes chk3.Checked !=
            // Un3.Use true, and the comparisons after it are skipped. A field left out of this
            // chain is ignored when deciding whether the view was edited.
            return chk1.Checked != _con.Un1.Use ||
            chk2.Checked != _con.Un2.Use ||
            chk3.Checked != _con.Un3.Use ||
            chk4.Checked != _con.Un4.Use ||
            chk5.Checked != _con.Un5.Use ||
            chk6.Checked != _con.Un6.Use ||
            chk7.Checked != _con.Un7.Use ||
            chk8.Checked != _con.Un8.Use ||
            chk9.Checked != _con.Un9.Use ||
            chk10.Checked != _con.Un10.Use ||
            chk11.Checked != _con.Un11.Use ||
            chk12.Checked != _con.Un12.Use ||
            chk13.Checked != _con.Un13.Use ||
            chk14.Checked != _con.Un14.Use ||
            chk15.Checked != _con.Un15.Use ||
            chk16.Checked != _con.Un16.Use ||
            chk17.Checked != _con.Un17.Use ||
            chk18.Checked != _con.Un18.Use ||
            chk19.Checked != _con.Un19.Use ||
            chk20.Checked != _con.Un20.Use ||
            chk21.Checked != _con.Un21.Use ||
            chk22.Checked != _con.Un22.Use ||
            pud1.Value != _con.Un1.Value ||
            pud2.Value != _con.Un2.Value ||
            pud3.Value != _con.Un3.Value ||
            pud4.Value != _con.Un4.Value ||
            pud5.Value != _con.Un5.Value ||
            pud7.Value != _con.Un7.Value ||
            pud8.Value != _con.Un8.Value ||
            pud9.Value != _con.Un9.Value ||
            pud20.Value != _con.Un20.Percent ||
            pud21.Value != _con.Un21.Percent ||
            pud22.Value != _con.Un22.Percent ||
            iud10.Value != _con.Un10.Days ||
            iud11.Value != _con.Un11.Days
			|| fud12.Value != _con.Un12.Value
			|| fud13.Value != _con.Un13.Value
            || fud19.Value != _con.Un19.Value
			|| pud14.Value != _con.Un14.Value
			|| pud15.Value != _con.Un15.Value
            || pud16.Value != _con.Un16.Value
			|| iud17.Value != _con.Un17.Days
			|| iud18.Value != _con.Un18.Days
			|| iud19.Value != _con.Un19.Days;
        }

        /// <summary>
        /// Lays the rows out top to bottom as a chain: each row's check box is anchored to the last
        /// label of the row above, then its captions and inputs are placed one after another inside
        /// gb.
        /// </summary>
        protected override void SetControlLocation()
        {
            // The box spans the container minus a side margin on each side; for example, a
            // 600-wide container with SideMargin 8 gives 584. The width is set before any row is
            // placed.
            gb.Width = ViewContainer.Width - SideMargin * 2;
            // chk1 has no row above it, so its anchor is null.
            SetCheckBoxBound(chk1, null);
			// Inserting or removing a row means re-pointing the next SetCheckBoxBound at the new
			// row's last label; otherwise the rows below stay anchored to the wrong control.
			SetLabelBounds(lbl1_1, chk1, gb);
			SetInputControlLocation(pud1, lbl1_1, gb);
			SetLabelBounds(lbl1_2, pud1, gb);
			//1
			SetCheckBoxBound(chk2, lbl1_2);
			SetLabelBounds(lbl2_1, chk2, gb);
			SetInputControlLocation(pud2, lbl2_1, gb);
			SetLabelBounds(lbl2_2, pud2, gb);
			// 2
			SetCheckBoxBound(chk3, lbl2_2);
			SetLabelBounds(lbl3_1, chk3, gb);
			SetInputControlLocation(pud3, lbl3_1, gb);
			SetLabelBounds(lbl3_2, pud3, gb);
			// 3
			SetCheckBoxBound(chk4, lbl3_2);
			SetLabelBounds(lbl4_1, chk4, gb);
			SetInputControlLocation(pud4, lbl4_1, gb);
			SetLabelBounds(lbl4_2, pud4, gb);
			// 4
			SetCheckBoxBound(chk5, lbl4_2);
			SetLabelBounds(lbl5_1, chk5, gb);
			SetInputControlLocation(pud5, lbl5_1, gb);
			SetLabelBounds(lbl5_2, pud5, gb);
			// 5
			SetCheckBoxBound(chk6, lbl5_2);
			// Row 6 has no input, so it ends at lbl6_1, and chk7 anchors to that label rather than
			// to a _2 label.
			SetLabelBounds(lbl6_1, chk6, gb);
			// 6
			SetCheckBoxBound(chk7, lbl6_1);
			SetLabelBounds(lbl7_1, chk7, gb);
			SetInputControlLocation(pud7, lbl7_1, gb);
			SetLabelBounds(lbl7_2, pud7, gb);
			// 7
			SetCheckBoxBound(chk8, lbl7_2);
			SetLabelBounds(lbl8_1, chk8, gb);
			SetInputControlLocation(pud8, lbl8_1, gb);
			SetLabelBounds(lbl8_2, pud8, gb);
			// 8
			SetCheckBoxBound(chk9, lbl8_2);
			SetLabelBounds(lbl9_1, chk9, gb);
			SetInputControlLocation(pud9, lbl9_1, gb);
			SetLabelBounds(lbl9_2, pud9, gb);
			// 9
			SetCheckBoxBound(chk10, lbl9_2);
			SetLabelBounds(lbl10_1, chk10, gb);
			SetInputControlLocation(iud10, lbl10_1, gb);
			SetLabelBounds(lbl10_2, iud10, gb);
			// 10
			SetCheckBoxBound(chk11, lbl10_2);
			SetLabelBounds(lbl11_1, chk11, gb);
			SetInputControlLocation(iud11, lbl11_1, gb);
			SetLabelBounds(lbl11_2, iud11, gb);
			// 11
			SetCheckBoxBound(chk12, lbl11_2);
			SetLabelBounds(lbl12_1, chk12, gb);
			SetInputControlLocation(fud12, lbl12_1, gb);
			SetLabelBounds(lbl12_2, fud12, gb);
			// 12
			SetCheckBoxBound(chk13, lbl12_2);
			SetLabelBounds(lbl13_1, chk13, gb);
			SetInputControlLocation(fud13, lbl13_1, gb);
			SetLabelBounds(lbl13_2, fud13, gb);
			// 13
			SetCheckBoxBound(chk14, lbl13_2);
			SetLabelBounds(lbl14_1, chk14, gb);
			SetInputControlLocation(pud14, lbl14_1, gb);
			SetLabelBounds(lbl14_2, pud14, gb);
			// 14
			SetCheckBoxBound(chk15, lbl14_2);
			SetLabelBounds(lbl15_1, chk15, gb);
			SetInputControlLocation(pud15, lbl15_1, gb);
			SetLabelBounds(lbl15_2, pud15, gb);
			// 15
			SetCheckBoxBound(chk16, lbl15_2);
			SetLabelBounds(lbl16_1, chk16, gb);
			SetInputControlLocation(pud16, lbl16_1, gb);
			SetLabelBounds(lbl16_2, pud16, gb);
			// 16
			SetCheckBoxBound(chk17, lbl16_2);
			SetLabelBounds(lbl17_1, chk17, gb);
			SetInputControlLocation(iud17, lbl17_1, gb);
			SetLabelBounds(lbl17_2, iud17, gb);
			// 17
			SetCheckBoxBound(chk18, lbl17_2);
			SetLabelBounds(lbl18_1, chk18, gb);
			SetInputControlLocation(iud18, lbl18_1, gb);
			SetLabelBounds(lbl18_2, iud18, gb);
			// 18
			SetCheckBoxBound(chk19, lbl18_2);
			// Row 19 places two inputs on one line: iud19 after lbl19_1, then fud19 after lbl19_2.
			// The row ends with lbl19_3, which is what chk20 anchors to.
			SetLabelBounds(lbl19_1, chk19, gb);
			SetInputControlLocation(iud19, lbl19_1, gb);
			SetLabelBounds(lbl19_2, iud19, gb);
			SetInputControlLocation(fud19, lbl19_2, gb);
			SetLabelBounds(lbl19_3, fud19, gb);
			// 19
			SetCheckBoxBound(chk20, lbl19_3);
			SetLabelBounds(lbl20_1, chk20, gb);
			SetInputControlLocation(pud20, lbl20_1, gb);
			SetLabelBounds(lbl20_2, pud20, gb);
			// 20
			SetCheckBoxBound(chk21, lbl20_2);
			SetLabelBounds(lbl21_1, chk21, gb);
			SetInputControlLocation(pud21, lbl21_1, gb);
			SetLabelBounds(lbl21_2, pud21, gb);
			// 21
			SetCheckBoxBound(chk22, lbl21_2);
			SetLabelBounds(lbl22_1, chk22, gb);
			SetInputControlLocation(pud22, lbl22_1, gb);
			// lbl22_2 ends the chain; the box's height is then taken from its Bottom plus three
			// vertical margins, keeping gb.Top and the width computed at the start.
			SetLabelBounds(lbl22_2, pud22, gb);

            // 22
			gb.SetBounds(SideMargin, gb.Top, gb.Width, lbl22_2.Bottom + VerticalMargin * 3);
		}

		/// <summary>
		/// Loads the condition's values into the controls, then assigns every caption from
		/// Texts.Unqualified.
		/// </summary>
		protected override void SetControlValue()
		{
            // Use flags are copied for all 22 rows, including row 6, whose Use is its only
            // setting.
            chk1.Checked = _con.Un1.Use;
			chk2.Checked = _con.Un2.Use;
			chk3.Checked = _con.Un3.Use;
			chk4.Checked = _con.Un4.Use;
			chk5.Checked = _con.Un5.Use;
			chk6.Checked = _con.Un6.Use;
			chk7.Checked = _con.Un7.Use;
			chk8.Checked = _con.Un8.Use;
			chk9.Checked = _con.Un9.Use;
			chk10.Checked = _con.Un10.Use;
			chk11.Checked = _con.Un11.Use;
			chk12.Checked = _con.Un12.Use;
			chk13.Checked = _con.Un13.Use;
			chk14.Checked = _con.Un14.Use;
			chk15.Checked = _con.Un15.Use;
            chk16.Checked = _con.Un16.Use;
            chk17.Checked = _con.Un17.Use;
			chk18.Checked = _con.Un18.Use;
			chk19.Checked = _con.Un19.Use;
            chk20.Checked = _con.Un20.Use;
            chk21.Checked = _con.Un21.Use;
            chk22.Checked = _con.Un22.Use;
            // Each input is loaded from the field matching its kind: percentage inputs from Value,
            // or from Percent on rows 20-22; integer inputs from Days; float inputs from Value.
            pud1.Value = _con.Un1.Value;
			pud2.Value = _con.Un2.Value;
			pud3.Value = _con.Un3.Value;
			pud4.Value = _con.Un4.Value;
			pud5.Value = _con.Un5.Value;
			pud7.Value = _con.Un7.Value;
			pud8.Value = _con.Un8.Value;
			pud9.Value = _con.Un9.Value;
			pud14.Value = _con.Un14.Value;
			pud15.Value = _con.Un15.Value;
            pud16.Value = _con.Un16.Value;
            pud20.Value = _con.Un20.Percent;
            pud21.Value = _con.Un21.Percent;
            pud22.Value = _con.Un22.Percent;
            iud10.Value = _con.Un10.Days;
            iud11.Value = _con.Un11.Days;
            fud12.Value = _con.Un12.Value;
            fud13.Value = _con.Un13.Value;
            iud17.Value = _con.Un17.Days;
            iud18.Value = _con.Un18.Days;
            iud19.Value = _con.Un19.Days;
            fud19.Value = _con.Un19.Value;

            // Captions consume Texts.Unqualified in row order, three per row (check box, leading
            // label, trailing label), so indices run from 0 to 65 and the array needs at least 66
            // entries.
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
			// Row 6 takes only two captions (15 and 16), so row 7 starts at 17 instead of 18, and
			// rows 7-18 each sit one index lower than a plain three-per-row count.
			chk6.Text = Texts.Unqualified[15];
			lbl6_1.Text = Texts.Unqualified[16];
			chk7.Text = Texts.Unqualified[17];
			lbl7_1.Text = Texts.Unqualified[18];
			lbl7_2.Text = Texts.Unqualified[19];
			chk8.Text = Texts.Unqualified[20];
			lbl8_1.Text = Texts.Unqualified[21];
			lbl8_2.Text = Texts.Unqualified[22];
			chk9.Text = Texts.Unqualified[23];
			lbl9_1.Text = Texts.Unqualified[24];
			lbl9_2.Text = Texts.Unqualified[25];
			chk10.Text = Texts.Unqualified[26];
			lbl10_1.Text = Texts.Unqualified[27];
			lbl10_2.Text = Texts.Unqualified[28];
			chk11.Text = Texts.Unqualified[29];
			lbl11_1.Text = Texts.Unqualified[30];
			lbl11_2.Text = Texts.Unqualified[31];
			chk12.Text = Texts.Unqualified[32];
			lbl12_1.Text = Texts.Unqualified[33];
			lbl12_2.Text = Texts.Unqualified[34];
			chk13.Text = Texts.Unqualified[35];
			lbl13_1.Text = Texts.Unqualified[36];
			lbl13_2.Text = Texts.Unqualified[37];
			chk14.Text = Texts.Unqualified[38];
			lbl14_1.Text = Texts.Unqualified[39];
			lbl14_2.Text = Texts.Unqualified[40];
			chk15.Text = Texts.Unqualified[41];
			lbl15_1.Text = Texts.Unqualified[42];
			lbl15_2.Text = Texts.Unqualified[43];
			chk16.Text = Texts.Unqualified[44];
			lbl16_1.Text = Texts.Unqualified[45];
			lbl16_2.Text = Texts.Unqualified[46];
			chk17.Text = Texts.Unqualified[47];
			lbl17_1.Text = Texts.Unqualified[48];
			lbl17_2.Text = Texts.Unqualified[49];
			chk18.Text = Texts.Unqualified[50];
			lbl18_1.Text = Texts.Unqualified[51];
			lbl18_2.Text = Texts.Unqualified[52];
			// Row 19 takes four captions (53 to 56), which brings rows 20-22 back in step with
			// three per row: row 20 starts at 57, which is 19 × 3.
			chk19.Text = Texts.Unqualified[53];
			lbl19_1.Text = Texts.Unqualified[54];
			lbl19_2.Text = Texts.Unqualified[55];
            lbl19_3.Text = Texts.Unqualified[56];
            chk20.Text = Texts.Unqualified[57];
            lbl20_1.Text = Texts.Unqualified[58];
            lbl20_2.Text = Texts.Unqualified[59];
            chk21.Text = Texts.Unqualified[60];
            lbl21_1.Text = Texts.Unqualified[61];
            lbl21_2.Text = Texts.Unqualified[62];
            chk22.Text = Texts.Unqualified[63];
            lbl22_1.Text = Texts.Unqualified[64];
            lbl22_2.Text = Texts.Unqualified[65];
        }

        /// <summary>
        /// Marks this view as the Unqualified mode through the inherited ViewMode.
        /// </summary>
        protected override void SetViewMode()
        {
            ViewMode = ConditionViewMode.Unqualified;
        }

        /// <summary>
        /// Writes every control back into _con even when GetIsEdited would return false. Its pairs
        /// mirror SetControlValue and GetIsEdited, so a row added or changed in one must be changed
        /// in all three.
        /// </summary>
        public override void UpdateCondition()
        {
            // All 22 Use flags are written first; for row 6, this is the only value the view
            // stores.
            _con.Un1.Use = chk1.Checked;
            _con.Un2.Use = chk2.Checked;
            _con.Un3.Use = chk3.Checked;
            _con.Un4.Use = chk4.Checked;
            _con.Un5.Use = chk5.Checked;
            _con.Un6.Use = chk6.Checked;
            _con.Un7.Use = chk7.Checked;
            _con.Un8.Use = chk8.Checked;
            _con.Un9.Use = chk9.Checked;
            _con.Un10.Use = chk10.Checked;
            _con.Un11.Use = chk11.Checked;
            _con.Un12.Use = chk12.Checked;
            _con.Un13.Use = chk13.Checked;
            _con.Un14.Use = chk14.Checked;
            _con.Un15.Use = chk15.Checked;
            _con.Un16.Use = chk16.Checked;
            _con.Un17.Use = chk17.Checked;
            _con.Un18.Use = chk18.Checked;
            _con.Un19.Use = chk19.Checked;
            _con.Un20.Use = chk20.Checked;
            _con.Un21.Use = chk21.Checked;
            _con.Un22.Use = chk22.Checked;

            // Each input writes to the field it was loaded from, with each line targeting a
            // different member, although the statement order differs from SetControlValue.
            _con.Un1.Value = pud1.Value;
            _con.Un2.Value = pud2.Value;
            _con.Un3.Value = pud3.Value;
            _con.Un4.Value = pud4.Value;
            _con.Un5.Value = pud5.Value;
            _con.Un7.Value = pud7.Value;
            _con.Un8.Value = pud8.Value;
            _con.Un9.Value = pud9.Value;
            _con.Un12.Value = fud12.Value;
            _con.Un14.Value = pud14.Value;
            _con.Un15.Value = pud15.Value;
            _con.Un16.Value = pud16.Value;
            _con.Un17.Days = iud17.Value;
            _con.Un18.Days = iud18.Value;
            _con.Un10.Days = iud10.Value;
            _con.Un11.Days = iud11.Value;
            _con.Un13.Value = fud13.Value;
            // Row 19 is the only row written twice: Days from iud19 and Value from fud19.
            _con.Un19.Days = iud19.Value;
            _con.Un19.Value = fud19.Value;
            // Rows 20-22 write Percent, not Value, matching the fields read in SetControlValue and
            // compared in GetIsEdited.
            _con.Un20.Percent = pud20.Value;
            _con.Un21.Percent = pud21.Value;
            _con.Un22.Percent = pud22.Value;
        }
    }
}

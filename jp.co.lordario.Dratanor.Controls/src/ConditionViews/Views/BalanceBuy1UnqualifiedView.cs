/*
 * Edits the twenty unqualified rules of a BalanceBuyCondition through a group box with one row per
 * rule. Each row has a checkbox for the rule's Use flag and, for every rule except 7 and 10, a
 * number box bound to either Value (percentage) or Days (integer). The constructor keeps the
 * condition in _con. CreateControls builds the controls, SetControlLocation chains the rows so
 * each starts after the last control of the row before, and SetControlValue loads the condition
 * and captions. GetIsEdited compares the controls with the condition, and UpdateCondition writes
 * them back. Loading, comparing and saving all use the same control-to-property pairing, so a
 * change to one row must be made in each of them.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
    /// <summary>
    /// A ConditionViewBase subclass whose mode is Unqualified. The base receives the container,
    /// caption text and condition, and this class supplies the overrides for control creation,
    /// layout, loading, change detection and saving.
    /// </summary>
    public class BalanceBuy1UnqualifiedView : ConditionViewBase
    {
        /// <summary>
        /// The same condition object handed to the base constructor. SetControlValue and
        /// GetIsEdited read it, and UpdateCondition writes into it.
        /// </summary>
        private BalanceBuyCondition _con;
        /// <summary>
        /// One checkbox per rule, twenty in all; chkN always pairs with _con.UnN.Use in every load,
        /// compare and save step.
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
        private GroupBox gb;
        /// <summary>
        /// Captions: lblN_1 follows checkbox N and lblN_2 follows its number box. Rows 7 and 10
        /// have only lblN_1 because they have no number box, and row 20 has only lbl20_1, placed
        /// after iud20. That gives 37 labels.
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
        private Label lbl6_2;
        private Label lbl7_1;
        private Label lbl8_1;
        private Label lbl8_2;
        private Label lbl9_1;
        private Label lbl9_2;
        private Label lbl10_1;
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
        private Label lbl20_1;
        /// <summary>
        /// pudN edits _con.UnN.Value for the twelve rules 1-6, 9 and 15-19.
        /// </summary>
        private PercentageUpDown pud1;
        private PercentageUpDown pud2;
        private PercentageUpDown pud3;
        private PercentageUpDown pud4;
        private PercentageUpDown pud5;
        private PercentageUpDown pud6;
        private PercentageUpDown pud9;
        private PercentageUpDown pud15;
        private PercentageUpDown pud16;
        private PercentageUpDown pud17;
        private PercentageUpDown pud18;
        private PercentageUpDown pud19;
        /// <summary>
        /// iudN edits _con.UnN.Days for the six rules 8, 11-14 and 20. No rule has both a pud and
        /// an iud.
        /// </summary>
        private IntegerUpDown iud8;
        private IntegerUpDown iud11;
        private IntegerUpDown iud12;
        private IntegerUpDown iud13;
        private IntegerUpDown iud14;
        private IntegerUpDown iud20;

        public BalanceBuy1UnqualifiedView(Control container, ConditionText txt, BalanceBuyCondition condition) : base(container, txt, condition)
        {
            // _con is set before Init() so that anything Init reaches that reads _con finds the
            // condition rather than null.
            _con = condition;
            Init();
        }

        /// <summary>
        /// Builds the view's controls. Their values and captions come later from SetControlValue
        /// and their positions from SetControlLocation.
        /// </summary>
        protected override void CreateControls()
        {
            // Every field is instantiated here and the other overrides use them without null
            // checks, so a control added to the class needs a matching line here.
            gb = new GroupBox();
            chk1 = new CheckBox();
            chk2 = new CheckBox();
            chk3 = new CheckBox();
            chk4 = new CheckBox();
            chk5 = new CheckBox();
            chk6 = new CheckBox();
            chk7 = new CheckBox();
            chk8 = new CheckBox();
            chk9 = new CheckBox();
            chk10 = new CheckBox();
            chk11 = new CheckBox();
            chk12 = new CheckBox();
            chk13 = new CheckBox();
            chk14 = new CheckBox();
            chk15 = new CheckBox();
            chk16 = new CheckBox();
            chk17 = new CheckBox();
            chk18 = new CheckBox();
            chk19 = new CheckBox();
            chk20 = new CheckBox();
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
            lbl8_1 = new Label();
            lbl8_2 = new Label();
            lbl9_1 = new Label();
            lbl9_2 = new Label();
            lbl10_1 = new Label();
            lbl11_1 = new Label();
            lbl11_2 = new Label();
            lbl12_1 = new Label();
            lbl12_2 = new Label();
            lbl13_1 = new Label();
            lbl13_2 = new Label();
            lbl14_1 = new Label();
            lbl14_2 = new Label();
            lbl15_1 = new Label();
            lbl15_2 = new Label();
            lbl16_1 = new Label();
            lbl16_2 = new Label();
            lbl17_1 = new Label();
            lbl17_2 = new Label();
            lbl18_1 = new Label();
            lbl18_2 = new Label();
            lbl19_1 = new Label();
            lbl19_2 = new Label();
            lbl20_1 = new Label();
            pud1 = new PercentageUpDown();
            pud2 = new PercentageUpDown();
            pud3 = new PercentageUpDown();
            pud4 = new PercentageUpDown();
            pud5 = new PercentageUpDown();
            pud6 = new PercentageUpDown();
            pud9 = new PercentageUpDown();
            pud15 = new PercentageUpDown();
            pud16 = new PercentageUpDown();
            pud17 = new PercentageUpDown();
            pud18 = new PercentageUpDown();
            pud19 = new PercentageUpDown();
            iud8 = new IntegerUpDown();
            iud11 = new IntegerUpDown();
            iud12 = new IntegerUpDown();
            iud13 = new IntegerUpDown();
            iud14 = new IntegerUpDown();
            iud20 = new IntegerUpDown();

            // Adding order into gb is checkboxes, then number boxes, then labels. Positions are
            // assigned afterwards in SetControlLocation, not by this order.
            gb.Controls.AddRange(new Control[]
                                     {
                                         chk1, chk2, chk3, chk4, chk5, chk6, chk7, chk8, chk9, chk10, chk11, chk12,
                                         chk13, chk14, chk15, chk16, chk17, chk18, chk19, chk20
                                     });
            // Eighteen number boxes are added, one for each rule except 7 and 10.
            gb.Controls.AddRange(new Control[]
                                     {
                                         pud1, pud2, pud3, pud4, pud5, pud6,iud8, pud9, iud11, iud12, iud13, iud14, pud15,
                                         pud16, pud17, pud18, pud19, iud20
                                     });
            // Labels go in row by row; rows 7, 10 and 20 add a single label each.
            gb.Controls.AddRange(new Control[] { lbl1_1, lbl1_2 });
            gb.Controls.AddRange(new Control[] { lbl2_1, lbl2_2 });
            gb.Controls.AddRange(new Control[] { lbl3_1, lbl3_2 });
            gb.Controls.AddRange(new Control[] { lbl4_1, lbl4_2 });
            gb.Controls.AddRange(new Control[] { lbl5_1, lbl5_2 });
            gb.Controls.AddRange(new Control[] { lbl6_1, lbl6_2 });
            gb.Controls.AddRange(new Control[] { lbl7_1 });
            gb.Controls.AddRange(new Control[] { lbl8_1, lbl8_2 });
            gb.Controls.AddRange(new Control[] { lbl9_1, lbl9_2 });
            gb.Controls.AddRange(new Control[] { lbl10_1 });
            gb.Controls.AddRange(new Control[] { lbl11_1, lbl11_2 });
            gb.Controls.AddRange(new Control[] { lbl12_1, lbl12_2 });
            gb.Controls.AddRange(new Control[] { lbl13_1, lbl13_2 });
            gb.Controls.AddRange(new Control[] { lbl14_1, lbl14_2 });
            gb.Controls.AddRange(new Control[] { lbl15_1, lbl15_2 });
            gb.Controls.AddRange(new Control[] { lbl16_1, lbl16_2 });
            gb.Controls.AddRange(new Control[] { lbl17_1, lbl17_2 });
            gb.Controls.AddRange(new Control[] { lbl18_1, lbl18_2 });
            gb.Controls.AddRange(new Control[] { lbl19_1, lbl19_2 });
            gb.Controls.AddRange(new Control[] { lbl20_1 });

            // Only the group box is attached to ViewContainer. Every other control is a child of
            // gb, so its coordinates are relative to gb.
            ViewContainer.Controls.Add(gb);
        }

        /// <summary>
        /// Returns true when any control differs from the condition, and false only if all 38 pairs
        /// match. The order of the terms does not affect the result. Rules 7 and 10 are compared on
        /// Use only because they have no number box. Example: with Un8.Days at 5 and iud8 showing
        /// 7, the result is true even if every checkbox matches.
        /// </summary>
        protected override bool GetIsEdited()
        {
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
                pud1.Value != _con.Un1.Value ||
                pud2.Value != _con.Un2.Value ||
                pud3.Value != _con.Un3.Value ||
                pud4.Value != _con.Un4.Value ||
                pud5.Value != _con.Un5.Value ||
                pud6.Value != _con.Un6.Value ||
                iud8.Value != _con.Un8.Days ||
                pud9.Value != _con.Un9.Value ||
                pud15.Value != _con.Un15.Value ||
                pud16.Value != _con.Un16.Value ||
                pud17.Value != _con.Un17.Value ||
                iud11.Value != _con.Un11.Days ||
                iud12.Value != _con.Un12.Days ||
                iud13.Value != _con.Un13.Days ||
                iud14.Value != _con.Un14.Days ||
                pud18.Value != _con.Un18.Value ||
                pud19.Value != _con.Un19.Value ||
                iud20.Value != _con.Un20.Days;

        }

        /// <summary>
        /// Lays the rows out as one chain. Each checkbox is given the last control of the previous
        /// row, and its label, number box and trailing label follow, each given the control placed
        /// by the call before. Because every call refers to the preceding one, moving a line would
        /// anchor a control to one whose bounds are not yet set for this layout pass.
        /// </summary>
        protected override void SetControlLocation()
        {
            // gb spans the container minus SideMargin on each side. With a container width of 400
            // and SideMargin 8 it becomes 384; the SetBounds call at the end keeps that width and
            // puts the left edge at SideMargin.
            gb.Width = ViewContainer.Width - SideMargin * 2;
            // The first checkbox has no preceding control, so null is passed as its anchor.
            SetCheckBoxBound(chk1, null);
            SetLabelBounds(lbl1_1, chk1, gb);
            SetInputControlLocation(pud1, lbl1_1, gb);
            SetLabelBounds(lbl1_2, pud1, gb);
            SetCheckBoxBound(chk2, lbl1_2);
            SetLabelBounds(lbl2_1, chk2, gb);
            SetInputControlLocation(pud2, lbl2_1, gb);
            SetLabelBounds(lbl2_2, pud2, gb);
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
            SetInputControlLocation(pud5, lbl5_1, gb);
            SetLabelBounds(lbl5_2, pud5, gb);
            SetCheckBoxBound(chk6, lbl5_2);
            SetLabelBounds(lbl6_1, chk6, gb);
            SetInputControlLocation(pud6, lbl6_1, gb);
            SetLabelBounds(lbl6_2, pud6, gb);
            // Row 7 has no number box: chk7 follows lbl6_2 and lbl7_1 ends the row, so chk8
            // anchors to lbl7_1.
            SetCheckBoxBound(chk7, lbl6_2);
            SetLabelBounds(lbl7_1, chk7, gb);
            SetCheckBoxBound(chk8, lbl7_1);
            SetLabelBounds(lbl8_1, chk8, gb);
            SetInputControlLocation(iud8, lbl8_1, gb);
            SetLabelBounds(lbl8_2, iud8, gb);
            SetCheckBoxBound(chk9, lbl8_2);
            SetLabelBounds(lbl9_1, chk9, gb);
            SetInputControlLocation(pud9, lbl9_1, gb);
            SetLabelBounds(lbl9_2, pud9, gb);
            // Row 10 is likewise a checkbox plus one label, so chk11 anchors to lbl10_1.
            SetCheckBoxBound(chk10, lbl9_2);
            SetLabelBounds(lbl10_1, chk10, gb);
            SetCheckBoxBound(chk11, lbl10_1);
            SetLabelBounds(lbl11_1, chk11, gb);
            SetInputControlLocation(iud11, lbl11_1, gb);
            SetLabelBounds(lbl11_2, iud11, gb);
            SetCheckBoxBound(chk12, lbl11_2);
            SetLabelBounds(lbl12_1, chk12, gb);
            SetInputControlLocation(iud12, lbl12_1, gb);
            SetLabelBounds(lbl12_2, iud12, gb);
            SetCheckBoxBound(chk13, lbl12_2);
            SetLabelBounds(lbl13_1, chk13, gb);
            SetInputControlLocation(iud13, lbl13_1, gb);
            SetLabelBounds(lbl13_2, iud13, gb);
            SetCheckBoxBound(chk14, lbl13_2);
            SetLabelBounds(lbl14_1, chk14, gb);
            SetInputControlLocation(iud14, lbl14_1, gb);
            SetLabelBounds(lbl14_2, iud14, gb);
            SetCheckBoxBound(chk15, lbl14_2);
            SetLabelBounds(lbl15_1, chk15, gb);
            SetInputControlLocation(pud15, lbl15_1, gb);
            SetLabelBounds(lbl15_2, pud15, gb);
            SetCheckBoxBound(chk16, lbl15_2);
            SetLabelBounds(lbl16_1, chk16, gb);
            SetInputControlLocation(pud16, lbl16_1, gb);
            SetLabelBounds(lbl16_2, pud16, gb);
            SetCheckBoxBound(chk17, lbl16_2);
            SetLabelBounds(lbl17_1, chk17, gb);
            SetInputControlLocation(pud17, lbl17_1, gb);
            SetLabelBounds(lbl17_2, pud17, gb);
            SetCheckBoxBound(chk18, lbl17_2);
            SetLabelBounds(lbl18_1, chk18, gb);
            SetInputControlLocation(pud18, lbl18_1, gb);
            SetLabelBounds(lbl18_2, pud18, gb);
            SetCheckBoxBound(chk19, lbl18_2);
            SetLabelBounds(lbl19_1, chk19, gb);
            SetInputControlLocation(pud19, lbl19_1, gb);
            SetLabelBounds(lbl19_2, pud19, gb);
            SetCheckBoxBound(chk20, lbl19_2);
            // Row 20 has no leading label: iud20 sits right after chk20, and lbl20_1 closes both
            // the row and the whole chain.
            SetInputControlLocation(iud20, chk20, gb);
            SetLabelBounds(lbl20_1, iud20, gb);

            // The height is taken from the last label, so a row added after row 20 must replace
            // lbl20_1 here or it is cut off below gb. Example: lbl20_1.Bottom of 600 with
            // VerticalMargin 4 gives a height of 612; gb.Top is left as it was.
            gb.SetBounds(SideMargin, gb.Top, gb.Width, lbl20_1.Bottom + VerticalMargin*3);
        }

        /// <summary>
        /// Loads the condition into the controls first, then sets every caption from
        /// Texts.Unqualified.
        /// </summary>
        protected override void SetControlValue()
        {
            // Each rule's Use flag goes to its checkbox. The number boxes follow, with Value going
            // into pudN and Days into iudN; rules 7 and 10 have no box to fill.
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
            pud1.Value = _con.Un1.Value;
            pud2.Value = _con.Un2.Value;
            pud3.Value = _con.Un3.Value;
            pud4.Value = _con.Un4.Value;
            pud5.Value = _con.Un5.Value;
            pud6.Value = _con.Un6.Value;
            // iud8 sits among the percentage lines here, but the pairing is by rule number, not by
            // position in this list.
            iud8.Value = _con.Un8.Days;
            pud9.Value = _con.Un9.Value;
            pud15.Value = _con.Un15.Value;
            pud16.Value = _con.Un16.Value;
            pud17.Value = _con.Un17.Value;
            iud11.Value = _con.Un11.Days;
            iud12.Value = _con.Un12.Days;
            iud13.Value = _con.Un13.Days;
            iud14.Value = _con.Un14.Days;
            pud18.Value = _con.Un18.Value;
            pud19.Value = _con.Un19.Value;
            iud20.Value = _con.Un20.Days;

            // Captions are read as one flat list. Each full row takes three entries (checkbox,
            // lblN_1, lblN_2), rows 7, 10 and 20 take two, giving 57 entries at indices 0 to 56.
            // Example: row 7 uses 18 and 19, so row 8 starts at 20 rather than 21. Adding or
            // removing a caption shifts every later index.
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
            chk8.Text = Texts.Unqualified[20];
            lbl8_1.Text = Texts.Unqualified[21];
            lbl8_2.Text = Texts.Unqualified[22];
            chk9.Text = Texts.Unqualified[23];
            lbl9_1.Text = Texts.Unqualified[24];
            lbl9_2.Text = Texts.Unqualified[25];
            chk10.Text = Texts.Unqualified[26];
            lbl10_1.Text = Texts.Unqualified[27];
            chk11.Text = Texts.Unqualified[28];
            lbl11_1.Text = Texts.Unqualified[29];
            lbl11_2.Text = Texts.Unqualified[30];
            chk12.Text = Texts.Unqualified[31];
            lbl12_1.Text = Texts.Unqualified[32];
            lbl12_2.Text = Texts.Unqualified[33];
            chk13.Text = Texts.Unqualified[34];
            lbl13_1.Text = Texts.Unqualified[35];
            lbl13_2.Text = Texts.Unqualified[36];
            chk14.Text = Texts.Unqualified[37];
            lbl14_1.Text = Texts.Unqualified[38];
            lbl14_2.Text = Texts.Unqualified[39];
            chk15.Text = Texts.Unqualified[40];
            lbl15_1.Text = Texts.Unqualified[41];
            lbl15_2.Text = Texts.Unqualified[42];
            chk16.Text = Texts.Unqualified[43];
            lbl16_1.Text = Texts.Unqualified[44];
            lbl16_2.Text = Texts.Unqualified[45];
            chk17.Text = Texts.Unqualified[46];
            lbl17_1.Text = Texts.Unqualified[47];
            lbl17_2.Text = Texts.Unqualified[48];
            chk18.Text = Texts.Unqualified[49];
            lbl18_1.Text = Texts.Unqualified[50];
            lbl18_2.Text = Texts.Unqualified[51];
            chk19.Text = Texts.Unqualified[52];
            lbl19_1.Text = Texts.Unqualified[53];
            lbl19_2.Text = Texts.Unqualified[54];
            chk20.Text = Texts.Unqualified[55];
            lbl20_1.Text = Texts.Unqualified[56];
        }

        protected override void SetViewMode()
        {
            // Reports this view's mode as ConditionViewMode.Unqualified through the inherited
            // ViewMode member.
            ViewMode = ConditionViewMode.Unqualified;
        }

        /// <summary>
        /// Writes every control back into _con, mirroring SetControlValue; unlike the other
        /// overrides it is public. If each property keeps the value assigned to it, GetIsEdited
        /// returns false afterwards until a control changes again.
        /// </summary>
        public override void UpdateCondition()
        {
            // Use flags are written for all twenty rules, including 7 and 10, which have no number
            // to store.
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
            // Only the property a rule's box edits is written: Value from a PercentageUpDown, Days
            // from an IntegerUpDown. Rules 7 and 10 get nothing beyond Use.
            _con.Un1.Value = pud1.Value;
            _con.Un2.Value = pud2.Value;
            _con.Un3.Value = pud3.Value;
            _con.Un4.Value = pud4.Value;
            _con.Un5.Value = pud5.Value;
            _con.Un6.Value = pud6.Value;
            _con.Un8.Days = iud8.Value;
            _con.Un9.Value = pud9.Value;
            _con.Un15.Value = pud15.Value;
            _con.Un16.Value = pud16.Value;
            _con.Un17.Value = pud17.Value;
            _con.Un11.Days = iud11.Value;
            _con.Un12.Days = iud12.Value;
            _con.Un13.Days = iud13.Value;
            _con.Un14.Days = iud14.Value;
            _con.Un18.Value = pud18.Value;
            _con.Un19.Value = pud19.Value;
            _con.Un20.Days = iud20.Value;
        }
    }
}

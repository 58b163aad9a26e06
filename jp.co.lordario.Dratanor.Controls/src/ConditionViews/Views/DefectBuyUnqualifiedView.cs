/*
 * Edits the sixteen optional unqualified rules of a DefectBuyCondition, each shown as a row with a
 * check box, caption labels and one or two numeric inputs. The constructor hands the container,
 * texts and condition to ConditionViewBase, keeps the condition in _con and calls Init.
 * CreateControls builds every control into one group box. SetControlValue fills captions from
 * Texts.Unqualified and values from _con, and SetControlLocation chains the rows from top to
 * bottom. GetIsEdited compares the controls with _con, and UpdateCondition copies them back using
 * the same control-to-member pairs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
    /// <summary>
    /// 売買 見送り条件 コントロールクラス
    /// </summary>
    public class DefectBuyUnqualifiedView : ConditionViewBase
    {
        /// <summary>
        /// The condition being edited, the same object passed to the base constructor.
        /// SetControlValue and GetIsEdited read its Un1 to Un16 members and UpdateCondition writes
        /// them, so it must be set before any of those run.
        /// </summary>
        protected DefectBuyCondition _con;

        /// <summary>
        /// One check box per rule: chkN shows the rule's first caption and mirrors _con.UnN.Use
        /// when loading, comparing and saving.
        /// </summary>
        protected CheckBox chk1;
        protected CheckBox chk2;
        protected CheckBox chk3;
        protected CheckBox chk4;
        protected CheckBox chk5;
        protected CheckBox chk6;
        protected CheckBox chk7;
        protected CheckBox chk8;
        protected CheckBox chk9;
        protected CheckBox chk10;
        protected CheckBox chk11;
        protected CheckBox chk12;
        protected CheckBox chk13;
        protected CheckBox chk14;
        protected CheckBox chk15;
        protected CheckBox chk16;

        /// <summary>
        /// Caption labels for each row. lblN_1 follows chkN and each later label follows an input;
        /// rows 3 and 9 have a third label because they hold two inputs.
        /// </summary>
        protected Label lbl1_1;
        protected Label lbl1_2;
        protected Label lbl2_1;
        protected Label lbl2_2;
        protected Label lbl3_1;
        protected Label lbl3_2;
        protected Label lbl3_3;
        protected Label lbl4_1;
        protected Label lbl4_2;
        protected Label lbl5_1;
        protected Label lbl5_2;
        protected Label lbl6_1;
        protected Label lbl6_2;
        protected Label lbl7_1;
        protected Label lbl7_2;
        protected Label lbl8_1;
        protected Label lbl8_2;
        protected Label lbl9_1;
        protected Label lbl9_2;
        protected Label lbl9_3;
        protected Label lbl10_1;
        protected Label lbl10_2;
        protected Label lbl11_1;
        protected Label lbl11_2;
        protected Label lbl12_1;
        protected Label lbl12_2;
        protected Label lbl13_1;
        protected Label lbl13_2;
        protected Label lbl14_1;
        protected Label lbl14_2;
        protected Label lbl15_1;
        protected Label lbl15_2;
        protected Label lbl16_1;
        protected Label lbl16_2;

        /// <summary>
        /// The only control added straight to ViewContainer. All row controls live inside it, and
        /// its height is set last in SetControlLocation from the bottom of the final row.
        /// </summary>
        protected GroupBox gb;

        /// <summary>
        /// Whole-number inputs for rows 1, 3, 6, 9 and 14, each tied to the Days member of the
        /// matching rule.
        /// </summary>
        protected IntegerUpDown iud1;
        protected IntegerUpDown iud3;
        protected IntegerUpDown iud6;
        protected IntegerUpDown iud9;
        protected IntegerUpDown iud14;

        /// <summary>
        /// Percentage inputs. For rows 2, 4, 5, 7, 8, 11, 12 and 13 they are tied to the rule's
        /// Value, and for rows 3, 15 and 16 to its Percent.
        /// </summary>
        protected PercentageUpDown pud2;
        protected PercentageUpDown pud3;
        protected PercentageUpDown pud4;
        protected PercentageUpDown pud5;
        protected PercentageUpDown pud7;
        protected PercentageUpDown pud8;
        protected PercentageUpDown pud11;
        protected PercentageUpDown pud12;
        protected PercentageUpDown pud13;
        protected PercentageUpDown pud15;
        protected PercentageUpDown pud16;

        /// <summary>
        /// Float inputs tied to Un9.Value and Un10.Value. Row 9 thus carries two settings of one
        /// rule: iud9 for Days and fud9 for Value.
        /// </summary>
        protected FloatUpDown fud9;
        protected FloatUpDown fud10;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container">エリア</param>
        /// <param name="txt">説明文</param>
        /// <param name="con">売買条件</param>
        public DefectBuyUnqualifiedView(Control container, ConditionText txt, DefectBuyCondition con)
            : base(container, txt, con)
        {
            // The base already received con, but this typed reference gives the overrides direct
            // access to the DefectBuyCondition members; it is assigned before Init is called.
            _con = con;
            this.Init();
        }


        #region implements of <see cref="ConditionViewBase"/>

        /// <summary>
        /// Creates every check box, label and input, puts all of them into gb with a single
        /// AddRange, and adds gb alone to ViewContainer. No text, value or position is set here;
        /// SetControlValue and SetControlLocation do that. A new row therefore needs its controls
        /// created and added here as well as handled in those methods.
        /// </summary>
        protected override void CreateControls()
        {
            this.gb = new GroupBox();
            this.chk1 = new CheckBox();
            this.chk2 = new CheckBox();
            this.chk3 = new CheckBox();
            this.chk4 = new CheckBox();
            this.chk5 = new CheckBox();
            this.chk6 = new CheckBox();
            this.chk7 = new CheckBox();
            this.chk8 = new CheckBox();
            this.chk9 = new CheckBox();
            this.chk10 = new CheckBox();
            this.chk11 = new CheckBox();
            this.chk12 = new CheckBox();
            this.chk13 = new CheckBox();
            this.chk14 = new CheckBox();
            this.chk15 = new CheckBox();
            this.chk16 = new CheckBox();
            this.lbl1_1 = new Label();
            this.lbl1_2 = new Label();
            this.lbl2_1 = new Label();
            this.lbl2_2 = new Label();
            this.lbl3_1 = new Label();
            this.lbl3_2 = new Label();
            this.lbl3_3 = new Label();
            this.lbl4_1 = new Label();
            this.lbl4_2 = new Label();
            this.lbl5_1 = new Label();
            this.lbl5_2 = new Label();
            this.lbl6_1 = new Label();
            this.lbl6_2 = new Label();
            this.lbl7_1 = new Label();
            this.lbl7_2 = new Label();
            this.lbl8_1 = new Label();
            this.lbl8_2 = new Label();
            this.lbl9_1 = new Label();
            this.lbl9_2 = new Label();
            this.lbl9_3 = new Label();
            this.lbl10_1 = new Label();
            this.lbl10_2 = new Label();
            this.lbl11_1 = new Label();
            this.lbl11_2 = new Label();
            this.lbl12_1 = new Label();
            this.lbl12_2 = new Label();
            this.lbl13_1 = new Label();
            this.lbl13_2 = new Label();
            this.lbl14_1 = new Label();
            this.lbl14_2 = new Label();
            this.lbl15_1 = new Label();
            this.lbl15_2 = new Label();
            this.lbl16_1 = new Label();
            this.lbl16_2 = new Label();
            this.pud2 = new PercentageUpDown();
            this.pud3 = new PercentageUpDown();
            this.pud4 = new PercentageUpDown();
            this.pud5 = new PercentageUpDown();
            this.pud7 = new PercentageUpDown();
            this.pud8 = new PercentageUpDown();
            this.pud11 = new PercentageUpDown();
            this.pud12 = new PercentageUpDown();
            this.pud13 = new PercentageUpDown();
            this.pud15 = new PercentageUpDown();
            this.pud16 = new PercentageUpDown();
            this.iud1 = new IntegerUpDown();
            this.iud3 = new IntegerUpDown();
            this.iud6 = new IntegerUpDown();
            this.iud9 = new IntegerUpDown();
            this.fud9 = new FloatUpDown();
            this.fud10 = new FloatUpDown();
            this.iud14 = new IntegerUpDown();
            // pud15 is the only input whose range this file sets, from -100 to 100, so row 15 can
            // hold a negative percentage; the other percentage inputs keep whatever range
            // PercentageUpDown gives them.
            this.pud15.Minimum = -100;// 乖離判定のみ
            this.pud15.Maximum = 100;// 乖離判定のみ

            // gb
            this.gb.Controls.AddRange(new Control[] {
                                                this.chk1,
                                                this.chk2,
                                                this.chk3,
                                                this.chk4,
                                                this.chk5,
                                                this.chk6,
                                                this.chk7,
                                                this.chk8,
                                                this.chk9,
                                                this.chk10,
                                                this.chk11,
                                                this.chk12,
                                                this.chk13,
                                                this.chk14,
                                                this.chk15,
                                                this.chk16,
                                                this.lbl1_1,
                                                this.lbl1_2,
                                                this.lbl2_1,
                                                this.lbl2_2,
                                                this.lbl3_1,
                                                this.lbl3_2,
                                                this.lbl3_3,
                                                this.lbl4_1,
                                                this.lbl4_2,
                                                this.lbl5_1,
                                                this.lbl5_2,
                                                this.lbl6_1,
                                                this.lbl6_2,
                                                this.lbl7_1,
                                                this.lbl7_2,
                                                this.lbl8_1,
                                                this.lbl8_2,
                                                this.lbl9_1,
                                                this.lbl9_2,
                                                this.lbl9_3,
                                                this.lbl10_1,
                                                this.lbl10_2,
                                                this.lbl11_1,
                                                this.lbl11_2,
                                                this.lbl12_1,
                                                this.lbl12_2,
                                                this.lbl13_1,
                                                this.lbl13_2,
                                                this.lbl14_1,
                                                this.lbl14_2,
                                                this.lbl15_1,
                                                this.lbl15_2,
                                                this.lbl16_1,
                                                this.lbl16_2,
                                                this.pud2,
                                                this.pud3,
                                                this.pud4,
                                                this.pud5,
                                                this.pud7,
                                                this.pud8,
                                                this.pud11,
                                                this.iud1,
                                                this.iud3,
                                                this.iud6,
                                                this.iud9,
                                                this.fud9,
                                                this.fud10,
                                                this.pud12,
                                                this.pud13,
                                                this.iud14,
                                                this.pud15,
                                                this.pud16});
            // 見送り判定
            this.ViewContainer.Controls.Add(this.gb);
        }

        /// <summary>
        /// Reports whether anything on screen differs from _con. The terms are joined with
        /// short-circuit ||, so the first difference returns true: if only chk5 was unchecked while
        /// Un5.Use is true, evaluation stops at the fifth term. Each check box and input is
        /// compared with the same member SetControlValue loaded it from. A row added elsewhere also
        /// needs terms here, or its edits will not count as changes.
        /// </summary>
        protected override bool GetIsEdited()
        {
            return this.chk1.Checked != _con.Un1.Use
                || this.chk2.Checked != _con.Un2.Use
                || this.chk3.Checked != _con.Un3.Use
                || this.chk4.Checked != _con.Un4.Use
                || this.chk5.Checked != _con.Un5.Use
                || this.chk6.Checked != _con.Un6.Use
                || this.chk7.Checked != _con.Un7.Use
                || this.chk8.Checked != _con.Un8.Use
                || this.chk9.Checked != _con.Un9.Use
                || this.chk10.Checked != _con.Un10.Use
                || this.chk11.Checked != _con.Un11.Use
                || this.chk12.Checked != _con.Un12.Use
                || this.chk13.Checked != _con.Un13.Use
                || this.chk14.Checked != _con.Un14.Use
                || this.chk15.Checked != _con.Un15.Use
                || this.chk16.Checked != _con.Un16.Use

                || pud2.Value != _con.Un2.Value
                || pud3.Value != _con.Un3.Percent
                || pud4.Value != _con.Un4.Value
                || pud5.Value != _con.Un5.Value
                || pud7.Value != _con.Un7.Value
                || pud8.Value != _con.Un8.Value
                || pud11.Value != _con.Un11.Value
                || pud12.Value != _con.Un12.Value
                || pud13.Value != _con.Un13.Value
                || pud15.Value != _con.Un15.Percent
                || pud16.Value != _con.Un16.Percent

                || iud1.Value != _con.Un1.Days
                || iud3.Value != _con.Un3.Days
                || iud6.Value != _con.Un6.Days
                || iud9.Value != _con.Un9.Days

                || fud9.Value != _con.Un9.Value
                || fud10.Value != _con.Un10.Value
                || iud14.Value != _con.Un14.Days;
        }

        /// <summary>
        /// Lays the rows out as a chain. chk1 is anchored to nothing and each later check box to
        /// the last label of the row above; each label is anchored to the control before it, and
        /// each input to the label before it. Because every position depends on the previous
        /// control, these calls must run in this order. Inserting a row means re-anchoring the
        /// following check box to the new row's last label.
        /// </summary>
        protected override void SetControlLocation()
        {
            // The group box spans the container less one SideMargin on each side; a container 600
            // wide with SideMargin 8 gives a gb 584 wide.
            this.gb.Width = ViewContainer.Width - 2 * this.SideMargin;

            // チェックボックス
            this.SetCheckBoxBound(this.chk1, null);


            // 1行目
            this.SetLabelBounds(this.lbl1_1, this.chk1, this.gb);
            // Row 1 runs label, iud1, label; each input and label is positioned inside gb relative
            // to the control passed as its second argument.
            this.SetInputControlLocation(this.iud1, this.lbl1_1, this.gb);
            this.SetLabelBounds(this.lbl1_2, this.iud1, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk2, this.lbl1_2);


            // 2行目
            this.SetLabelBounds(this.lbl2_1, this.chk2, this.gb);
            this.SetInputControlLocation(this.pud2, this.lbl2_1, this.gb);
            this.SetLabelBounds(this.lbl2_2, this.pud2, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk3, this.lbl2_2);


            // 3行目
            this.SetLabelBounds(this.lbl3_1, this.chk3, this.gb);
            // Row 3 holds two inputs, iud3 for days and pud3 for the percent, with lbl3_2 between
            // them. lbl3_3 ends the row, so chk4 is anchored to it.
            this.SetInputControlLocation(this.iud3, this.lbl3_1, this.gb);
            this.SetLabelBounds(this.lbl3_2, this.iud3, this.gb);
            this.SetInputControlLocation(this.pud3, this.lbl3_2, this.gb);
            this.SetLabelBounds(this.lbl3_3, this.pud3, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk4, this.lbl3_3);


            // 4行目
            this.SetLabelBounds(this.lbl4_1, this.chk4, this.gb);
            this.SetInputControlLocation(this.pud4, this.lbl4_1, this.gb);
            this.SetLabelBounds(this.lbl4_2, this.pud4, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk5, this.lbl4_2);


            // 5行目
            this.SetLabelBounds(this.lbl5_1, this.chk5, this.gb);
            this.SetInputControlLocation(this.pud5, this.lbl5_1, this.gb);
            this.SetLabelBounds(this.lbl5_2, this.pud5, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk6, this.lbl5_2);

            // 6行目
            this.SetLabelBounds(this.lbl6_1, this.chk6, this.gb);
            this.SetInputControlLocation(this.iud6, this.lbl6_1, this.gb);
            this.SetLabelBounds(this.lbl6_2, this.iud6, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk7, this.lbl6_2);


            // 7行目
            this.SetLabelBounds(this.lbl7_1, this.chk7, this.gb);
            this.SetInputControlLocation(this.pud7, this.lbl7_1, this.gb);
            this.SetLabelBounds(this.lbl7_2, this.pud7, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk8, this.lbl7_2);

            // 8行目
            this.SetLabelBounds(this.lbl8_1, this.chk8, this.gb);
            this.SetInputControlLocation(this.pud8, this.lbl8_1, this.gb);
            this.SetLabelBounds(this.lbl8_2, this.pud8, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk9, this.lbl8_2);


            // 9行目
            this.SetLabelBounds(this.lbl9_1, this.chk9, this.gb);
            // Row 9 likewise pairs two inputs, iud9 for Un9.Days and fud9 for Un9.Value, and ends
            // with lbl9_3, to which chk10 is anchored.
            this.SetInputControlLocation(this.iud9, this.lbl9_1, this.gb);
            this.SetLabelBounds(this.lbl9_2, this.iud9, this.gb);
            this.SetInputControlLocation(this.fud9, this.lbl9_2, this.gb);
            this.SetLabelBounds(this.lbl9_3, this.fud9, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk10, this.lbl9_3);


            // 10行目
            this.SetLabelBounds(this.lbl10_1, this.chk10, this.gb);
            // Row 10 uses a float input; fud10 and fud9 are the only two.
            this.SetInputControlLocation(this.fud10, this.lbl10_1, this.gb);
            this.SetLabelBounds(this.lbl10_2, this.fud10, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk11, this.lbl10_2);


            // 11行目
            this.SetLabelBounds(this.lbl11_1, this.chk11, this.gb);
            this.SetInputControlLocation(this.pud11, this.lbl11_1, this.gb);
            this.SetLabelBounds(this.lbl11_2, this.pud11, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk12, this.lbl11_2);


            // 12行目
            this.SetLabelBounds(this.lbl12_1, this.chk12, this.gb);
            this.SetInputControlLocation(this.pud12, this.lbl12_1, this.gb);
            this.SetLabelBounds(this.lbl12_2, this.pud12, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk13, this.lbl12_2);


            // 13行目
            this.SetLabelBounds(this.lbl13_1, this.chk13, this.gb);
            this.SetInputControlLocation(this.pud13, this.lbl13_1, this.gb);
            this.SetLabelBounds(this.lbl13_2, this.pud13, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk14, this.lbl13_2);


            // 14行目
            this.SetLabelBounds(this.lbl14_1, this.chk14, this.gb);
            // Row 14 uses an integer input tied to Un14.Days, while its neighbouring rows use
            // percentage inputs.
            this.SetInputControlLocation(this.iud14, this.lbl14_1, this.gb);
            this.SetLabelBounds(this.lbl14_2, this.iud14, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk15, this.lbl14_2);


            // 15行目
            this.SetLabelBounds(this.lbl15_1, this.chk15, this.gb);
            this.SetInputControlLocation(this.pud15, this.lbl15_1, this.gb);
            this.SetLabelBounds(this.lbl15_2, this.pud15, this.gb);

            // チェックボックス
            this.SetCheckBoxBound(this.chk16, this.lbl15_2);


            // 16行目
            this.SetLabelBounds(this.lbl16_1, this.chk16, this.gb);
            this.SetInputControlLocation(this.pud16, this.lbl16_1, this.gb);
            // lbl16_2 is the last and lowest control, so its Bottom sets the group box height that
            // follows. With Bottom 400 and VerticalMargin 4 the height is 408, and the group box
            // keeps its current Top.
            this.SetLabelBounds(this.lbl16_2, this.pud16, this.gb);


            // GroupBoxの高さを設定
            this.gb.SetBounds(this.SideMargin, this.gb.Top, this.gb.Width,
                this.lbl16_2.Bottom + 2 * this.VerticalMargin);
        }

        /// <summary>
        /// Loads captions and then settings. Texts.Unqualified is read by fixed index: three
        /// strings per row (check box, then two labels), except rows 3 and 9, which take four. That
        /// makes 14×3 + 2×4 = 50 strings at indices 0 to 49, and a shorter array throws
        /// IndexOutOfRangeException. The Use flags and numeric settings are then copied from _con
        /// into the controls.
        /// </summary>
        protected override void SetControlValue()
        {
            // Row start indices: rows 1 to 3 begin at 3(N−1), rows 4 to 9 at 3N−2 after row 3's
            // extra string, and rows 10 to 16 at 3N−1 after row 9's. For example, chk10 reads
            // index 29 and chk16 reads index 47.
            this.chk1.Text = this.Texts.Unqualified[0];
            this.lbl1_1.Text = this.Texts.Unqualified[1];
            this.lbl1_2.Text = this.Texts.Unqualified[2];

            this.chk2.Text = this.Texts.Unqualified[3];
            this.lbl2_1.Text = this.Texts.Unqualified[4];
            this.lbl2_2.Text = this.Texts.Unqualified[5];

            this.chk3.Text = this.Texts.Unqualified[6];
            this.lbl3_1.Text = this.Texts.Unqualified[7];
            this.lbl3_2.Text = this.Texts.Unqualified[8];
            this.lbl3_3.Text = this.Texts.Unqualified[9];

            this.chk4.Text = this.Texts.Unqualified[10];
            this.lbl4_1.Text = this.Texts.Unqualified[11];
            this.lbl4_2.Text = this.Texts.Unqualified[12];

            this.chk5.Text = this.Texts.Unqualified[13];
            this.lbl5_1.Text = this.Texts.Unqualified[14];
            this.lbl5_2.Text = this.Texts.Unqualified[15];

            this.chk6.Text = this.Texts.Unqualified[16];
            this.lbl6_1.Text = this.Texts.Unqualified[17];
            this.lbl6_2.Text = this.Texts.Unqualified[18];

            this.chk7.Text = this.Texts.Unqualified[19];
            this.lbl7_1.Text = this.Texts.Unqualified[20];
            this.lbl7_2.Text = this.Texts.Unqualified[21];

            this.chk8.Text = this.Texts.Unqualified[22];
            this.lbl8_1.Text = this.Texts.Unqualified[23];
            this.lbl8_2.Text = this.Texts.Unqualified[24];

            // Row 9 uses indices 25 to 28; its extra caption for lbl9_3 shifts rows 10 to 16 by
            // one more.
            this.chk9.Text = this.Texts.Unqualified[25];
            this.lbl9_1.Text = this.Texts.Unqualified[26];
            this.lbl9_2.Text = this.Texts.Unqualified[27];
            this.lbl9_3.Text = this.Texts.Unqualified[28];

            this.chk10.Text = this.Texts.Unqualified[29];
            this.lbl10_1.Text = this.Texts.Unqualified[30];
            this.lbl10_2.Text = this.Texts.Unqualified[31];

            this.chk11.Text = this.Texts.Unqualified[32];
            this.lbl11_1.Text = this.Texts.Unqualified[33];
            this.lbl11_2.Text = this.Texts.Unqualified[34];

            this.chk12.Text = this.Texts.Unqualified[35];
            this.lbl12_1.Text = this.Texts.Unqualified[36];
            this.lbl12_2.Text = this.Texts.Unqualified[37];

            this.chk13.Text = this.Texts.Unqualified[38];
            this.lbl13_1.Text = this.Texts.Unqualified[39];
            this.lbl13_2.Text = this.Texts.Unqualified[40];

            this.chk14.Text = this.Texts.Unqualified[41];
            this.lbl14_1.Text = this.Texts.Unqualified[42];
            this.lbl14_2.Text = this.Texts.Unqualified[43];

            this.chk15.Text = this.Texts.Unqualified[44];
            this.lbl15_1.Text = this.Texts.Unqualified[45];
            this.lbl15_2.Text = this.Texts.Unqualified[46];

            this.chk16.Text = this.Texts.Unqualified[47];
            this.lbl16_1.Text = this.Texts.Unqualified[48];
            this.lbl16_2.Text = this.Texts.Unqualified[49];

            // 条件
            this.chk1.Checked = this._con.Un1.Use;
            this.chk2.Checked = this._con.Un2.Use;
            this.chk3.Checked = this._con.Un3.Use;
            this.chk4.Checked = this._con.Un4.Use;
            this.chk5.Checked = this._con.Un5.Use;
            this.chk6.Checked = this._con.Un6.Use;
            this.chk7.Checked = this._con.Un7.Use;
            this.chk8.Checked = this._con.Un8.Use;
            this.chk9.Checked = this._con.Un9.Use;
            this.chk10.Checked = this._con.Un10.Use;
            this.chk11.Checked = this._con.Un11.Use;
            this.chk12.Checked = this._con.Un12.Use;
            this.chk13.Checked = this._con.Un13.Use;
            this.chk14.Checked = this._con.Un14.Use;
            this.chk15.Checked = this._con.Un15.Use;
            this.chk16.Checked = this._con.Un16.Use;

            // The Days settings of rules 1, 3, 6 and 9 go into the integer inputs; rule 14's Days
            // is loaded further down.
            this.iud1.Value = this._con.Un1.Days;
            this.iud3.Value = this._con.Un3.Days;
            this.iud6.Value = this._con.Un6.Days;
            this.iud9.Value = this._con.Un9.Days;

            // Rules 3, 15 and 16 are read from Percent and the other percentage rows from Value,
            // matching the pairs that GetIsEdited and UpdateCondition use.
            this.pud2.Value = this._con.Un2.Value;
            this.pud3.Value = this._con.Un3.Percent;
            this.pud4.Value = this._con.Un4.Value;
            this.pud5.Value = this._con.Un5.Value;
            this.pud7.Value = this._con.Un7.Value;
            this.pud8.Value = this._con.Un8.Value;
            this.pud11.Value = this._con.Un11.Value;
            this.pud12.Value = this._con.Un12.Value;
            this.pud13.Value = this._con.Un13.Value;

            // Rule 9 feeds two inputs: its Days above into iud9 and its Value here into fud9.
            this.fud9.Value = this._con.Un9.Value;
            this.fud10.Value = this._con.Un10.Value;
            this.iud14.Value = this._con.Un14.Days;
            this.pud15.Value = this._con.Un15.Percent;
            this.pud16.Value = this._con.Un16.Percent;
        }

        /// <summary>
        /// Marks this view as the unqualified kind by setting ViewMode; how the mode is used is up
        /// to ConditionViewBase.
        /// </summary>
        protected override void SetViewMode()
        {
            this.ViewMode = ConditionViewMode.Unqualified;
        }
        #endregion

        #region implements of <see cref="IConditionView"/>

        /// <summary>
        /// Writes every check box and input back into _con using the same pairs SetControlValue
        /// read, so a save followed by GetIsEdited finds no difference as long as each value
        /// round-trips. Every setting is written whether or not its row is checked, so an unchecked
        /// rule still keeps the values shown.
        /// </summary>
        public override void UpdateCondition()
        {
            // 条件
            this._con.Un1.Use = this.chk1.Checked;
            this._con.Un2.Use = this.chk2.Checked;
            this._con.Un3.Use = this.chk3.Checked;
            this._con.Un4.Use = this.chk4.Checked;
            this._con.Un5.Use = this.chk5.Checked;
            this._con.Un6.Use = this.chk6.Checked;
            this._con.Un7.Use = this.chk7.Checked;
            this._con.Un8.Use = this.chk8.Checked;
            this._con.Un9.Use = this.chk9.Checked;
            this._con.Un10.Use = this.chk10.Checked;
            this._con.Un11.Use = this.chk11.Checked;
            this._con.Un12.Use = this.chk12.Checked;
            this._con.Un13.Use = this.chk13.Checked;
            this._con.Un14.Use = this.chk14.Checked;
            this._con.Un15.Use = this.chk15.Checked;
            this._con.Un16.Use = this.chk16.Checked;

            // Integer inputs go to Days, including rule 14's, which is written at the end of the
            // list.
            this._con.Un1.Days = this.iud1.Value;
            this._con.Un3.Days = this.iud3.Value;
            this._con.Un6.Days = this.iud6.Value;
            this._con.Un9.Days = this.iud9.Value;
            this._con.Un2.Value = this.pud2.Value;
            this._con.Un3.Percent = this.pud3.Value;
            this._con.Un4.Value = this.pud4.Value;
            this._con.Un5.Value = this.pud5.Value;
            this._con.Un7.Value = this.pud7.Value;
            this._con.Un8.Value = this.pud8.Value;
            // Rule 9's Value comes from fud9, while its Days came from iud9 above; rule 10's Value
            // likewise comes from a float input.
            this._con.Un9.Value = this.fud9.Value;
            this._con.Un10.Value = this.fud10.Value;
            this._con.Un11.Value = this.pud11.Value;
            this._con.Un12.Value = this.pud12.Value;
            this._con.Un13.Value = this.pud13.Value;
            this._con.Un14.Days = this.iud14.Value;
            // Un15 and Un16 take Percent, as Un3 does above; the remaining percentage inputs write
            // Value.
            this._con.Un15.Percent = this.pud15.Value;
            this._con.Un16.Percent = this.pud16.Value;
        }


        #endregion
    }

}

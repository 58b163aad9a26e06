/*
 * Edits the thirteen disqualifying rules of a sudden-rise buy condition, parts Un1 to Un13, shown
 * as thirteen rows in one group box. Each rule has a Use flag and one or two numeric settings.
 * Rows 1 to 5, 8, 9 and 13 take a percentage, row 6 takes a day count, and row 12 takes a float.
 * Row 7 takes a day count and a percentage, while rows 10 and 11 take a day count and a float.
 * SetControlValue loads the condition and the Unqualified captions, SetControlLocation stacks the
 * rows, GetIsEdited compares the controls with the condition, and UpdateCondition writes them
 * back.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.ConditionViews;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views {
    /// <summary>
    /// 急騰ブレイク買い不合格条件
    /// </summary>
    public class SuddenRiseBuyUnqualifiedView : ConditionViewBase {

        /// <summary>
        /// 急騰ブレイク買い条件
        /// </summary>
        SuddenRiseBuyCondition _con;  
    
        #region コントロール

        /// <summary>
        /// This group is the only control added to the container, and every row lives inside it.
        /// </summary>
        GroupBox gb;
        CheckBox chk1;
        CheckBox chk2;
        CheckBox chk3;
        CheckBox chk4;
        CheckBox chk5;
        CheckBox chk6;
        CheckBox chk7;
        CheckBox chk8;
        CheckBox chk9;
        CheckBox chk10;
        CheckBox chk11;
        CheckBox chk12;
        CheckBox chk13;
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
        Label lbl7_3;
        Label lbl8_1;
        Label lbl8_2;
        Label lbl9_1;
        Label lbl9_2;
        Label lbl10_1;
        Label lbl10_2;
        Label lbl10_3;
        Label lbl11_1;
        Label lbl11_2;
        Label lbl11_3;
        Label lbl12_1;
        Label lbl12_2;
        Label lbl13_1;
        Label lbl13_2;
        /// <summary>
        /// Input fields are numbered by the row they belong to, so a gap in one sequence means that
        /// row uses another input type. Row 7 has both pud7 and iud7.
        /// </summary>
        PercentageUpDown pud1;
        PercentageUpDown pud2;
        PercentageUpDown pud3;
        PercentageUpDown pud4;
        PercentageUpDown pud5;
        PercentageUpDown pud7;
        PercentageUpDown pud8;
        PercentageUpDown pud9;
        PercentageUpDown pud13;
        /// <summary>
        /// These integer inputs hold the Days settings of rows 6, 7, 10 and 11.
        /// </summary>
        IntegerUpDown iud6;
        IntegerUpDown iud7;
        IntegerUpDown iud10;
        IntegerUpDown iud11;
        /// <summary>
        /// These float inputs hold the Value settings of rows 10, 11 and 12, where most other rows
        /// use a PercentageUpDown for Value.
        /// </summary>
        FloatUpDown fud10;
        FloatUpDown fud11;
        FloatUpDown fud12;

        #endregion

        /// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="container">子コントロールの親となるコンテナ</param>
		/// <param name="txt">テキスト情報</param>
		/// <param name="condition">元になる条件</param>
		public SuddenRiseBuyUnqualifiedView( Control container, ConditionText txt, SuddenRiseBuyCondition condition ) : base( container, txt, condition ) {
            // _con is set before Init so that any override reached from Init already reads the
            // condition and not null.
            _con = condition;
			Init();
		}

		/// <summary>
		/// 内部コントロールを作成する
		/// </summary>
		protected override void CreateControls() {
            #region コントロールの作成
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
            pud1 = new PercentageUpDown();
            pud2 = new PercentageUpDown();
            pud3 = new PercentageUpDown();
            pud4 = new PercentageUpDown();
            pud5 = new PercentageUpDown();
            pud7 = new PercentageUpDown();
            pud8 = new PercentageUpDown();
            pud9 = new PercentageUpDown();
            pud13 = new PercentageUpDown();
            iud6 = new IntegerUpDown();
            iud7 = new IntegerUpDown();
            iud10 = new IntegerUpDown();
            iud11 = new IntegerUpDown();
            fud10 = new FloatUpDown();
            fud11 = new FloatUpDown();
            fud12 = new FloatUpDown();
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
            lbl7_3 = new Label();
            lbl8_1 = new Label();
            lbl8_2 = new Label();
            lbl9_1 = new Label();
            lbl9_2 = new Label();
            lbl10_1 = new Label();
            lbl10_2 = new Label();
            lbl10_3 = new Label();
            lbl11_1 = new Label();
            lbl11_2 = new Label();
            lbl11_3 = new Label();
            lbl12_1 = new Label();
            lbl12_2 = new Label();
            lbl13_1 = new Label();
            lbl13_2 = new Label();
            #region コントロールの配置
            // The group gets all 13 check boxes, 29 labels and 16 inputs. A control left out of
            // this list would still be positioned and read, but it would have no parent to be
            // shown in.
            gb.Controls.AddRange( new Control[] {   chk1,chk2,chk3,chk4,chk5,chk6,chk7,chk8,chk9,chk10,chk11,chk12,chk13,
                                                    lbl1_1,lbl1_2,lbl2_1,lbl2_2,lbl3_1,lbl3_2,lbl4_1,lbl4_2,lbl5_1,lbl5_2,lbl6_1,lbl6_2,lbl7_1,lbl7_2,lbl7_3,
                                                    lbl8_1,lbl8_2,lbl9_1,lbl9_2,lbl10_1,lbl10_2,lbl10_3,lbl11_1,lbl11_2,lbl11_3,lbl12_1,lbl12_2,lbl13_1,lbl13_2,
                                                    pud1,pud2,pud3,pud4,pud5,pud7,pud8,pud9,pud13,fud10,fud11,fud12,iud6,iud7,iud10,iud11} );
            ViewContainer.Controls.Add( gb );
            #endregion
            #endregion
        }

        /// <summary>
        /// 値の編集があったかを調べる
        /// </summary>
        protected override bool GetIsEdited() {
            // True when any of the 13 flags or 16 numeric settings differs from the condition. Un6
            // is compared only through Days, and Un7 through both Days and Percent, matching what
            // SetControlValue loads.
            return  chk1.Checked != _con.Un1.Use || chk2.Checked != _con.Un2.Use || chk3.Checked != _con.Un3.Use
                 || chk4.Checked != _con.Un4.Use || chk5.Checked != _con.Un5.Use || chk6.Checked != _con.Un6.Use
                 || chk7.Checked != _con.Un7.Use || chk8.Checked != _con.Un8.Use || chk9.Checked != _con.Un9.Use
                 || chk10.Checked != _con.Un10.Use || chk11.Checked != _con.Un11.Use || chk12.Checked != _con.Un12.Use
                 || chk13.Checked != _con.Un13.Use
                 || pud1.Value != _con.Un1.Value || pud2.Value != _con.Un2.Value || pud3.Value != _con.Un3.Value
                 || pud4.Value != _con.Un4.Value || pud5.Value != _con.Un5.Value
                 || pud7.Value != _con.Un7.Percent || pud8.Value != _con.Un8.Value || pud9.Value != _con.Un9.Value
                 || pud13.Value != _con.Un13.Value
                 || fud10.Value != _con.Un10.Value || fud11.Value != _con.Un11.Value || fud12.Value != _con.Un12.Value
                 || iud6.Value != _con.Un6.Days || iud7.Value != _con.Un7.Days || iud10.Value != _con.Un10.Days
                 || iud11.Value != _con.Un11.Days;
            }

		/// <summary>
		/// コントロールの位置を設定する
		/// </summary>
		protected override void SetControlLocation() {
            // Width is the container width minus a side margin on each side; for example, 400 with
            // SideMargin 8 gives 384.
            gb.Width = ViewContainer.Width - SideMargin * 2;

            // Row 1 passes null because no row lies above it. Each later row passes the previous
            // row's last label, so the rows stack in order, and moving a row means changing the
            // reference in the next row's call as well.
            SetCheckBoxBound( chk1, null );
            SetLabelBounds( lbl1_1, chk1, gb );
            SetInputControlLocation( pud1, lbl1_1, gb );
            SetLabelBounds( lbl1_2, pud1, gb );

            SetCheckBoxBound( chk2, lbl1_2 );
            SetLabelBounds( lbl2_1, chk2, gb );
            SetInputControlLocation(pud2, lbl2_1, gb);
            SetLabelBounds( lbl2_2, pud2, gb );

            SetCheckBoxBound(chk3, lbl2_2);
            SetLabelBounds( lbl3_1, chk3, gb );
            SetInputControlLocation(pud3, lbl3_1, gb);
            SetLabelBounds( lbl3_2, pud3, gb );

            SetCheckBoxBound(chk4, lbl3_2);
            SetLabelBounds( lbl4_1, chk4, gb );
            SetInputControlLocation(pud4, lbl4_1, gb);
            SetLabelBounds( lbl4_2, pud4, gb );

            SetCheckBoxBound(chk5, lbl4_2);
            SetLabelBounds( lbl5_1, chk5, gb );
            SetInputControlLocation(pud5, lbl5_1, gb);
            SetLabelBounds( lbl5_2, pud5, gb );

            SetCheckBoxBound(chk6, lbl5_2);
            SetLabelBounds( lbl6_1, chk6, gb );
            SetInputControlLocation(iud6, lbl6_1, gb);
            SetLabelBounds( lbl6_2, iud6, gb );

            // Row 7 chains five controls after its check box: a label, the day-count input, a
            // middle label, the percentage input and a third label, each placed after the one
            // before.
            SetCheckBoxBound(chk7, lbl6_2);
            SetLabelBounds( lbl7_1, chk7, gb );
            SetInputControlLocation(iud7, lbl7_1, gb);
            SetLabelBounds( lbl7_2, iud7, gb );
            SetInputControlLocation(pud7, lbl7_2, gb);
            SetLabelBounds( lbl7_3, pud7, gb );

            SetCheckBoxBound(chk8, lbl7_3);
            SetLabelBounds( lbl8_1, chk8, gb );
            SetInputControlLocation(pud8, lbl8_1, gb);
            SetLabelBounds( lbl8_2, pud8, gb );

            SetCheckBoxBound(chk9, lbl8_2);
            SetLabelBounds( lbl9_1, chk9, gb );
            SetInputControlLocation(pud9, lbl9_1, gb);
            SetLabelBounds( lbl9_2, pud9, gb );

            // Row 10, like row 11, has the same two-input shape as row 7, but with a day count
            // followed by a float.
            SetCheckBoxBound(chk10, lbl9_2);
            SetLabelBounds( lbl10_1, chk10, gb );
            SetInputControlLocation(iud10, lbl10_1, gb);
            SetLabelBounds( lbl10_2, iud10, gb );
            SetInputControlLocation(fud10, lbl10_2, gb);
            SetLabelBounds( lbl10_3, fud10, gb );

            SetCheckBoxBound(chk11, lbl10_3);
            SetLabelBounds( lbl11_1, chk11, gb );
            SetInputControlLocation(iud11, lbl11_1, gb);
            SetLabelBounds( lbl11_2, iud11, gb );
            SetInputControlLocation(fud11, lbl11_2, gb);
            SetLabelBounds( lbl11_3, fud11, gb );

            SetCheckBoxBound(chk12,  lbl11_3);
            SetLabelBounds( lbl12_1, chk12,gb );
            SetInputControlLocation(fud12, lbl12_1, gb);
            SetLabelBounds( lbl12_2, fud12, gb );

            SetCheckBoxBound( chk13, lbl12_2 );
            SetLabelBounds( lbl13_1, chk13, gb );
            SetInputControlLocation( pud13, lbl13_1, gb );
            SetLabelBounds( lbl13_2, pud13, gb );

            // Keeps the group's current top and sets only its width and height. The height ends
            // three vertical margins below lbl13_2, so a row added after row 13 would fall outside
            // the group's height unless this reference changes.
            gb.SetBounds( SideMargin, gb.Top, gb.Width, lbl13_2.Bottom + VerticalMargin * 3 );
		}

		/// <summary>
		/// コントロールに値を設定する
		/// </summary>
		protected override void SetControlValue() {
            // Flags are set first, then values grouped by input type. pud7 loads Un7.Percent while
            // iud7 loads Un7.Days, and Un6 gets only its Days.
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
            pud1.Value = _con.Un1.Value;
            pud2.Value = _con.Un2.Value;
            pud3.Value = _con.Un3.Value;
            pud4.Value = _con.Un4.Value;
            pud5.Value = _con.Un5.Value;
            pud7.Value = _con.Un7.Percent;
            pud8.Value = _con.Un8.Value;
            pud9.Value = _con.Un9.Value;
            pud13.Value = _con.Un13.Value;
            fud10.Value = _con.Un10.Value;
            fud11.Value = _con.Un11.Value;
            fud12.Value = _con.Un12.Value;
            iud6.Value = _con.Un6.Days;
            iud7.Value = _con.Un7.Days;
            iud10.Value = _con.Un10.Days;
            iud11.Value = _con.Un11.Days;
            // Captions are read in row order: the check box first, then each label. Most rows use
            // three entries, and rows 7, 10 and 11 use four. For example, row 7 starts at index 18
            // because rows 1 to 6 use 3 each, and row 8 starts at 22, so entries 0 to 41 are read.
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
            lbl7_3.Text = Texts.Unqualified[21];
            chk8.Text = Texts.Unqualified[22];
            lbl8_1.Text = Texts.Unqualified[23];
            lbl8_2.Text = Texts.Unqualified[24];
            chk9.Text = Texts.Unqualified[25];
            lbl9_1.Text = Texts.Unqualified[26];
            lbl9_2.Text = Texts.Unqualified[27];
            chk10.Text = Texts.Unqualified[28];
            lbl10_1.Text = Texts.Unqualified[29];
            lbl10_2.Text = Texts.Unqualified[30];
            lbl10_3.Text = Texts.Unqualified[31];
            chk11.Text = Texts.Unqualified[32];
            lbl11_1.Text = Texts.Unqualified[33];
            lbl11_2.Text = Texts.Unqualified[34];
            lbl11_3.Text = Texts.Unqualified[35];
            chk12.Text = Texts.Unqualified[36];
            lbl12_1.Text = Texts.Unqualified[37];
            lbl12_2.Text = Texts.Unqualified[38];
            chk13.Text = Texts.Unqualified[39];
            lbl13_1.Text = Texts.Unqualified[40];
            lbl13_2.Text = Texts.Unqualified[41];
        }

        /// <summary>
        /// 表示モードを設定する
        /// </summary>
        protected override void SetViewMode() {
            // This is the Unqualified mode, the same set whose captions come from
            // Texts.Unqualified.
            ViewMode = ConditionViewMode.Unqualified;
        }

        /// <summary>
        /// 条件を更新する
        /// </summary>
        public override void UpdateCondition() {
            // Writes back exactly the fields that SetControlValue reads, changing the condition
            // object that was passed to the constructor.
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
            // pud7 goes to Un7.Percent, not Value, because Un7's second setting is a percentage
            // beside its day count.
            _con.Un1.Value = pud1.Value;
            _con.Un2.Value = pud2.Value;
            _con.Un3.Value = pud3.Value;
            _con.Un4.Value = pud4.Value;
            _con.Un5.Value = pud5.Value;
            _con.Un7.Percent = pud7.Value;
            _con.Un8.Value = pud8.Value;
            _con.Un9.Value = pud9.Value;
            _con.Un13.Value = pud13.Value;
            // Day counts come first, then the float values. Un10 and Un11 each receive two
            // settings, one from each control type.
            _con.Un6.Days = iud6.Value;
            _con.Un7.Days = iud7.Value;
            _con.Un10.Days = iud10.Value;
            _con.Un11.Days = iud11.Value;
            _con.Un10.Value = fud10.Value;
            _con.Un11.Value = fud11.Value;
            _con.Un12.Value = fud12.Value;
        }
    }
}

/*
 * Edits the four "Un" settings of a SuddenFallSelCondition. Three of them are percentage
 * thresholds and one is a day count, and each has an on/off check box and two caption labels. The
 * controls keep the user's edits apart from the condition. SetControlValue copies condition values
 * into the controls, GetIsEdited compares the two, and UpdateCondition writes the controls back
 * into the condition. Every override here reads _con, which the constructor stores before calling
 * Init.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
    public class SuddenFallSelUnqualifiednView : ConditionViewBase
    {
        /// <summary>
        /// A typed reference to the same condition passed to the base, so the overrides can reach
        /// Un1 to Un4 without a cast.
        /// </summary>
        private SuddenFallSelCondition _con = null;
        //
        //カントロール
        //
        private GroupBox gb;
        /// <summary>
        /// Each numbered group makes one row: check box chkN, caption lblN_1, the input (pudN or
        /// iud4), then caption lblN_2.
        /// </summary>
        private CheckBox chk1;
        private CheckBox chk2;
        private CheckBox chk3;
        private CheckBox chk4;
        private PercentageUpDown pud1;
        private PercentageUpDown pud2;
        private PercentageUpDown pud3;
        private IntegerUpDown iud4;
        private Label lbl1_1;
        private Label lbl1_2;
        private Label lbl2_1;
        private Label lbl2_2;
        private Label lbl3_1;
        private Label lbl3_2;
        private Label lbl4_1;
        private Label lbl4_2;

        public SuddenFallSelUnqualifiednView(Control container, ConditionText txt, SuddenFallSelCondition condition)
            : base(container, txt, condition)
        {
            _con = condition;

            // Runs after _con is assigned, because the overrides read it.
            this.Init();
        }

        #region Contol

        /// <summary>
        /// コントロールを作成します。
        /// </summary>
        protected override void CreateControls()
        {
            // Only creates the controls. Their positions are set in SetControlLocation, and their
            // texts and values in SetControlValue.
            this.gb = new GroupBox();
            this.chk1 = new CheckBox();
            this.chk2 = new CheckBox();
            this.chk3 = new CheckBox();
            this.chk4 = new CheckBox();
            this.pud1 = new PercentageUpDown();
            this.pud2 = new PercentageUpDown();
            this.pud3 = new PercentageUpDown();
            this.iud4 = new IntegerUpDown();
            this.lbl1_1 = new Label();
            this.lbl1_2 = new Label();
            this.lbl2_1 = new Label();
            this.lbl2_2 = new Label();
            this.lbl3_1 = new Label();
            this.lbl3_2 = new Label();
            this.lbl4_1 = new Label();
            this.lbl4_2 = new Label();
                        
            // All row controls are children of gb. Only gb is added to the view container.
            this.gb.Controls.AddRange(new Control[]{
                                                       this.chk1, this.pud1, 
                                                       this.chk2, this.pud2, 
                                                       this.chk3, this.pud3, 
                                                       this.chk4, this.iud4,
                                                       this.lbl1_1, this.lbl1_2,
                                                       this.lbl2_1, this.lbl2_2,
                                                       this.lbl3_1, this.lbl3_2,
                                                       this.lbl4_1, this.lbl4_2    
                                                   });

            this.ViewContainer.Controls.Add(this.gb);
        }

        #endregion

        /// <summary>
        /// 設定に編集があるかどうか
        /// </summary>
        /// <returns></returns>
        protected override bool GetIsEdited()
        {
            // True as soon as any check box or input differs from the condition. The percentage
            // inputs are compared as fractions, because PercentageUpDown.Value divides the
            // displayed number by 100.
            return this.chk1.Checked != this._con.Un1.Use
                   ||
                   this.chk2.Checked != this._con.Un2.Use
                   ||
                   this.chk3.Checked != this._con.Un3.Use
                   ||
                   this.chk4.Checked != this._con.Un4.Use
                   ||
                   this.pud1.Value != this._con.Un1.Value
                   ||
                   this.pud2.Value != this._con.Un2.Value
                   ||
                   this.pud3.Value != this._con.Un3.Value
                   ||
                   this.iud4.Value != this._con.Un4.Days;
        }

        //
        //Form Appearance
        //

        /// <summary>
        /// WinFormのレイアウトを設定します
        /// </summary>
        protected override void SetControlLocation()
        {
            // The group box spans the container minus one side margin on each side. It is sized
            // before the rows are placed, because each row placement receives gb.
            this.gb.Width = this.ViewContainer.Width - this.SideMargin * 2;
            // 
            // chk1
            // 
            this.SetCheckBoxBound(this.chk1, null);
            // 
            // lbl1_1
            // 
            this.SetLabelBounds(this.lbl1_1, this.chk1, this.gb);
            // 
            // pud1
            // 
            this.SetInputControlLocation(this.pud1, this.lbl1_1, this.gb);
            // 
            // lbl1_2
            // 
            this.SetLabelBounds(this.lbl1_2, this.pud1, this.gb);
            // 
            // chk2
            // 
            this.SetCheckBoxBound(this.chk2, this.lbl1_2);
            // 
            // lbl2_1
            // 
            this.SetLabelBounds(this.lbl2_1, this.chk2, this.gb);
            // 
            // pud2
            // 
            this.SetInputControlLocation(this.pud2, this.lbl2_1, this.gb);
            // 
            // lbl2_2
            // 
            this.SetLabelBounds(this.lbl2_2, this.pud2, this.gb);
            // 
            // chk3
            // 
            this.SetCheckBoxBound(this.chk3, this.lbl2_2);
            // 
            // lbl3_1
            // 
            this.SetLabelBounds(this.lbl3_1, this.chk3, this.gb);
            // 
            // pud3
            // 
            this.SetInputControlLocation(this.pud3, this.lbl3_1, this.gb);
            // 
            // lbl3_2
            // 
            this.SetLabelBounds(this.lbl3_2, this.pud3, this.gb);
            // 
            // chk4
            // 
            this.SetCheckBoxBound(this.chk4, this.lbl3_2);
            // 
            // lbl4_1
            // 
            this.SetLabelBounds(this.lbl4_1, this.chk4, this.gb);
            // 
            // iud4
            // 
            this.SetInputControlLocation(this.iud4, this.lbl4_1, this.gb);
            // 
            // lbl4_2
            // 
            this.SetLabelBounds(this.lbl4_2, this.iud4, this.gb);
            // 
            // gb
            // 
            this.gb.SetBounds(this.SideMargin, this.VerticalMargin, this.gb.Width, this.lbl4_2.Bottom + this.VerticalMargin * 3);
        }

        protected override void SetControlValue()
        {
            // Loads the stored settings. A stored fraction of 0.05, for example, appears as 5.0 in
            // the percentage input.
            this.chk1.Checked = this._con.Un1.Use;
            this.chk2.Checked = this._con.Un2.Use;
            this.chk3.Checked = this._con.Un3.Use;
            this.chk4.Checked = this._con.Un4.Use;
            this.pud1.Value = this._con.Un1.Value;
            this.pud2.Value = this._con.Un2.Value;
            this.pud3.Value = this._con.Un3.Value;
            this.iud4.Value = this._con.Un4.Days;
            
            // Texts.Unqualified must hold at least 12 entries in row order: for each row, the
            // check box text, then the caption before the input, then the caption after it.
            this.chk1.Text = this.Texts.Unqualified[0];
            this.lbl1_1.Text = this.Texts.Unqualified[1];
            this.lbl1_2.Text = this.Texts.Unqualified[2];
            this.chk2.Text = this.Texts.Unqualified[3];
            this.lbl2_1.Text = this.Texts.Unqualified[4];
            this.lbl2_2.Text = this.Texts.Unqualified[5];
            this.chk3.Text = this.Texts.Unqualified[6];
            this.lbl3_1.Text = this.Texts.Unqualified[7];
            this.lbl3_2.Text = this.Texts.Unqualified[8];
            this.chk4.Text = this.Texts.Unqualified[9];
            this.lbl4_1.Text = this.Texts.Unqualified[10];
            this.lbl4_2.Text = this.Texts.Unqualified[11];
        }

        protected override void SetViewMode()
        {
            // Marks this view as the Unqualified page of the condition.
            this.ViewMode = ConditionViewMode.Unqualified;
        }

        #region Control Events

        /// <summary>
        /// Conditionを更新します。
        /// </summary>
        public override void UpdateCondition()
        {
            // Mirrors SetControlValue in the other direction. No range check is done here. The
            // inputs themselves limit the values: percentages to 0–100, stored as 0.0–1.0, and
            // days to 1–1000.
            this._con.Un1.Use = this.chk1.Checked;
            this._con.Un2.Use = this.chk2.Checked;
            this._con.Un3.Use = this.chk3.Checked;
            this._con.Un4.Use = this.chk4.Checked;

            this._con.Un1.Value = this.pud1.Value;
            this._con.Un2.Value = this.pud2.Value;
            this._con.Un3.Value = this.pud3.Value;
            this._con.Un4.Days = this.iud4.Value;
        }

        #endregion

    }

}

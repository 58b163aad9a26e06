/*
 * Edits a sell condition with two parts, Pre and Main, each with an on/off flag and a percentage
 * value. The base class gets the container, text and condition. The overrides build two group
 * boxes of four controls each and stack them vertically. They fill them from the condition and the
 * PreMain text entries, and compare or write back the same four values. The Use flags are reached
 * by casting Pre and Main to AnalysisConditionBase, so both parts must be that class at runtime.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
    /// <summary>
    /// 急落売り条件の条件設定フォームです
    /// </summary>
    public class SuddenFallSelPreMainView : ConditionViewBase
    {
        /// <summary>
        /// この画面で表示する条件
        /// </summary>
        private SuddenFallSelCondition _con;

        /// <summary>
        /// メイン用グループボックス1
        /// </summary>
        private GroupBox gbPre;

        /// <summary>
        /// メイン用グループボックス2
        /// </summary>
        private GroupBox gbMain;

        /// <summary>
        /// グループボックス名1の表示用ラベル
        /// </summary>
        private CheckBox chkPre;

        /// <summary>
        /// グループボックス名2の表示用ラベル
        /// </summary>
        private CheckBox chkMain;

        /// <summary>
        /// 条件設定に使用する1つめの numericUpDown
        /// </summary>
        private PercentageUpDown pudPre;

        /// <summary>
        /// 条件設定に使用する2つめの numericUpDown
        /// </summary>
        private PercentageUpDown pudMain;

        /// <summary>
        /// 条件設定に使用する1つめの作業用ラベル
        /// </summary>
        private Label lblPre1;

        /// <summary>
        /// 条件設定に使用する2つめの作業用ラベル
        /// </summary>
        private Label lblPre2;

        /// <summary>
        /// 条件設定に使用する3つめの作業用ラベル
        /// </summary>
        private Label lblMain1;

        /// <summary>
        /// 条件設定に使用する4つめの作業用ラベル
        /// </summary>
        private Label lblMain2;

        public SuddenFallSelPreMainView(Control container, ConditionText txt, SuddenFallSelCondition condition)
            :
            base(container, txt, condition)
        {
            // Stored before Init() is called; every override below reads _con.
            _con = condition;
            Init();
        }

        /// <summary>
        /// 設定画面の記述に使用するコントロールを表示先に作成します。
        /// </summary>
        protected override void CreateControls()
        {
            // The two group boxes have fixed titles; all other captions come from the text data in
            // SetControlValue.
            gbPre = new System.Windows.Forms.GroupBox();
            gbPre.Text = "前提条件";

            gbMain = new System.Windows.Forms.GroupBox();
            gbMain.Text = "主要条件";

            chkPre = new System.Windows.Forms.CheckBox();
            chkMain = new System.Windows.Forms.CheckBox();
            lblPre1 = new System.Windows.Forms.Label();
            lblPre2 = new System.Windows.Forms.Label();
            lblMain1 = new System.Windows.Forms.Label();
            lblMain2 = new System.Windows.Forms.Label();
            pudPre = new PercentageUpDown();
            pudMain = new PercentageUpDown();

            // Inside each group the order is checkbox, first label, percentage input, second
            // label, which is also the order SetControlLocation places them in.
            gbPre.Controls.AddRange(new Control[] { chkPre, lblPre1, pudPre, lblPre2 });
            gbMain.Controls.AddRange(new Control[] { chkMain, lblMain1, pudMain, lblMain2 });
            // Only the two group boxes go into the container; the other eight controls live inside
            // them.
            this.ViewContainer.Controls.AddRange(new Control[] { this.gbPre, this.gbMain });
        }



        /// <summary>
        /// 左辺と右辺を比較して条件が異なっているかどうかをbool値で返却します。
        /// </summary>
        protected override bool GetIsEdited()
        {
            // True as soon as any one of the four on-screen values differs from the stored
            // condition: first the two flags, then the two percentages.
            return chkPre.Checked != ((AnalysisConditionBase)_con.Pre).Use
                   || chkMain.Checked != ((AnalysisConditionBase)_con.Main).Use
                   || pudPre.Value != _con.Pre.Value
                   || pudMain.Value != _con.Main.Value;
        }

        /// <summary>
        /// コントロールの位置情報を再計算して再設定します。
        /// </summary>
        protected override void SetControlLocation()
        {
            // The group fills the container less one side margin on each edge, e.g. a 400-pixel
            // container with SideMargin 10 gives 380. The width is set first because the placement
            // helpers below receive the group box.
            this.gbPre.Width = this.ViewContainer.Width - this.SideMargin * 2;
            SetCheckBoxBound(this.chkPre, null);

            // Each placement call is given the control placed just before it, so these calls must
            // run in this order.
            SetLabelBounds(this.lblPre1, this.chkPre, this.gbPre);
            SetInputControlLocation(this.pudPre, this.lblPre1, this.gbPre);
            SetLabelBounds(this.lblPre2, this.pudPre, this.gbPre);

            // The height is the last label's bottom plus three vertical margins, so it can only be
            // set after that label is positioned.
            gbPre.SetBounds(this.SideMargin, this.VerticalMargin, this.gbPre.Width, (this.lblPre2.Bottom + this.VerticalMargin * 3));

            // The main group reuses the pre group's width and sits three vertical margins below
            // the pre group's bottom.
            gbMain.Width = gbPre.Width;
            SetCheckBoxBound(this.chkMain, null);

            SetLabelBounds(this.lblMain1, this.chkMain, this.gbMain);
            SetInputControlLocation(this.pudMain, this.lblMain1, this.gbMain);
            SetLabelBounds(this.lblMain2, this.pudMain, this.gbMain);

            gbMain.SetBounds(this.SideMargin, this.gbPre.Bottom + this.VerticalMargin * 3, this.gbMain.Width, (this.lblMain2.Bottom + this.VerticalMargin * 3));
        }

        /// <summary>
        /// 適切な設定情報をこのオブジェクトで使用する各コントロールに設定します。
        /// </summary>
        protected override void SetControlValue()
        {
            // Flags and percentages come from the condition. The captions use entries 0 to 5 of
            // Texts.PreMain, so the text data must hold at least six entries.
            this.chkPre.Checked = ((AnalysisConditionBase)_con.Pre).Use;
            this.chkMain.Checked = ((AnalysisConditionBase)_con.Main).Use;
            this.pudPre.Value = _con.Pre.Value;
            pudMain.Value = _con.Main.Value;

            // Entry 0 titles the pre checkbox, and entries 1 and 2 sit around the pre input;
            // entries 3 to 5 do the same for the main group.
            this.chkPre.Text = Texts.PreMain[0];
            this.lblPre1.Text = Texts.PreMain[1];
            this.lblPre2.Text = Texts.PreMain[2];

            this.chkMain.Text = Texts.PreMain[3];
            this.lblMain1.Text = Texts.PreMain[4];
            this.lblMain2.Text = Texts.PreMain[5];
        }

        protected override void SetViewMode()
        {
            // Marks this view as the PreMain variant, the mode the factory uses to pick it.
            this.ViewMode = ConditionViewMode.PreMain;
        }

        /// <summary>
        /// 画面で入力された値で条件を更新します。
        /// </summary>
        public override void UpdateCondition()
        {
            ((AnalysisConditionBase)_con.Pre).Use = this.chkPre.Checked; 
            ((AnalysisConditionBase)_con.Main).Use = this.chkMain.Checked;
            // Writes back the same four values GetIsEdited compares, the flags first and then the
            // percentages.
            _con.Pre.Value = this.pudPre.Value;
            _con.Main.Value = this.pudMain.Value;
        }
    }
}

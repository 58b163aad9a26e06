/*
 * Edits the premise and main settings of one buy condition, each made of a Use flag and a
 * percentage, in two group boxes. CreateControls builds the controls and nests them.
 * SetControlValue copies the condition's Pre and Main parts and the PreMain captions into them.
 * SetControlLocation stacks the two groups. GetIsEdited compares the controls with the condition,
 * and UpdateCondition writes the control state back into that same condition object.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.ConditionViews;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views {
    /// <summary>
    /// 需給向上パターン1前提・主要条件
    /// </summary>
    public class BalanceBuy1PreMainView : ConditionViewBase {

        /// <summary>
        /// 需給向上パターン1条件
        /// </summary>
        BalanceBuyCondition _con;  
    
        #region コントロール

        GroupBox gbPre;
        GroupBox gbMain;
        CheckBox chkPre;
        CheckBox chkMain;
        Label lblPre1;
        Label lblPre2;
        Label lblMain1;
        Label lblMain2;
        PercentageUpDown pudPre;
        PercentageUpDown pudMain;

        #endregion

        /// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="container">子コントロールの親となるコンテナ</param>
		/// <param name="txt">テキスト情報</param>
		/// <param name="condition">元になる条件</param>
		public BalanceBuy1PreMainView( Control container, ConditionText txt, BalanceBuyCondition condition ) : base( container, txt, condition ) {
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
            gbPre = new GroupBox();
            gbPre.Text = "前提条件";
            gbMain = new GroupBox();
            gbMain.Text = "主要条件";
            chkPre = new CheckBox();
            chkMain = new CheckBox();
            lblPre1 = new Label();
            lblPre2 = new Label();
            lblMain1 = new Label();
            lblMain2 = new Label();
            pudPre = new PercentageUpDown();
            pudMain = new PercentageUpDown();
            #region コントロールの配置
            // Each group owns the controls of its own row and the container gets only the two
            // groups, so the row positions set later are relative to their group box.
            gbPre.Controls.AddRange( new Control[] { chkPre,lblPre2,lblPre1,pudPre} );
            gbMain.Controls.AddRange( new Control[] { chkMain,lblMain1,lblMain2,pudMain} );
            ViewContainer.Controls.AddRange( new Control[] { gbPre ,gbMain } );
            #endregion
            #endregion
        }

        /// <summary>
        /// 値の編集があったかを調べる
        /// </summary>
        protected override bool GetIsEdited() {
            // True as soon as either flag or either percentage differs from the condition, so a
            // value that is changed and then changed back counts as unedited.
            return  chkPre.Checked != _con.Pre.Use || chkMain.Checked != _con.Main.Use 
                 || pudPre.Value != _con.Pre.Value || pudMain.Value != _con.Main.Value;
            }

		/// <summary>
		/// コントロールの位置を設定する
		/// </summary>
		protected override void SetControlLocation() {
            // The group spans the container minus a side margin on each side; for example, a
            // 400-pixel container with SideMargin 8 gives a width of 384.
            gbPre.Width = ViewContainer.Width - SideMargin * 2;
            // Null is passed as the control above because the check box is the first row of its
            // group. The labels and the input are each placed relative to the control before them.
            SetCheckBoxBound( chkPre, null );
            SetLabelBounds( lblPre1, chkPre, gbPre );
            SetInputControlLocation( pudPre, lblPre1, gbPre );
            SetLabelBounds( lblPre2, pudPre, gbPre );
            // The top subtracts the container's AutoScrollOffset.Y, and the height ends three
            // vertical margins below the trailing label.
            gbPre.SetBounds( SideMargin, VerticalMargin - ViewContainer.AutoScrollOffset.Y, gbPre.Width, lblPre2.Bottom + VerticalMargin * 3 );

            gbMain.Width = gbPre.Width;
            SetCheckBoxBound( chkMain, null );
            SetLabelBounds( lblMain1, chkMain,gbMain );
            SetInputControlLocation( pudMain, lblMain1, gbMain );
            SetLabelBounds( lblMain2, pudMain, gbMain );
            // The Main group sits three vertical margins below the Pre group's bottom, so the Pre
            // group must be laid out first.
            gbMain.SetBounds( SideMargin, gbPre.Bottom + VerticalMargin * 3, gbMain.Width, lblMain2.Bottom + VerticalMargin * 3 );
		}

		/// <summary>
		/// コントロールに値を設定する
		/// </summary>
		protected override void SetControlValue() {
            chkPre.Checked = _con.Pre.Use;
            chkMain.Checked = _con.Main.Use;
            pudPre.Value = _con.Pre.Value;
            pudMain.Value = _con.Main.Value;
            // Caption indices 0 to 2 belong to the Pre row and 3 to 5 to the Main row, each in the
            // order check box, leading label, trailing label.
            chkPre.Text = Texts.PreMain[0];
            lblPre1.Text = Texts.PreMain[1];
            lblPre2.Text = Texts.PreMain[2];
            chkMain.Text = Texts.PreMain[3];
            lblMain1.Text = Texts.PreMain[4];
            lblMain2.Text = Texts.PreMain[5];
        }

        /// <summary>
        /// 表示モードを設定する
        /// </summary>
        protected override void SetViewMode() {
            ViewMode = ConditionViewMode.PreMain;
        }

        /// <summary>
        /// 条件を更新する
        /// </summary>
        public override void UpdateCondition() {
            // Writes back the same four values that SetControlValue reads and GetIsEdited
            // compares, changing the condition object that was passed to the constructor.
            _con.Pre.Use = chkPre.Checked;
            _con.Main.Use = chkMain.Checked;
            _con.Pre.Value = pudPre.Value;
            _con.Main.Value = pudMain.Value;
        }
    }
}

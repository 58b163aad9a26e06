/*
 * Edits the Pre and Main parts of a ReverseBuyCondition. Each part has a use checkbox and a
 * percentage, and Main also has a day count. CreateControls builds two group boxes and
 * SetControlLocation stacks them vertically. SetControlValue copies condition values and captions
 * into the controls, GetIsEdited compares the controls with the condition, and UpdateCondition
 * writes the controls back.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;


namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views {
	public class ReverseBuyPreMainView : ConditionViewBase {
		ReverseBuyCondition _con;

		CheckBox chkPre;
		CheckBox chkMain;
		Label lblPre1;
		Label lblPre2;
		Label lblMain1;
		Label lblMain2;
		Label lblMain3;
		PercentageUpDown pudPre;
		PercentageUpDown pudMain;
		IntegerUpDown iudMain;

		GroupBox gbPre;
		GroupBox gbMain;

		public ReverseBuyPreMainView(Control container, ConditionText txt, ReverseBuyCondition condition)
			: base(container, txt, condition) {
			_con = condition;
			Init();
		}

		protected override void CreateControls() {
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
			lblMain3 = new Label();
			pudPre = new PercentageUpDown();
			pudMain = new PercentageUpDown();
			iudMain = new IntegerUpDown();
			// Adding controls here only sets membership; their positions come from
			// SetControlLocation.
			gbPre.Controls.AddRange(new Control[] { chkPre, pudPre, lblPre1, lblPre2 });
			gbMain.Controls.AddRange(new Control[] { chkMain, lblMain1, lblMain2, lblMain3,
											iudMain, pudMain });
			ViewContainer.Controls.Add(gbPre);
			ViewContainer.Controls.Add(gbMain);
		}
		protected override bool GetIsEdited() {
			return
				chkPre.Checked != _con.Pre.Use ||
				chkMain.Checked != _con.Main.Use ||
				pudPre.Value != _con.Pre.Value ||
				iudMain.Value != _con.Main.Days ||
				pudMain.Value != _con.Main.Value;
		}

		protected override void SetControlLocation() {
			// The group boxes span the container width minus a side margin on each side.
			gbPre.Width = ViewContainer.Width - 2 * SideMargin;
			// 前提条件
			SetCheckBoxBound(chkPre, null);
			SetLabelBounds(lblPre1, chkPre, gbPre);
			SetInputControlLocation(pudPre, lblPre1, gbPre);
			SetLabelBounds(lblPre2, pudPre, gbPre);
			// The box height follows the last label, so the group grows to fit its contents.
			gbPre.SetBounds(SideMargin, VerticalMargin, gbPre.Width,
									lblPre2.Bottom + VerticalMargin * 3);
			// 主要条件
			gbMain.Width = gbPre.Width;
			SetCheckBoxBound(chkMain, null);
			SetLabelBounds(lblMain1, chkMain, gbMain);
			SetInputControlLocation(iudMain, lblMain1, gbMain);
			SetLabelBounds(lblMain2, iudMain, gbMain);
			SetInputControlLocation(pudMain, lblMain2, gbMain);
			SetLabelBounds(lblMain3, pudMain, gbMain);
			// Main is placed below Pre's bottom edge, so Pre must be laid out first.
			gbMain.SetBounds(SideMargin, gbPre.Bottom + VerticalMargin * 3, gbMain.Width,
									lblMain3.Bottom + VerticalMargin * 3);
		}

		protected override void SetControlValue() {
			chkPre.Checked =  _con.Pre.Use;
			chkMain.Checked =  _con.Main.Use;
			pudPre.Value = _con.Pre.Value;
			iudMain.Value = _con.Main.Days;
			pudMain.Value = _con.Main.Value;
			// Indices 0 to 2 caption the Pre group and 3 to 6 the Main group, in the same order
			// the controls are laid out.
			chkPre.Text = Texts.PreMain[0];
			lblPre1.Text = Texts.PreMain[1];
			lblPre2.Text = Texts.PreMain[2];
			chkMain.Text = Texts.PreMain[3];
			lblMain1.Text = Texts.PreMain[4];
			lblMain2.Text = Texts.PreMain[5];
			lblMain3.Text = Texts.PreMain[6];
		}

		protected override void SetViewMode() {
			// The view stays in PreMain mode whatever mode the caller had in mind.
			ViewMode = ConditionViewMode.PreMain;
		}

		public override void UpdateCondition() {
			_con.Pre.Use = chkPre.Checked;
			_con.Main.Use = chkMain.Checked;
			_con.Pre.Value = pudPre.Value;
			_con.Main.Value = pudMain.Value;
			_con.Main.Days = iudMain.Value;
		}
	}
}

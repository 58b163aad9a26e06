/*
 * Shows and edits the Pre and Main parts of a buy condition, each as a group box holding a
 * checkbox, two labels and a percentage spinner. The constructor stores the condition and then
 * runs the base Init, which calls SetViewMode, CreateControls, SetControlValue and
 * SetControlLocation in that order. Edits stay in the controls until UpdateCondition copies them
 * back, and GetIsEdited compares the controls with the stored condition.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	public class BalanceBuy2PreMainView : ConditionViewBase
	{
		private BalanceBuyConditionMid _con;

		private GroupBox gbPre;
		private GroupBox gbMain;

		private CheckBox chkPre;
		private CheckBox chkMain;

		private Label lblPre1;
		private Label lblPre2;
		private Label lblMain1;
		private Label lblMain2;

		private PercentageUpDown pudPre;
		private PercentageUpDown pudMain1;

		public BalanceBuy2PreMainView(Control container, ConditionText txt, BalanceBuyConditionMid condition)
			: base(container, txt, condition) {
			// This must come before Init, because SetControlValue reads _con during
			// initialisation.
			_con = condition;
			this.Init();
		}

		protected override void CreateControls() {
			this.gbPre = new GroupBox();
			this.gbPre.Text = "前提条件";

			this.gbMain = new GroupBox();
			this.gbMain.Text = "主要条件";

			this.chkPre = new CheckBox();
			this.chkMain = new CheckBox();

			this.lblPre1 = new Label();
			this.lblPre2 = new Label();
			this.lblMain1 = new Label();
			this.lblMain2 = new Label();

			this.pudPre = new PercentageUpDown();
			this.pudMain1 = new PercentageUpDown();

			this.gbPre.Controls.AddRange(
				new Control[]
				{
					this.chkPre,
					this.lblPre1,
					this.lblPre2,
					this.pudPre,
				});

			this.gbMain.Controls.AddRange(
				new Control[]
				{
					this.chkMain,
					this.lblMain1,
					this.lblMain2,
					this.pudMain1,
				});

			// Only the group boxes are added to the container directly, so Init's loop sets their
			// FlatStyle and anchoring, and SetTitleFont recurses into them to restyle the
			// checkboxes.
			this.ViewContainer.Controls.AddRange(
				new Control[]
				{
					this.gbPre,
					this.gbMain,
				});
		}

		/// <summary>
		/// Returns true as soon as any checkbox or spinner differs from the condition; for example,
		/// chkPre checked while Pre.Use is false.
		/// </summary>
		protected override bool GetIsEdited() {
			return
				this.chkPre.Checked != _con.Pre.Use
				|| this.chkMain.Checked != _con.Main.Use
				|| this.pudPre.Value != _con.Pre.Value
				|| this.pudMain1.Value != _con.Main.Value;
		}

		/// <summary>
		/// This runs after Init and again on every container resize, placing each group's children
		/// top to bottom before sizing the group itself.
		/// </summary>
		protected override void SetControlLocation() {
			this.gbPre.Width = this.ViewContainer.Width - this.SideMargin * 2;
			this.SetCheckBoxBound(this.chkPre, null);
			this.SetLabelBounds(this.lblPre1, this.chkPre, this.gbPre);
			this.SetInputControlLocation(this.pudPre, this.lblPre1, this.gbPre);
			// Because pudPre is not a CheckBox, this uses the Control overload, which places the
			// label right of the spinner or wraps it below.
			this.SetLabelBounds(this.lblPre2, this.pudPre, this.gbPre);
			// The group sits at (5, 5), and its height ends 15 pixels below lblPre2.
			this.gbPre.Bounds = new System.Drawing.Rectangle(new System.Drawing.Point(this.SideMargin, this.VerticalMargin), new System.Drawing.Size(this.gbPre.Width, this.lblPre2.Bottom + this.VerticalMargin * 3));

			this.gbMain.Width = gbPre.Width;
			this.SetCheckBoxBound(this.chkMain, null);
			this.SetLabelBounds(this.lblMain1, this.chkMain, this.gbMain);
			this.SetInputControlLocation(this.pudMain1, this.lblMain1, this.gbMain);
			this.SetLabelBounds(this.lblMain2, this.pudMain1, this.gbMain);
			// gbMain starts 15 pixels below gbPre and reuses its width.
			this.gbMain.Bounds = new System.Drawing.Rectangle(new System.Drawing.Point(this.SideMargin, this.gbPre.Bottom + this.VerticalMargin * 3), new System.Drawing.Size(this.gbMain.Width, this.lblMain2.Bottom + this.VerticalMargin * 3));
		}

		protected override void SetControlValue() {
			this.chkPre.Checked = _con.Pre.Use;
			this.chkMain.Checked = _con.Main.Use;

			this.pudPre.Value = _con.Pre.Value;
			this.pudMain1.Value = _con.Main.Value;

			// Indices 0 to 2 label the Pre group and 3 to 5 the Main group; the texts must be set
			// here because SetControlLocation measures them afterwards.
			this.chkPre.Text = this.Texts.PreMain[0];
			this.lblPre1.Text = this.Texts.PreMain[1];
			this.lblPre2.Text = this.Texts.PreMain[2];
			this.chkMain.Text = this.Texts.PreMain[3];
			this.lblMain1.Text = this.Texts.PreMain[4];
			this.lblMain2.Text = this.Texts.PreMain[5];
		}

		protected override void SetViewMode() {
			this.ViewMode = ConditionViewMode.PreMain;
		}

		/// <summary>
		/// This is the only place the view writes to _con.
		/// </summary>
		public override void UpdateCondition() {
			_con.Pre.Use = this.chkPre.Checked;
			_con.Main.Use = this.chkMain.Checked;

			_con.Pre.Value = this.pudPre.Value;
			_con.Main.Value = this.pudMain1.Value;
		}
	}
}

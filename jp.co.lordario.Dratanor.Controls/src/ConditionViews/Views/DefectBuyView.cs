/*
 * Edits a defect-buy condition in two group boxes: a precondition with an on/off check box and one
 * percentage, and a main condition with an on/off check box, a day count and a percentage. The
 * controls are laid out in chains, each placed from the one before. They are filled from the
 * condition and its text table, compared against it to detect edits, and written back to it by
 * UpdateCondition.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	public class DefectBuyView : ConditionViewBase
	{
		/// <summary>
		/// Condition being edited; the overrides below read it and UpdateCondition writes into it,
		/// so it is assigned before Init() is called.
		/// </summary>
		DefectBuyCondition _con;

		CheckBox chkPre;
		CheckBox chkMain;
		Label lblMain1_1;
		Label lblMain1_2;
		Label lblPre1_1;
		Label lblPre1_2;
		Label lblMain1_3;
		PercentageUpDown pudPre;
		PercentageUpDown pudMain;
		IntegerUpDown iudMain;
		GroupBox gbPre;
		GroupBox gbMain;

		public DefectBuyView(
			Control container, ConditionText texts, DefectBuyCondition condition)
			: base(container, texts, condition)
		{
			_con = condition;
			Init();
		}

		protected override void CreateControls()
		{
			gbMain = new GroupBox();
			gbPre = new GroupBox();
			chkPre = new CheckBox();
			chkMain = new CheckBox();
			pudMain = new PercentageUpDown();
			pudPre = new PercentageUpDown();
			iudMain = new IntegerUpDown();
			lblMain1_1 = new Label();
			lblMain1_2 = new Label();
			lblMain1_3 = new Label();
			lblPre1_1 = new Label();
			lblPre1_2 = new Label();

			gbPre.Text = "前提条件";
			gbMain.Text = "主要条件";
			gbPre.Controls.AddRange(new Control[]
			{
                chkPre,
                lblPre1_1,
                lblPre1_2,
                pudPre});
			gbMain.Controls.AddRange(new Control[]
			{
                chkMain,
                lblMain1_1,
                lblMain1_2,
                lblMain1_3,
                iudMain,
                pudMain});
			ViewContainer.Controls.AddRange(new Control[]
			{
				gbPre,
				gbMain
			});

		}

		/// <summary>
		/// True as soon as any of the five controls differs from its condition field; the
		/// precondition percentage maps to Pre.Value, while the main day count and percentage map
		/// to Main.Days and Main.Percent.
		/// </summary>
		protected override bool GetIsEdited()
		{
			return chkPre.Checked != _con.Pre.Use
				|| chkMain.Checked != _con.Main.Use
				|| pudPre.Value != _con.Pre.Value
				|| pudMain.Value != _con.Main.Percent
				|| iudMain.Value != _con.Main.Days;
		}

		protected override void SetControlLocation()
		{
			gbPre.Width = ViewContainer.Width - SideMargin * 2;
			gbMain.Width = gbPre.Width;

			SetCheckBoxBound(chkPre, null);
			SetLabelBounds(lblPre1_1, chkPre, gbPre);
			SetInputControlLocation(pudPre, lblPre1_1, gbPre);
			SetLabelBounds(lblPre1_2, pudPre, gbPre);
			// The box height reaches the bottom of its last label plus two vertical margins, and
			// it must be set before gbMain reads gbPre.Bottom below.
			gbPre.SetBounds(SideMargin, VerticalMargin, gbPre.Width, lblPre1_2.Bottom + VerticalMargin * 2);

			SetCheckBoxBound(chkMain, null);
			SetLabelBounds(lblMain1_1, chkMain, gbMain);
			SetInputControlLocation(iudMain, lblMain1_1, gbMain);
			SetLabelBounds(lblMain1_2, iudMain, gbMain);
			SetInputControlLocation(pudMain, lblMain1_2, gbMain);
			SetLabelBounds(lblMain1_3, pudMain, gbMain);
			// The main box sits three vertical margins below the precondition box.
			gbMain.SetBounds(SideMargin, gbPre.Bottom + VerticalMargin*3, gbMain.Width, lblMain1_3.Bottom + VerticalMargin * 2);
		}

		protected override void SetControlValue()
		{
			// PreMain holds seven strings in reading order: 0 to 2 are the precondition check box
			// and the labels before and after its percentage, and 3 to 6 are the main check box
			// and the labels before, between and after the day count and percentage.
			chkPre.Text = Texts.PreMain[0];
			lblPre1_1.Text = Texts.PreMain[1];
			lblPre1_2.Text = Texts.PreMain[2];

			chkMain.Text = Texts.PreMain[3];
			lblMain1_1.Text = Texts.PreMain[4];
			lblMain1_2.Text = Texts.PreMain[5];
			lblMain1_3.Text = Texts.PreMain[6];

			chkPre.Checked = _con.Pre.Use;
			chkMain.Checked = _con.Main.Use;
			pudPre.Value = _con.Pre.Value;
			pudMain.Value = _con.Main.Percent;
			iudMain.Value = _con.Main.Days;
		}

		protected override void SetViewMode()
		{
			ViewMode = ConditionViewMode.PreMain;
		}

		public override void UpdateCondition()
		{
			_con.Pre.Use = chkPre.Checked;
			_con.Main.Use = chkMain.Checked;
			_con.Pre.Value = pudPre.Value;
			_con.Main.Days = iudMain.Value;
			_con.Main.Percent = pudMain.Value;
		}
	}
}

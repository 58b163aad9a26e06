/*
 * Edits an UnqualifiedCondition through four rows, each switched on by a checkbox: price (span and
 * none-trade days), fluctuation (span and percentage), volume (span and average) and minimum
 * price. SetControlValue copies the condition values and caption texts into the controls.
 * GetIsEdited compares the controls against the condition, and UpdateCondition writes the control
 * values back; all three use the same pairing of control and sub-condition field.
 * SetControlLocation places each control relative to the one before it inside a single group box.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// UnqualifiedView の概要の説明です。
	/// </summary>
	public class UnqualifiedView : ConditionViewBase
	{
		/// <summary>
		/// The condition being edited; read by every override and written only by UpdateCondition.
		/// </summary>
		private UnqualifiedCondition _con;
		private GroupBox gb;
		private CheckBox chk1;
		private CheckBox chk2;
		private CheckBox chk3;
		private CheckBox chk4;
		private Label lbl1_1;
		private Label lbl1_2;
		private Label lbl1_3;
		private Label lbl2_1;
		private Label lbl2_2;
		private Label lbl2_3;
		private Label lbl3_1;
		private Label lbl3_2;
		private Label lbl3_3;
		private Label lbl4_1;
		private Label lbl4_2;
		private IntegerUpDown iud1_1;
		private IntegerUpDown iud1_2;
		private IntegerUpDown iud2;
		private IntegerUpDown iud3;
		private IntegerUpDown iud4;
		private PercentageUpDown pud2;
		private FloatUpDown fud3;
		public UnqualifiedView( Control container, ConditionText txt, UnqualifiedCondition condition ) : base(container, txt, condition)
		{
			// Must stay before Init, because the overrides here read _con and would find it null
			// if Init invoked them first.
			_con = condition;
			Init();
		}

		protected override void CreateControls()
		{
			gb = new GroupBox();
			chk1 = new CheckBox();
			chk2 = new CheckBox();
			chk3 = new CheckBox();
			chk4 = new CheckBox();
			lbl1_1 = new Label();
			lbl1_2 = new Label();
			lbl1_3 = new Label();
			lbl2_1 = new Label();
			lbl2_2 = new Label();
			lbl2_3 = new Label();
			lbl3_1 = new Label();
			lbl3_2 = new Label();
			lbl3_3 = new Label();
			lbl4_1 = new Label();
			lbl4_2 = new Label();
			iud1_1 = new IntegerUpDown();
			iud1_2 = new IntegerUpDown();
			iud2 = new IntegerUpDown();
			iud3 = new IntegerUpDown();
			iud4 = new IntegerUpDown();
			fud3 = new FloatUpDown();
			pud2 = new PercentageUpDown();

			// Every control goes into the group box and only gb is added to ViewContainer, so the
			// layout below positions controls inside gb.
			gb.Controls.AddRange(
				new Control[]{
								  chk1, chk2, chk3, chk4,
								  iud1_1, iud1_2, iud2, iud3, iud4, fud3, pud2,
								  lbl1_1, lbl1_2, lbl1_3, lbl2_1, lbl2_2, lbl2_3,
								  lbl3_1, lbl3_2, lbl3_3, lbl4_1, lbl4_2 } );

			ViewContainer.Controls.Add( gb );
		}

		/// <summary>
		/// Returns true as soon as any checkbox or value differs from the condition; for example,
		/// unchecking chk3 while VolumeCondition.Use is true makes it true with nothing else
		/// changed.
		/// </summary>
		protected override bool GetIsEdited()
		{
			return chk1.Checked != _con.PriceCondition.Use
				|| chk2.Checked != _con.FluctuationCondition.Use
				|| chk3.Checked != _con.VolumeCondition.Use
				|| chk4.Checked != _con.MinPriceCondition.Use
				|| iud1_1.Value != _con.PriceCondition.Span
				|| iud1_2.Value != _con.PriceCondition.NoneTradeDays
				|| iud2.Value != _con.FluctuationCondition.Span
				|| pud2.Value != _con.FluctuationCondition.Fluctuaion
				|| iud3.Value != _con.VolumeCondition.Span
				|| fud3.Value != _con.VolumeCondition.VolumeAverage
				|| iud4.Value != _con.MinPriceCondition.MinPrice;
		}

		/// <summary>
		/// The order of calls matters, since each control is positioned from the control placed
		/// just before it.
		/// </summary>
		protected override void SetControlLocation()
		{
			gb.Width = ViewContainer.Width - SideMargin * 2;
			// The first checkbox has no predecessor, so null is passed.
			SetCheckBoxBound( chk1, null );
			SetLabelBounds( lbl1_1, chk1, gb );
			SetInputControlLocation( iud1_1, lbl1_1, gb );
			SetLabelBounds( lbl1_2, iud1_1, gb );
			SetInputControlLocation( iud1_2, lbl1_2, gb );
			SetLabelBounds( lbl1_3, iud1_2, gb );
			// Each later checkbox is positioned from the trailing label of the previous row.
			SetCheckBoxBound( chk2, lbl1_3 );
			SetLabelBounds( lbl2_1, chk2, gb );
			SetInputControlLocation( iud2, lbl2_1, gb );
			SetLabelBounds( lbl2_2, iud2, gb );

			SetInputControlLocation( pud2, lbl2_2, gb );
			SetLabelBounds( lbl2_3, pud2, gb );
			SetCheckBoxBound( chk3, lbl2_3 );
			SetLabelBounds( lbl3_1, chk3, gb );
			SetInputControlLocation( iud3, lbl3_1, gb );
			SetLabelBounds( lbl3_2, iud3, gb );

			SetInputControlLocation( fud3, lbl3_2, gb );
			SetLabelBounds( lbl3_3, fud3, gb );
			SetCheckBoxBound( chk4, lbl3_3 );
			SetLabelBounds( lbl4_1, chk4, gb );
			SetInputControlLocation( iud4, lbl4_1, gb );
			SetLabelBounds( lbl4_2, iud4, gb );

			// Must run last, because the height comes from lbl4_2.Bottom plus three vertical
			// margins.
			gb.SetBounds( SideMargin, VerticalMargin, gb.Width, lbl4_2.Bottom + VerticalMargin * 3 );
		}

		protected override void SetControlValue()
		{
			chk1.Checked = _con.PriceCondition.Use;
			chk2.Checked = _con.FluctuationCondition.Use;
			chk3.Checked = _con.VolumeCondition.Use;
			chk4.Checked = _con.MinPriceCondition.Use;
			
			iud1_1.Value = _con.PriceCondition.Span;
			iud1_2.Value = _con.PriceCondition.NoneTradeDays;
			iud2.Value = _con.FluctuationCondition.Span;
			pud2.Value = _con.FluctuationCondition.Fluctuaion;
			iud3.Value = _con.VolumeCondition.Span;
			fud3.Value = _con.VolumeCondition.VolumeAverage;
			// The cast is needed because iud4 holds integers; UpdateCondition assigns iud4.Value
			// straight back to MinPrice.
			iud4.Value = (int)_con.MinPriceCondition.MinPrice;

			// Captions take Texts.PreMain indexes 0 to 14 in order, checkbox first and then labels
			// left to right, with four per row except the last row, which has three.
			chk1.Text = Texts.PreMain[0];
			lbl1_1.Text = Texts.PreMain[1];
			lbl1_2.Text = Texts.PreMain[2];
			lbl1_3.Text = Texts.PreMain[3];

			chk2.Text = Texts.PreMain[4];
			lbl2_1.Text = Texts.PreMain[5];
			lbl2_2.Text = Texts.PreMain[6];
			lbl2_3.Text = Texts.PreMain[7];

			chk3.Text = Texts.PreMain[8];
			lbl3_1.Text = Texts.PreMain[9];
			lbl3_2.Text = Texts.PreMain[10];
			lbl3_3.Text = Texts.PreMain[11];

			chk4.Text = Texts.PreMain[12];
			lbl4_1.Text = Texts.PreMain[13];
			lbl4_2.Text = Texts.PreMain[14];
		}

		/// <summary>
		/// Reports PreMain as this view's mode.
		/// </summary>
		protected override void SetViewMode()
		{
			ViewMode = ConditionViewMode.PreMain;
		}

		/// <summary>
		/// Overwrites every field of _con from the controls unconditionally, whether or not
		/// GetIsEdited reports a change.
		/// </summary>
		public override void UpdateCondition()
		{
			_con.PriceCondition.Use = chk1.Checked;
			_con.FluctuationCondition.Use = chk2.Checked;
			_con.VolumeCondition.Use = chk3.Checked;
			_con.MinPriceCondition.Use = chk4.Checked;

			_con.PriceCondition.Span = iud1_1.Value;
			_con.PriceCondition.NoneTradeDays = iud1_2.Value;
			_con.FluctuationCondition.Span = iud2.Value;
			_con.FluctuationCondition.Fluctuaion = pud2.Value;
			_con.VolumeCondition.Span = iud3.Value;
			_con.VolumeCondition.VolumeAverage = fud3.Value;
			_con.MinPriceCondition.MinPrice = iud4.Value;
		}
	}
}

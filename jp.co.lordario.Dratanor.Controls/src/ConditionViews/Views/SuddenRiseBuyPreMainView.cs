/*
 * Builds the editing panel for the prerequisite and the two main sub-conditions of a
 * SuddenRiseBuyCondition, with check boxes, labels and numeric inputs in two group boxes on the
 * view container. SetControlValue copies the condition into the controls and sets their captions
 * from Texts.PreMain. SetControlLocation lays the controls out in a chain, placing each one from
 * the one before it. GetIsEdited compares each input with its stored field, and UpdateCondition
 * writes all nine inputs back. The base class also receives the condition; _con keeps it typed as
 * SuddenRiseBuyCondition so its fields can be reached.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.UI;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews.Views
{
	/// <summary>
	/// 条件ビューの前提条件と主条件フィールド分のビュー
	/// </summary>
	public class SuddenRiseBuyPreMainView : ConditionViewBase
	{
		private SuddenRiseBuyCondition _con;

		public SuddenRiseBuyPreMainView(
			Control container,
			ConditionText txt,
			SuddenRiseBuyCondition condition)
			: base(container, txt, condition)
		{
			// _con is set before Init so that it is available to any of the overrides below that
			// Init reaches.
			this._con = condition;
			this.Init();
		}

		#region UI 生成

		private GroupBox gbPre;
		private GroupBox gbMain;
			
		private Label lblPre1;
		private Label lblPre2;
		private Label lblPre3;
		
		private Label lblMain1_1;
		private Label lblMain1_2;
		
		private Label lblMain2_1;
		private Label lblMain2_2;
		private Label lblMain2_3;
		private Label lblMain2_4;

		private Label lblNote; //"または" などのラベル

		private CheckBox chkPre;
		private CheckBox chkMain1;
		private CheckBox chkMain2;
		
		private PercentageUpDown pudPre;
		private PercentageUpDown pudMain1;
		private PercentageUpDown pudMain2;
		
		/// <summary>
		/// These hold the prerequisite day count and the two integer values of Main2; the Main2
		/// values are converted in both directions because the condition does not store them as
		/// int.
		/// </summary>
		private IntegerUpDown iudPre;
		private IntegerUpDown iudMain2_1;
		private IntegerUpDown iudMain2_2;
		
		/// <summary>
		/// 前提条件と主条件部分のUIを生成
		/// </summary>
		protected override void CreateControls()
		{
			this.gbPre = new GroupBox();
			this.gbPre.Text = "前提条件";

			this.gbMain = new GroupBox();
			this.gbMain.Text = "主要条件";

			this.chkPre = new CheckBox();
			this.chkMain1 = new CheckBox();
			this.chkMain2 = new CheckBox();

			this.lblPre1 = new Label();
			this.lblPre2 = new Label();
			this.lblPre3 = new Label();
			this.lblMain1_1 = new Label();
			this.lblMain1_2 = new Label();
			this.lblMain2_1 = new Label();
			this.lblMain2_2 = new Label();
			this.lblMain2_3 = new Label();
			this.lblMain2_4 = new Label();
			this.lblNote = new Label();
			this.lblNote.Text = "または";

			this.pudPre = new PercentageUpDown();
			this.pudMain1 = new PercentageUpDown();
			this.pudMain2 = new PercentageUpDown();
			
			this.iudPre = new IntegerUpDown();
			this.iudMain2_1 = new IntegerUpDown();
			this.iudMain2_2 = new IntegerUpDown();

			// Each group box owns its own controls, and only the two group boxes are added to
			// ViewContainer, so the inner controls are positioned relative to their group box.
			this.gbPre.Controls.AddRange(new Control[]
			{
				this.chkPre,
				this.lblPre1,
				this.lblPre2,
				this.lblPre3,
				this.pudPre,
				this.iudPre 
			});
			this.gbMain.Controls.AddRange(new Control[]
			{
				this.chkMain1,
				this.lblMain1_1,
				this.lblMain1_2,
				this.lblMain2_1,
				this.lblMain2_2,
				this.lblMain2_3,
				this.lblMain2_4,
				this.chkMain2,
				this.pudMain1,
				this.pudMain2,
				this.iudMain2_1,
				this.iudMain2_2,
				this.lblNote
			});

			this.ViewContainer.Controls.Add(this.gbPre);
			this.ViewContainer.Controls.Add(this.gbMain);
		}

		#endregion UI 生成

		/// <summary>
		/// ユーザー入力値が条件から編集されているかどうか
		/// </summary>
		/// <returns></returns>
		protected override bool GetIsEdited()
		{
			// True as soon as any one of the nine inputs differs from its condition field.
			return
				this.chkPre.Checked != this._con.Pre.Use
				|| this.chkMain1.Checked != this._con.Main1.Use
				|| this.chkMain2.Checked != this._con.Main2.Use
				|| this.iudPre.Value != this._con.Pre.Days
				|| this.pudPre.Value != this._con.Pre.Percent
				|| this.pudMain1.Value != this._con.Main1.Value
				|| this.iudMain2_1.Value != this._con.Main2.Value1
				|| this.iudMain2_2.Value != this._con.Main2.Value2
				|| this.pudMain2.Value != this._con.Main2.Percent;
		}

		/// <summary>
		/// コントロールの表示位置を設定
		/// </summary>
		protected override void SetControlLocation()
		{
			// The group width is the container width less a side margin on each side: a width of
			// 400 with a margin of 8 gives 384. gbMain copies this width later.
			this.gbPre.Width = this.ViewContainer.Width - this.SideMargin*2;

			//--- 「前提条件」の GroupBox の配置・サイズ設定

				SetCheckBoxBound(chkPre,null);
					SetLabelBounds(lblPre1,chkPre,gbPre);
						SetInputControlLocation(iudPre,lblPre1,gbPre);
						SetLabelBounds(lblPre2,this.iudPre,this.gbPre);
							SetInputControlLocation(pudPre,lblPre2,gbPre);
						SetLabelBounds(lblPre3,this.pudPre,this.gbPre);

				// The height runs to the bottom of the last label plus three vertical margins, so
				// lblPre3 must be placed before this call.
				this.gbPre.SetBounds(
					this.SideMargin,
					this.VerticalMargin,
					this.gbPre.Width,
					this.lblPre3.Bottom + this.VerticalMargin*3);

			//--- 「主要条件」の GroupBox の配置・サイズ設定

				this.gbMain.Width = this.gbPre.Width; //前提条件部と同じ幅で配置

				//"指標環境"下落時の条件部
				SetCheckBoxBound(chkMain1,null);
					SetLabelBounds(lblMain1_1,chkMain1,gbMain);
						SetInputControlLocation(pudMain1,lblMain1_1,gbMain);
						SetLabelBounds(lblMain1_2,this.pudMain1,this.gbMain);

				//"または" のラベルを配置
				this.lblNote.Location = new System.Drawing.Point(
					this.lblMain1_1.Left,
					this.lblMain1_2.Bottom + this.VerticalMargin*3);
				
				//"指標環境"上昇時の条件部
				SetCheckBoxBound(chkMain2,this.lblNote);
					SetLabelBounds(lblMain2_1,this.chkMain2,this.gbMain);
						SetInputControlLocation(iudMain2_1,lblMain2_1,gbMain);
						SetLabelBounds(lblMain2_2,this.iudMain2_1,this.gbMain);
							SetInputControlLocation(iudMain2_2,lblMain2_2,this.gbMain);
							SetLabelBounds(lblMain2_3,this.iudMain2_2,this.gbMain);
								SetInputControlLocation(pudMain2,lblMain2_3,this.gbMain);
							SetLabelBounds(lblMain2_4,this.pudMain2,this.gbMain);
				
				// The top is taken from gbPre.Bottom, so the prerequisite group must be bounded
				// first. The height again ends three margins below the last label.
				this.gbMain.SetBounds(
					this.SideMargin,
					this.gbPre.Bottom + this.VerticalMargin*3,
					this.gbMain.Width,
					this.lblMain2_4.Bottom + this.VerticalMargin*3);
		}

		/// <summary>
		/// コントロールの編集可・不可やキャプションを設定する
		/// </summary>
		protected override void SetControlValue()
		{
			this.chkPre.Checked = this._con.Pre.Use;
			this.chkMain1.Checked = this._con.Main1.Use;
			this.chkMain2.Checked = this._con.Main2.Use;
			this.iudPre.Value = this._con.Pre.Days;
			this.pudPre.Value = this._con.Pre.Percent;
			this.pudMain1.Value = this._con.Main1.Value;
			
			// The (int) casts drop any fraction, so a stored 5.7 appears as 5.
			this.iudMain2_1.Value = (int)this._con.Main2.Value1;
			this.iudMain2_2.Value = (int)this._con.Main2.Value2;

			this.pudMain2.Value = this._con.Main2.Percent;

			//--- テキストの設定 (条件や状況により、テキストを変更する場合などは必要な箇所に移動してください)

			this.chkPre.Text = Texts.PreMain[0];
			this.lblPre1.Text = Texts.PreMain[1];
			this.lblPre2.Text = Texts.PreMain[2];
			this.lblPre3.Text = Texts.PreMain[3];

			this.chkMain1.Text = Texts.PreMain[4];
			this.lblMain1_1.Text = Texts.PreMain[5];
			this.lblMain1_2.Text = Texts.PreMain[6];

			this.chkMain2.Text = Texts.PreMain[7];
			this.lblMain2_1.Text = Texts.PreMain[8];
			this.lblMain2_2.Text = Texts.PreMain[9];
			this.lblMain2_3.Text = Texts.PreMain[10];
			this.lblMain2_4.Text = Texts.PreMain[11];
		}

		/// <summary>
		/// ビューの表示モードを設定
		/// </summary>
		protected override void SetViewMode()
		{
			this.ViewMode = ConditionViewMode.PreMain;
		}

		/// <summary>
		/// ユーザー入力値を条件へ更新
		/// </summary>
		public override void UpdateCondition()
		{
			// Overwrites every field whether it was edited or not. The Main2 values come from
			// integer inputs, so 5 is stored as 5.0.
			this._con.Pre.Use = this.chkPre.Checked;
			this._con.Main1.Use = this.chkMain1.Checked;
			this._con.Main2.Use = this.chkMain2.Checked;
			this._con.Pre.Days = this.iudPre.Value;
			this._con.Pre.Percent = this.pudPre.Value;
			this._con.Main1.Value = this.pudMain1.Value;
			this._con.Main2.Percent = this.pudMain2.Value;
			this._con.Main2.Value1 = (double)this.iudMain2_1.Value;
			this._con.Main2.Value2 = (double)this.iudMain2_2.Value;
		}
	}
}

/*
 * A modal dialog for picking a date range with two date pickers; after OK, SelectedSpan returns
 * the start and end dates as a DateSpan. Each picker's change handler moves the other so the two
 * stay MaxSpanDays apart. While it does so, it briefly detaches the other picker's handler, so the
 * two handlers don't keep setting each other. The end date starts at today, or at the last date
 * passed to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario;

namespace jp.co.lordario.Stock.UI
{
	// Core版で必要な日付選択ウィンドウ
	public class FormTargetSpanCalender : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DateTimePicker date1;
		private System.Windows.Forms.DateTimePicker date2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The number of days the handlers keep between start and end. The default of 365 matches
		/// the one-year text shown in label2.
		/// </summary>
		private int _maxSpanDays = 365;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormTargetSpanCalender()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// date2_ValueChanged is already wired by InitializeComponent, so this also sets date1
			// to MaxSpanDays earlier, e.g. today minus 365 days.
			date2.Value = DateTime.Today;
		}

		public FormTargetSpanCalender(DateTime defaultLastDate) : this()
		{
			this.date2.Value = defaultLastDate;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public DateSpan SelectedSpan
		{
			get
			{
				// あえてこの形式でプロパティを定義しました。
				DateTime t = date1.Value;
				// Only the date part of each picker is kept, so any time of day is dropped from
				// the span.
				return new DateSpan(t.Date, date2.Value.Date);
			}
		}

		public int MaxSpanDays
		{
			get
			{
				return _maxSpanDays;
			}
			set
			{
				// 0以下の値のセットは無視します。
				if(value > 0)
				{
					// A value of zero or below is ignored, so the handlers never apply a zero or
					// negative gap.
					_maxSpanDays = value;
				}
			}
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.date1 = new System.Windows.Forms.DateTimePicker();
			this.date2 = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(144, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(224, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "キャンセル";
			// 
			// date1
			// 
			this.date1.Location = new System.Drawing.Point(8, 32);
			this.date1.Name = "date1";
			this.date1.Size = new System.Drawing.Size(128, 19);
			this.date1.TabIndex = 2;
			this.date1.ValueChanged += new System.EventHandler(this.date1_ValueChanged);
			// 
			// date2
			// 
			this.date2.Location = new System.Drawing.Point(168, 32);
			this.date2.Name = "date2";
			this.date2.Size = new System.Drawing.Size(128, 19);
			this.date2.TabIndex = 2;
			this.date2.ValueChanged += new System.EventHandler(this.date2_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(144, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "～";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "選択できる期間は1年間です。";
			// 
			// FormTargetSpanCalender
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 12F);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(306, 96);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.date1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.date2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTargetSpanCalender";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "期間選択";
			this.ResumeLayout(false);

		}
		#endregion

		private void date1_ValueChanged(object sender, EventArgs e)
		{
			date2.ValueChanged -= new EventHandler(this.date2_ValueChanged);
			// Because date2's handler is detached first, this assignment doesn't fire
			// date2_ValueChanged and move date1 back in turn.
			date2.Value = date1.Value.AddDays(MaxSpanDays);
			date2.ValueChanged += new EventHandler(this.date2_ValueChanged);
		}

		private void date2_ValueChanged(object sender, EventArgs e)
		{
			date1.ValueChanged -= new EventHandler(this.date1_ValueChanged);
			date1.Value = date2.Value.AddDays(-MaxSpanDays);
			date1.ValueChanged += new EventHandler(this.date1_ValueChanged);
		}

	}
}

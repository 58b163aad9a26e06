/*
 * Modal date picker: a MonthCalendar limited to a single day inside a DateSpan range, with OK and
 * Cancel buttons that close the form through DialogResult. SelectedDate drops the time part both
 * when it sets the date and when it reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario;

namespace jp.co.lordario.UI
{
	/// <summary>
	/// 期間内の日付をカレンダーから選ぶダイアログです。
	/// </summary>
	public class CalenderDialog : Form
	{
		private MonthCalendar calendar;
		private Button btnOK;
		private Button btnCancel;

		public CalenderDialog(DateTime selectedDate, DateSpan span)
		{
			this.calendar = new MonthCalendar();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.calendar.Location = new Point(8, 8);
			this.calendar.MaxSelectionCount = 1;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(8, 176);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(89, 176);
			this.btnCancel.Text = "キャンセル";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(200, 208);
			this.Controls.AddRange(new Control[] { this.calendar, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "カレンダー";

			// The range is applied before the date, so the initial date is checked against the new
			// bounds rather than the calendar's defaults.
			this.Span = span;
			this.SelectedDate = selectedDate;
		}

		/// <summary>選べる期間です。期間外の日付は選べません。</summary>
		public DateSpan Span
		{
			set
			{
				// MinDate must not pass MaxDate while both change, so both are widened first.
				calendar.MinDate = DateTimePicker.MinimumDateTime;
				calendar.MaxDate = DateTimePicker.MaximumDateTime;
				// Only the Date parts are used, so the whole first and last days of the span can
				// be chosen.
				calendar.MinDate = value.Start.Date;
				calendar.MaxDate = value.End.Date;
			}
		}

		public DateTime SelectedDate
		{
			// With MaxSelectionCount 1, SelectionStart is the single chosen day.
			get { return calendar.SelectionStart.Date; }
			// A date outside MinDate to MaxDate makes MonthCalendar throw, so the value must lie
			// inside Span.
			set { calendar.SetDate(value.Date); }
		}
	}
}

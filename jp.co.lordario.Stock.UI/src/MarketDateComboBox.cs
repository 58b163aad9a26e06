/*
 * A drop-down list of trading dates, stored as strings in the given date format and read back with
 * DateTime.Parse. SetDateList fills it either from an array or from stock records starting at an
 * offset. It then selects the last item and enables the control only if it holds items. A context
 * menu offers a calendar for jumping to a listed date and, when EnableChangeSpan is true, a span
 * dialog whose result is raised through SelectedSpanChanged. The menu is rebuilt whenever
 * EnableChangeSpan changes. StartDate, LastDate and GetDateSpan read the first and last items and
 * throw when the list is empty.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 株価データの立会日をリスト表示するコントロールです。
	/// </summary>
	public class MarketDateComboBox : System.Windows.Forms.ComboBox
	{
		private string _dateTextFormat;
		private bool _enableChangeSpan;
		
		/// <summary>
		/// 選択された期間が変更されたときに発生します。
		/// </summary>
		public event DateSpanChangeEventHandler SelectedSpanChanged;

		/// <summary>
		/// MarketDateComboxBoxクラスの新しいインスタンスの初期化をします。
		/// </summary>
		public MarketDateComboBox() : this("yyyy/MM/dd")
		{
			
		}

		/// <summary>
		/// 主に形式を指定して、MarketDateComboxBoxクラスの新しいインスタンスの初期化をします。
		/// </summary>
		/// <param name="dateTextFormat"></param>
		public MarketDateComboBox(string dateTextFormat)
		{
			// The control starts disabled, and SetEnabled turns it on once items are loaded.
			this.Enabled = false;
			// DropDownList stops the user from typing text, so every selection is one of the
			// formatted dates.
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		
			_dateTextFormat = dateTextFormat;

			// EnableChangeSpan is still false here, so only the calendar item is created.
			CreateContextMenu();
		}

		//動的にコンテキストメニューを作成する
		private void CreateContextMenu()
		{
			// The existing menu is reused and cleared, so toggling EnableChangeSpan doesn't add
			// duplicate items.
			if(this.ContextMenu == null)
			{
				this.ContextMenu = new ContextMenu();
			}
			else
			{
				this.ContextMenu.MenuItems.Clear();
			}

			if(EnableChangeSpan)
			{
				this.ContextMenu.MenuItems.Add(
					new MenuItem("期間選択", new EventHandler(this.SelectSpanMenuItem_Click)));
			}
			
			this.ContextMenu.MenuItems.Add(
				new MenuItem("カレンダー", new EventHandler(this.ShowCalenderMenu_Click)));

		}
		
		// カレンダーからの日付選択
		private void ShowCalenderMenu_Click(object sender, EventArgs e)
		{
			using(CalenderDialog dlg = new CalenderDialog(SelectedDate, GetDateSpan()))
			{
				dlg.SelectedDate = this.SelectedDate;
				dlg.Span = GetDateSpan();

				// The calendar is shown again until the user picks a date found in the list or
				// answers No to the retry prompt. Cancelling the calendar also ends the loop.
				while(dlg.ShowDialog(this.Parent) == DialogResult.OK)
				{
					int i = SearchDate(dlg.SelectedDate);
					if(i > -1)
					{
						// 条件が満たされれば、抜けます。
						SelectedIndex = i;
						break;
					}

					if(MessageBox.Show(this, 
						"指定された日付は有効な立会日ではありません。正しい日付を選択してください。",  
						"日付選択", 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question, 
						MessageBoxDefaultButton.Button1) == DialogResult.No)
					{
						break;
					}
				}
			}
		}

		// テーク・コア・ストック特有の処理。期間選択・
		private void SelectSpanMenuItem_Click(object sender, EventArgs e)
		{
			// The span dialog's end date starts at the last listed date, and its start date
			// follows MaxSpanDays earlier.
			using(FormTargetSpanCalender dlg = new FormTargetSpanCalender(LastDate))
			{
				if(dlg.ShowDialog(this) == DialogResult.OK)
				{
					if(SelectedSpanChanged != null)
					{
						// The event is raised only on OK. The chosen span is passed on, and the
						// items of this control are left unchanged.
						SelectedSpanChanged(this, dlg.SelectedSpan);
					}
				}
			}
		}
		
		/// <summary>
		/// 日付を基に条件に一致するアイテムのインデックスを取得します。
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		private int SearchDate(DateTime date)
		{
			// The match is on exact formatted text, so a date not in the list returns -1.
			return Items.IndexOf(date.ToString(_dateTextFormat));
		}

		/// <summary>
		/// 日付を表示します。
		/// </summary>
		/// <param name="dateList"></param>
		public void SetDateList(DateTime[] dateList)
		{
			if(dateList == null)
			{
				throw new ArgumentNullException("dateList");
			}

			this.BeginUpdate();

			Items.Clear();

			foreach(DateTime d in dateList)
			{
				Items.Add(d.ToString(_dateTextFormat));
			}

			if(Items.Count > 0)
			{
				// The last item in list order is selected after each load.
				this.SelectedIndex = Items.Count - 1;
			}

			SetEnabled();
			this.EndUpdate();
		}

		/// <summary>
		/// 株価データから日付を表示します。
		/// </summary>
		/// <param name="stockData"></param>
		/// <param name="offset"></param>
		public void SetDateList(StockData stockData, int offset)
		{
			if(stockData == null)
			{
				throw new ArgumentNullException("stockData");
			}
			
			// An offset equal to Count is allowed. It loads no items, so the control is disabled.
			if(offset < 0 || offset > stockData.Count)
			{
				throw new ArgumentOutOfRangeException("offset", offset, "オフセットの値は0～株価データレコード数を指定する必要があります。");
			}
			
			this.BeginUpdate();

			Items.Clear();
			for(int i = offset; i < stockData.Count; i++)
			{
				Items.Add(stockData[i].MarketDate.ToString(_dateTextFormat));
			}

			if(Items.Count > 0)
			{
				this.SelectedIndex = Items.Count - 1;
			}

			SetEnabled();
			this.EndUpdate();
		}

		/// <summary>
		/// 期間を取得する。
		/// </summary>
		/// <returns></returns>
		public DateSpan GetDateSpan()
		{
			if(Items.Count == 0)
			{
				throw new InvalidOperationException("日付がセットされていないため、この操作は無効です。");
			}
			
			return new DateSpan(StartDate, LastDate);
		}

		/// <summary>
		/// 期間変更の操作を可能にするか否かを取得または設定します。
		/// </summary>
		public bool EnableChangeSpan
		{
			get
			{
				return _enableChangeSpan;
			}
			set
			{
				// An unchanged value returns early, so the menu isn't rebuilt needlessly.
				if(_enableChangeSpan == value)
				{
					return;
				}
				_enableChangeSpan = value;
				CreateContextMenu();
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public DateTime SelectedDate
		{
			get
			{
				if(SelectedIndex >= 0 &&  SelectedIndex < Items.Count)
				{
					// The display text is parsed back into a date, so _dateTextFormat must be a
					// form DateTime.Parse can read.
					return DateTime.Parse(SelectedItem.ToString());
				}
				throw new InvalidOperationException("日付がセットされていないため、日付を取得することはできません。");
			}
			set
			{
				// A date not in the list is ignored and the current selection stays.
				int i = SearchDate(value);

				if(i >= 0)
				{
					SelectedIndex = i;
				}
			}
		}
		
		public DateTime LastDate
		{
			get
			{
				if(Items.Count == 0)
				{
					throw new InvalidOperationException("日付がセットされていないため、この操作は無効です。");
				}

				// The last item is taken as the end of the span, and the first item as its start.
				return DateTime.Parse(this.Items[Items.Count - 1].ToString());
			}
		}

		public DateTime StartDate
		{
			get
			{
				if(Items.Count == 0)
				{
					throw new InvalidOperationException("日付がセットされていないため、この操作は無効です。");
				}

				return DateTime.Parse(this.Items[0].ToString());
			}
		}

		private void SetEnabled()
		{
			this.Enabled = (Items.Count > 0);
		}
	}
}

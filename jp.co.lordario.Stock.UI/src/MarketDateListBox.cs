/*
 * A multi-select list box of dates, stored as strings in a date format (yyyy/MM/dd unless another
 * is given) and read back with DateTime.Parse. SetDateList replaces the items, selects the last
 * one added, sorts the items as text and enables the control. GetDateList, GetSelectedDateList and
 * SelectedDate return the items as dates. GetDateSpan uses the first and last items after sorting.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 株価データの日付をリスト表示するコントロールです。
	/// </summary>
	public class MarketDateListBox : ListBox
	{
		public MarketDateListBox() : this(null)
		{
		}
		
		private string _dateTextFormat = "yyyy/MM/dd";
		/// <summary>
		/// MarketDateListBoxクラスの新しいインスタンスの初期化をします。
		/// </summary>
		/// <param name="dateTextFormat">日付の表示形式を指定します。</param>
		public MarketDateListBox(string dateTextFormat)
		{
			if(dateTextFormat != null)
			{
				_dateTextFormat = dateTextFormat;
			}
			
			// DesignMode isn't yet set while the constructor runs, so the control normally starts
			// disabled until SetDateList loads dates.
			this.Enabled = this.DesignMode ;
			SelectionMode = SelectionMode.MultiExtended;
		}

		/// <summary>
		/// 日付を指定して、アイテムのインデックスを取得します。
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public int FindDate(DateTime date)
		{
			// FindStringExact matches the whole formatted text and returns -1 when no item
			// matches.
			return FindStringExact(date.ToString(DateTextFormat));
		}

		/// <summary>
		/// 表示する日付リストを変更します。
		/// </summary>
		/// <param name="dateList"></param>
		public void SetDateList(DateTime[] dateList)
		{
			if(dateList == null)
				throw new ArgumentNullException("dateList");

			// An empty array returns early, leaving the previous items and enabled state as they
			// were.
			if(dateList.Length == 0)
				return;

			this.BeginUpdate();

			Items.Clear();
			for(int i=0;i < dateList.Length; i++)
			{
				Items.Add(dateList[i].ToString(_dateTextFormat));
			}

			if(Items.Count > 0)
			{
				this.SelectedIndex = Items.Count - 1;
				// Sort compares the text. With yyyy/MM/dd, text order is the same as date order,
				// e.g. 2023/09/30 sorts before 2023/10/01.
				Sort();

				this.Enabled = true;
			}
			else 
			{
				this.Enabled = false;
			}

			this.EndUpdate();
		}

		public DateTime[] GetDateList()
		{
			DateTime[] list = new DateTime[Items.Count];
			if(list.Length > 0)
				for(int i=0; i < Items.Count; i++)
				{
					list[i] = DateTime.Parse(Items[i].ToString());
				}

			return list;
		}

		/// <summary>
		/// 選択されている立会日を取得します。
		/// </summary>
		public DateTime SelectedDate
		{
			get
			{
				if(SelectedIndex < 0 || SelectedIndex > Items.Count - 1)
				{
					throw new InvalidOperationException("選択されている日付はありません。");
				}
					
				return DateTime.Parse(SelectedItem.ToString());
			}
		}

		/// <summary>
		/// 選択している立会日の集合を取得します。
		/// </summary>
		public DateTime[] GetSelectedDateList()
		{
			// The dates come back in SelectedItems order, with one entry per selected row.
			DateTime[] conds = new DateTime[SelectedItems.Count];
			if(conds.Length > 0)
			{
				for(int i=0; i < SelectedItems.Count; i++)
				{
					conds[i] = DateTime.Parse(SelectedItems[i].ToString());
				}
			}

			return conds;
		}

		/// <summary>
		/// このボードが現在持っている立会日の期間を取得します。
		/// </summary>
		/// <returns></returns>
		public DateSpan GetDateSpan()
		{
			if(Items.Count == 0)
			{
				throw new InvalidOperationException("日付がセットされていないためこの操作は無効です。");
			}
			
			return new DateSpan(
				DateTime.Parse(Items[0].ToString()), 
				DateTime.Parse(Items[Items.Count - 1].ToString()));
		}

		public string DateTextFormat
		{
			get
			{
				return _dateTextFormat;
			}
		}
	}
}

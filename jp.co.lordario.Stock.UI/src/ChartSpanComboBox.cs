/*
 * A drop-down list of six fixed chart spans from one month to two years, each held as a
 * ChartSpanListItem, with the six-month entry selected at start.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class ChartSpanComboBox : ComboBox
	{
		public ChartSpanComboBox()
		{
			SetItemList();

			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// アイテムを用意する
		/// </summary>
		private void SetItemList()
		{
			// 1ヶ月
			Items.Add(new ChartSpanListItem(new TimeSpan(31, 0, 0, 0, 0), "1ヶ月"));
			// 3ヶ月
			Items.Add(new ChartSpanListItem(new TimeSpan(90, 0, 0, 0, 0), "3ヶ月"));
			// 6ヶ月
			Items.Add(new ChartSpanListItem(new TimeSpan(182, 0, 0, 0, 0), "6ヶ月"));
			// 1年
			Items.Add(new ChartSpanListItem(new TimeSpan(365, 0, 0, 0, 0), "1年"));
			// 1年半
			Items.Add(new ChartSpanListItem(new TimeSpan(547, 0, 0, 0, 0), "1年半"));
			// 2年
			Items.Add(new ChartSpanListItem(new TimeSpan(730, 0, 0, 0, 0), "2年"));

			this.DisplayMember = "Text";
			this.ValueMember = "Span";

			// Index 2 is the 182-day, six-month entry.
			this.SelectedIndex = 2;
		}

		public TimeSpan SelectedSpan
		{
			// Casts the selected item back to ChartSpanListItem; with no selection SelectedIndex
			// is -1 and the indexer throws.
			get { return ((ChartSpanListItem)Items[SelectedIndex]).Span; }
		}
	}
}

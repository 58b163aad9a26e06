/*
 * Drop-down of chart span counts: SetSpanList replaces every item with the given ints, and
 * DropDownList style blocks free text so each item stays an int.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// チャートの表示本数を選ぶドロップダウンです。
	/// </summary>
	public class ChartSpanComboBox_v2 : ComboBox
	{
		public ChartSpanComboBox_v2()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// 表示本数の一覧を設定します。
		/// </summary>
		public void SetSpanList(int[] days)
		{
			this.Items.Clear();
			foreach(int d in days)
			{
				this.Items.Add(d);
			}
		}

		/// <summary>
		/// 選択されている表示本数です。何も選択されていないときは例外になります。
		/// </summary>
		public int SelectedSpan
		{
			// With no selection SelectedIndex is -1, so Items[-1] throws; SetSpanList clears the
			// items and with them the selection.
			get { return (int)Items[SelectedIndex]; }
		}
	}
}

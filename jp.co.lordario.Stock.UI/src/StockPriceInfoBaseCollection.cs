using System;
using System.Collections;

namespace jp.co.lordario.Stock.UI
{
	public class StockPriceInfoBaseCollection : CollectionBase
	{
		public StockPriceInfoBaseCollection()
		{
		}

		public int Add(StockPriceInfoBase item)
		{
			// A null item is not stored and -1 is returned.
			if(item != null)
			{
				return base.List.Add(item);
			}

			return -1;
		}

		public void Add(ICollection items)
		{
			// Writes to InnerList, so there is no null filter and the CollectionBase insert hooks
			// do not run.
			base.InnerList.AddRange(items);
		}

		public void SortByIndex()
		{
			base.InnerList.Sort(new CompareByIndex());
		}

		public void Remove(StockPriceInfoBase item)
		{
			base.List.Remove(item);
		}


		public StockPriceInfoBase this[int index]
		{
			get { return base.List[index] as StockPriceInfoBase; }
		}

		public int IndexOf(StockPriceInfoBase item)
		{
			return base.List.IndexOf(item);
		}

		public void Move(int index, StockPriceInfoBase item)
		{
			// An index outside 0 to Count-1 leaves the collection unchanged. Example: with 5
			// items, index 4 removes the item, leaving 4, then inserts it at 4, which is the last
			// slot.
			if(index < 0 || index > base.Count-1)
				return;

			this.Remove(item);
	
			if(index >= base.Count)
			{
				base.List.Insert(base.Count, item);
				return;
			}

			base.List.Insert(index, item);
		}

		private class CompareByIndex : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				// Ascending order by Index.
				return ((StockPriceInfoBase)x).Index - ((StockPriceInfoBase)y).Index;
			}
		}
	}
}

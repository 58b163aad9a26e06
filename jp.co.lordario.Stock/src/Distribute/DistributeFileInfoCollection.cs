/*
 * Keeps DistributeFileInfo objects in a CollectionBase list that can be switched into a
 * kept-sorted mode. Once Sorted is set to true, Sort orders the list by market date, oldest first,
 * then by data type. From then on, every Add or AddRange re-sorts the whole list. The comparer
 * accepts only DistributeFileInfo instances.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Stock.Distribute
{
	/// <summary>
	/// <see cref="DistributeFileInfo" /> のコレクションです。
	/// </summary>
	public class DistributeFileInfoCollection : CollectionBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DistributeFileInfoCollection() : base()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="capacity"></param>
		public DistributeFileInfoCollection(int capacity) : base()
		{
			// Only presizes the inner list; the collection still starts empty.
			this.InnerList.Capacity = capacity;
		}

		#region メソッド

		/// <summary>
		/// 要素を一つ追加します。
		/// </summary>
		/// <param name="fileInfo">追加する要素。</param>
		/// <returns></returns>
		/// <remarks>Sortedがtrueの場合は要素を追加後、ソートを行います。</remarks>
		public int Add(IDistributeFileInfo fileInfo)
		{
			// A null item is dropped and reported as -1 instead of being added.
			if ( fileInfo == null )
				return -1;

			int i = this.InnerList.Add(fileInfo);

			// The returned index is where the item was appended; with Sorted on, the re-sort can
			// move the item elsewhere.
			if ( i >= 0 && this.Sorted ) this.Sort();

			return i;
		}

		/// <summary>
		/// この機能は不要になりました。
		/// </summary>
		/// <param name="fileInfo"></param>
		/// <returns></returns>
		[Obsolete("このメソッドは廃止予定です。")]
		public int Add(System.IO.FileInfo fileInfo) 
		{
			if ( fileInfo == null )
				return -1;
			// Wraps the FileInfo in a new DistributeFileInfo before storing it.
			int i = this.InnerList.Add(new DistributeFileInfo(fileInfo));
			if ( i >= 0 && this.Sorted ) this.Sort();
			return i;
		}

		/// <summary>
		/// 指定されたパスのファイルを要素として追加します。
		/// </summary>
		/// <param name="filePath"></param>
		[Obsolete("このメソッドは廃止予定です。")]
		public int Add(string filePath)
		{
			if ( filePath == null )
				return -1;
			int i = this.InnerList.Add(new DistributeFileInfo(filePath));
			if ( i >= 0 && this.Sorted ) this.Sort();
			return i;
		}
	
		/// <summary>
		/// 要素を追加します。
		/// </summary>
		/// <param name="items">追加する要素。</param>
		public void AddRange(DistributeFileInfoCollection items)
		{			
			// The AddRange overloads do not filter null.
			this.InnerList.AddRange(items);
			if ( this.Sorted ) this.Sort();
		}

		/// <summary>
		/// 要素を追加します。
		/// </summary>
		/// <param name="items">追加する要素。</param>
		public void AddRange(IDistributeFileInfo[] items)
		{
			this.InnerList.AddRange(items);
			if ( this.Sorted ) this.Sort();
		}

		#endregion
				
		#region パラメータ

		/// <summary>
		/// 指定されたインデックスの要素を、
		/// IDistributeFileInfo型にして返します。
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public IDistributeFileInfo this[int index]
		{
			// The as-cast gives null instead of throwing when an element is not an
			// IDistributeFileInfo.
			get { return this.InnerList[index] as IDistributeFileInfo; }
		}

		/// <summary>
		/// 要素を市場日の古い順、同じ日の場合はデータ種別順にソートします。
		/// </summary>
		public void Sort()
		{
			this.InnerList.Sort(new CompareItem());
			_sorted = true;
		}

		private bool _sorted;
		/// <summary>
		/// ソートされたかどうかを取得するか、自動ソートを有効にします。
		/// </summary>
		public bool Sorted
		{
			get { return _sorted; }
			set
			{
				// Switching the mode on sorts at once, so items added while it was off are ordered
				// too; Sort itself records the flag.
				if ( !_sorted && value ) Sort();
			}
		}

		#endregion

		private class CompareItem : IComparer
		{
			public int Compare(object x, object y)
			{
				// Both sides must be DistributeFileInfo; a null element or any other
				// IDistributeFileInfo implementation makes sorting throw ArgumentException.
				IDistributeFileInfo left = x as DistributeFileInfo;
				if ( left == null )
					throw new ArgumentException(x + " is not DistributeFileInfo object", "x");
				IDistributeFileInfo right = y as DistributeFileInfo;
				if ( right == null )
					throw new ArgumentException(y + " is not DistributeFileInfo object", "y");
				// 日付の古い方が先
				int result = left.MarketDate.CompareTo(right.MarketDate);
				// Files with the same market date are ordered by the numeric value of their
				// EnumStockDataType.
				if( result == 0 )
					result = left.DataType.DataType.CompareTo(right.DataType.DataType);
				return result;
			}
		}
	}


}

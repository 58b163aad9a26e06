using System;
using System.Collections.Generic;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 市場一覧を表すクラスです。
	/// </summary>
	/// <remarks>
	/// <para>
	/// このクラスは一覧を表すタイプであり主にRead Onlyプログラム用です。<br />
	/// したがって、追加する市場がnullの場合、または既に含まれている場合、
	/// 追加は無視されます(メソッドも失敗しません)。
	/// </para>
	/// </remarks>
	[Serializable]
	public class MarketCollection : List<Market>
	{
		/// <summary>
		/// MarketCollectionクラスの新しいインスタンスを初期化します。
		/// </summary>
		public MarketCollection()
		{
		}

		/// <summary>
		/// MarketCollectionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="marketList">初期化に使用する市場の配列</param>
		public MarketCollection(Market[] marketList)
		{
			if (marketList == null)
				return;
			// AddRange goes through the base list, so the null and duplicate filtering in Add is
			// not applied to this array.
			this.AddRange(marketList);
		}

		/// <summary>
		/// 市場一覧に市場を追加します。
		/// </summary>
		/// <param name="m">
		/// 追加する市場
		/// </param>
		public new void Add(Market m)
		{
			// A null market is ignored rather than rejected, as the class remarks describe.
			if (m == null)
				return;
			// IndexOf relies on Market equality, so a second equal market is dropped without an
			// error.
			if (IndexOf(m) > -1)
				return;
			base.Add(m);
		}

		/// <summary>
		/// 市場コード("09"など)でコレクションを整列します。
		/// </summary>
		public void SortByMarketCode()
		{
			this.Sort(new CompareByMarketCode());
		}

		private class CompareByMarketCode : IComparer<Market>
		{
			#region IComparer<Market> メンバ

			public int Compare(Market x, Market y)
			{
				// Compare reads MarketCode from both arguments, so a null Market in the list makes
				// the sort fail.
				return x.MarketCode.CompareTo(y.MarketCode);
			}

			#endregion
		}
	}

}

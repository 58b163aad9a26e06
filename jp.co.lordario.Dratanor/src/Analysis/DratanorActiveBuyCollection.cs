using System;
using System.Collections;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 激動買いの配列を管理するコレクションクラスです。
	/// </summary>
	[Serializable()]		//WEB参照できるようにシリアライズ化可能に
	public class DratanorActiveBuyCollection : CollectionBase
	{
		/// <summary>
		/// インデクサです。
		/// <para>指定したインデックス位置の値を保持している<see cref="DratanorActiveBuyInfo"/>
		/// インスタンスを返します。</para>
		/// </summary>
		public DratanorActiveBuyInfo this[int index]
		{
			get { return (DratanorActiveBuyInfo)InnerList[index]; }
		}

		/// <summary>
		/// 追加します。
		/// </summary>
		/// <param name="item">追加するZizai.ActiveBuyInfoインスタンス</param>
		/// <returns>追加された位置</returns>
		public int Add(DratanorActiveBuyInfo item)
		{
			// A null item is not stored; callers get -1 instead of an exception, so a negative
			// return means nothing was added.
			if (item == null)
			{
				return -1;
			}
			return InnerList.Add(item);
		}

		/// <summary>
		/// 先頭のデータを取得します
		/// </summary>
		public DratanorActiveBuyInfo First
		{
			get
			{
				// Returns null on an empty collection rather than throwing, so callers must check
				// for null.
				if (Count > 0)
				{
					return this[0];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// 最後のデータを取得します
		/// </summary>
		public DratanorActiveBuyInfo Last
		{
			get
			{
				// Count - 1 is the last index; with Count 0 it would be -1, hence the guard.
				if (Count > 0)
				{
					return this[Count - 1];
				}
				else
				{
					return null;
				}
			}
		}
	}
}

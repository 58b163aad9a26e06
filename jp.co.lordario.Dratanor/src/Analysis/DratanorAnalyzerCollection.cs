/*
 * Keeps an ordered list of analyzer items and raises CollectionChanged after each item is added or
 * removed through this class's own Add or Remove. The event carries the affected item and whether
 * it was an Add or a Delete. Lookup by position uses the indexer, and lookup by name uses IndexOf.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 複数の分析ルールを組み合わせて分析するクラスに、必要なデータを構造化したものです。
	/// CollectionBaseクラスを継承しています。
	/// </summary>
	[Serializable()]		//WEB参照できるようにシリアライズ化可能に
	public class DratanorAnalyzerCollection : CollectionBase
	{
		public event AnalyzerCollectionChangeEventHandler CollectionChanged;

		/// <summary>
		/// <see cref="DratanorAnalyzerCollection"/>クラスのインスタンスを初期化します。
		/// </summary>
		public DratanorAnalyzerCollection()
			: base()
		{
		}

		/// <summary>
		/// CollectionChangedイベントを発生させます。
		/// </summary>
		/// <param name="e"></param>
		protected void OnCollectionChanged(AnalyzerCollectionChangeEventArgs e)
		{
			// Skips raising the event when there are no subscribers.
			if (CollectionChanged != null)
			{
				CollectionChanged(this, e);
			}
		}

		/// <summary>
		/// 分析ルールを追加します。
		/// </summary>
		/// <param name="analyzer">DratanorAnalyzerItemクラスのインスタンス</param>
		/// <returns>例外を除く場合：追加した位置(0から始まり負数はエラー）</returns>
		public int Add(DratanorAnalyzerItem analyzer)
		{
			//引数チェック
			if (analyzer == null)
			{
				// A null item is neither stored nor reported through the event, so callers must
				// check for -1.
				return -1;
			}
			int result = InnerList.Add(analyzer);
			OnCollectionChanged(new AnalyzerCollectionChangeEventArgs(analyzer, AnalyzerCollectionChangeType.Add));
			return result;
		}

		/// <summary>
		/// インデクサです。
		/// <para>指定したインデックス位置の値を持つに保持している<see cref="DratanorAnalyzerItem"/>
		/// インスタンスを返します。</para>
		/// </summary>
		public DratanorAnalyzerItem this[int index]
		{
			get { return (DratanorAnalyzerItem)InnerList[index]; }
		}

		/// <summary>
		/// アイテムを削除します。
		/// </summary>
		/// <param name="analyzer"></param>
		public void Remove(DratanorAnalyzerItem analyzer)
		{
			if (analyzer == null)
			{
				return;
			}
			// The Delete event below is raised whether or not the item was actually in the list.
			InnerList.Remove(analyzer);
			OnCollectionChanged(new AnalyzerCollectionChangeEventArgs(analyzer, AnalyzerCollectionChangeType.Delete));
		}

		/// <summary>
		/// 名前から位置を特定します。
		/// </summary>
		/// <param name="name">分析ルール名</param>
		/// <returns>見つかった位置。見つからない場合は-1。</returns>
		public int IndexOf(string name)
		{
			foreach (DratanorAnalyzerItem item in this)
			{
				// Names are compared with ordinal string equality, and the first item in list
				// order whose name matches wins.
				if (item.Name == name)
				{
					return InnerList.IndexOf(item);
				}
			}

			return -1;
		}

		public void ClearEventHandler()
		{
			// Detaches every subscriber at once, so later Add and Remove calls raise nothing until
			// a handler is attached again.
			CollectionChanged = null;
		}
	}
}

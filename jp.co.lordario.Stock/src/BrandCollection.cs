using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// <see cref="Brand"/> インスタンスを複数格納できるコレクションクラスです。
	/// </summary>
	[Serializable]
	public class BrandCollection : List<Brand>
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="capacity">容量を指定します。</param>
		public BrandCollection(int capacity) : base()
		{
			this.Capacity = capacity;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="src">コレクションに追加する複数の<see cref="Brand"/>の配列を指定します。</param>
		/// <exception cref="System.ArgumentNullException">srcにnullを指定しました。</exception>
		public BrandCollection(Brand[] src) : base()
		{
			if ( src == null )
				throw new ArgumentNullException("src");
			this.Capacity = src.Length;
			base.AddRange(src);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BrandCollection() : this(6000) { }

		/// <summary>
		/// コレクションに追加します。nullを検出した場合は破棄します。
		/// </summary>
		public virtual new void Add(Brand brand)
		{
			if ( brand == null )
				return;
			base.Add(brand);
			if ( _sorted ) 
				this.Sort();
		}
		
		/// <summary>
		/// 指定された銘柄一覧を現在のコレクションに追加します。
		/// </summary>
		/// <param name="items">要素一覧を指定します。</param>
		public new void AddRange(IEnumerable<Brand> items)
		{
			// Unlike Add, this does not filter out null entries.
			base.AddRange(items);
			if ( this.Sorted )
				this.Sort();
		}

		/// <summary>
		/// 引数で指定された銘柄IDを検索し、最初に見つかったインデツクスを返します。
		/// </summary>
		/// <param name="brandID">銘柄IDを指定します。</param>
		/// <returns>検出した場合は、最初に見つかったインデックス、見つからない場合は -1を返します。</returns>
		public int IndexOf(string brandID)
		{
			// Null, empty or whitespace-only IDs never match anything. Comparison is ordinal by
			// CompareTo, so it is case sensitive.
			if ( brandID == null || brandID.Trim() == string.Empty )
				return -1;
			for ( int i = 0; i < this.Count; i++ )
			{ 
				// 要素が見つかったらインデクス番号を返す
				if ( brandID.CompareTo(this[i].BrandID) == 0 )
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// 引数で指定された銘柄IDの要素を最初に見つかったインデクス位置から削除します。
		/// </summary>
		/// <param name="brandID">削除する銘柄IDを指定します。</param>
		public void Remove(string brandID)
		{
			// Removes only the first match; any duplicates with the same ID stay in the list.
			int idx = this.IndexOf(brandID);
			if ( idx > -1 )
				this.RemoveAt(idx);
		}

		private bool _sorted;
		/// <summary>
		/// コレクションがソートされているかどうかを取得または設定します。
		/// </summary>
		/// <description>
		/// Sortedプロパティにtrueを設定すると、それ以降の要素は常にソートされます。
		/// </description>
		public bool Sorted
		{ 
			get{ return _sorted; }
			set
			{
				// まず要素をソートしてからSortedを設定する。
				// SortedがFalseの間に追加された要素はソートされていないため。
				if ( !_sorted && value )
					Sort();
				_sorted = value;
			}
		}
	}

	/// <summary>
	/// 名前付きの<see cref="Brand"/>コレクションです。
	/// </summary>
	[Serializable]
	public class NamedBrandCollection : BrandCollection
	{
		private const int MAX_NAME_LENGTH = 32;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">要素の名前を指定します。この値は 32文字以内でなければなりません。</param>
		/// <exception cref="System.ArgumentNullException">nameにnullを指定しました。</exception>
		/// <exception cref="System.ArgumentException">nameに長すぎる名前を指定しました。
		/// --or--空の名前を指定しました。</exception>
		public NamedBrandCollection(string name)
		{
			if ( name == null )
				throw new ArgumentNullException("name");
			if ( name.Length == 0 )
				throw new ArgumentException("param is empty", "name");
			// Both this constructor and the Name setter reject an empty name, but the setter does
			// not enforce the 32-character limit and silently ignores null or empty values.
			if ( name.Length > MAX_NAME_LENGTH )
				throw new ArgumentException("コレクションの名前は32文字否を指定してください。", "name");
			_name = name;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">要素の名前を指定します。</param>
		/// <param name="brands">要素一覧を指定します。</param>
		/// <exception cref="System.ArgumentNullException">nameまたはbrandsにnullを指定しました。</exception>
		/// <exception cref="System.ArgumentException">nameに空の名前が指定されました。</exception>
		public NamedBrandCollection(string name, Brand[] brands) : this(name)
		{
			if ( brands == null )
				throw new ArgumentNullException("brands");
			if ( brands.Length > 0 )
				AddRange(brands);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">要素の名前を指定します。</param>
		/// <param name="brands">要素一覧を指定します。</param>
		/// <exception cref="System.ArgumentNullException">nameまたはbrandsにnullを指定しました。</exception>
		/// <exception cref="System.ArgumentException">nameに空の名前が指定されました。</exception>
		public NamedBrandCollection(string name, BrandCollection brands) : this(name)
		{
			if ( brands == null )
				throw new ArgumentNullException("brands");
			if ( brands.Count > 0 )
				AddRange(brands);
		}

		private string _name;
		/// <summary>
		/// 要素の名前を取得または設定します。
		/// </summary>
		public string Name
		{
			get { return _name; }
			set 
			{
				// Null or empty values are silently ignored, so the previous name is kept.
				if ( value != null && value.Length > 0 )
					_name = value;
			}
		}

	}
}

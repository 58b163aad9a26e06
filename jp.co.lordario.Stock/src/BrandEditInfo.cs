/*
 * Holds one batch of edits to the brand dictionary, in the form that a brand dictionary's
 * UpdateDictionary takes: brands to add, brands to remove, and before/after pairs for name changes
 * and for market changes. ChangedBrand pairs two Brand objects that must share a BrandID.
 * BrandEditInfo holds four collections that can't be replaced after construction, so callers fill
 * them in place through its getters.
 */
using System;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 銘柄変更前/後を記録するためにクラスです。
	/// </summary>
	public class ChangedBrand
	{
		/// <summary>
		/// Both fields are set once in the constructor and are never null afterwards, since there
		/// are no setters.
		/// </summary>
		private Brand _before;
		private Brand _after;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="beforeChanged">銘柄変更前の銘柄を指定します。</param>
		/// <param name="afterChanged">銘柄変更後の銘柄を指定します。</param>
		/// <exception cref="System.ArgumentNullException">beforeChanged・または・afterChanged にnullの指定を検出しました。</exception>
		/// <exception cref="System.ArgumentException">beforeChangedとafterChangedで銘柄IDが一致しません。</exception>
		public ChangedBrand(Brand beforeChanged, Brand afterChanged)
		{
			if ( beforeChanged == null )
				throw new ArgumentNullException("beforeChanged");
			if ( afterChanged == null )
				throw new ArgumentNullException("afterChanged");
			// IDs are compared as string values, so a pair whose IDs differ even in case or
			// padding is rejected; a change record may alter anything but the ID.
			if ( beforeChanged.BrandID != afterChanged.BrandID )
				throw new ArgumentException("変更前と変更後の銘柄IDは同じでなければなりません。", "beforeChanged, afterChnaged");
			_before = beforeChanged;
			_after = afterChanged;
		}

		/// <summary>
		/// 銘柄変更前の銘柄を取得します。
		/// </summary>
		public Brand Before
		{
			get { return _before; }
		}

		/// <summary>
		/// 銘柄変更後の銘柄を取得します。
		/// </summary>
		public Brand After
		{
			get { return _after; }
		}

		/// <summary>
		/// このインスタンスの内容を表す文字列を返します。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Each side is formatted by Brand's own ToString.
			return string.Format("変更前:{0} 変更後:{1}", _before, _after);
		}
	}

	/// <summary>
	/// 銘柄情報辞書の編集情報を保持するためのクラスです。
	/// </summary>
	public class BrandEditInfo
	{

		/// <summary>
		/// All four fields are non-null after either constructor, so consumers can enumerate them
		/// without null checks.
		/// </summary>
		BrandCollection _newBrands;
		BrandCollection _deleteBrands;
		ChangedBrandCollection _nameChangedBrands;
		ChangedBrandCollection _marketChangedBrands;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BrandEditInfo()
		{
			// Empty collections let callers add entries later through the getters; each
			// BrandCollection starts with the capacity of 6000 that its parameterless constructor
			// sets.
			_newBrands = new BrandCollection();
			_deleteBrands = new BrandCollection();
			_nameChangedBrands = new ChangedBrandCollection();
			_marketChangedBrands = new ChangedBrandCollection();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="news">新規上場銘柄一覧を指定します。</param>
		/// <param name="dels">上場廃止銘柄一覧を指定します。</param>
		/// <param name="nameChanges">銘柄名変更一覧を指定します。</param>
		/// <param name="marketChanges">市場変更一覧を指定します。</param>
		/// <exception cref="System.ArgumentNullException">news・または・dels・または・nameChanges・または・marketChanges にnullの指定を検出しました。</exception>
		public BrandEditInfo(BrandCollection news, BrandCollection dels, 
			ChangedBrandCollection nameChanges, ChangedBrandCollection marketChanges)
		{
			if ( news == null )
				throw new ArgumentNullException("news");
			if ( dels == null )
				throw new ArgumentNullException("dels");
			if ( nameChanges == null )
				throw new ArgumentNullException("nameChanges");
			if ( marketChanges == null )
				throw new ArgumentNullException("marketChanges");
			// The caller's collections are kept by reference, not copied, so later changes the
			// caller makes to them are visible here.
			_newBrands = news;
			_deleteBrands = dels;
			_nameChangedBrands = nameChanges;
			_marketChangedBrands = marketChanges;
		}

		/// <summary>
		/// 新規上場銘柄一覧を取得します。
		/// </summary>
		public BrandCollection NewBrands
		{
			get { return _newBrands; }
		}

		/// <summary>
		/// 上場廃止銘柄一覧を取得します。
		/// </summary>
		public BrandCollection DeleteBrands
		{
			get { return _deleteBrands; }
		}

		/// <summary>
		/// 銘柄名変更一覧を取得します。
		/// </summary>
		public ChangedBrandCollection NameChangedBrands
		{
			get { return _nameChangedBrands; }
		}

		/// <summary>
		/// 市場変更一覧を取得します。
		/// </summary>
		public ChangedBrandCollection MarketChangedBrands
		{
			get { return _marketChangedBrands; }
		}
	}
}

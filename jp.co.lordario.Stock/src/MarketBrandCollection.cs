using System;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 市場、銘柄関係の銘柄一覧を表すクラスです。
	/// </summary>
	/// <remarks>
	/// <para>
	/// このクラスは一覧を表すタイプであり主にRead Onlyプログラム用です。<br />
	/// 初期化時に渡された市場以外の銘柄を追加することはできません。
	/// したがって、追加する銘柄がnullの場合、
	/// または関係市場が初期化時に指定した市場以外のときは追加は無視されます
	/// (メソッドも失敗しません)。
	/// </para>
	/// </remarks>
	[Serializable]
	public class MarketBrandCollection : BrandCollection
	{
		private Market _market;
		/// <summary>
		/// MarketBrandCollectionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="market">関係市場</param>
		public MarketBrandCollection(Market market)
			:this(market, 1500)
		{
		}

		/// <summary>
		/// MarketBrandCollectionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="market">関係市場</param>
		/// <param name="capacity">要素数</param>
		public MarketBrandCollection(Market market,int capacity):base(capacity)
		{
			if(market == null)
				throw new ArgumentNullException("market");
			_market = market;
		}

		/// <summary>
		/// MarketBrandCollectionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="market">関係市場</param>
		/// <param name="src">初期化に使用する銘柄の配列</param>
		public MarketBrandCollection(Market market,Brand[] src):base(src)
		{
			// The null check runs after the base constructor has already copied src.
			if(market == null)
				throw new ArgumentNullException("market");
			_market = market;
			// The src array is walked, not the collection itself, so removing entries while
			// iterating does not invalidate the enumeration.
			foreach(Brand b in src)
			{
				// Markets are matched by MarketCode, not by reference, so a different Market
				// object with the same code is kept.
				if(b.Market.MarketCode != _market.MarketCode)
					Remove(b);
			}
		}

		#region public overrides method
		/// <summary>
		/// 銘柄一覧に銘柄を追加します。
		/// </summary>
		/// <param name="brand">
		/// 追加する銘柄
		/// </param>
		/// <remarks>
		/// <paramref name="brand"/>がnullの場合
		/// または関係市場が初期化時に指定した市場以外のときは追加は無視されます
		/// (メソッドも失敗しません)。
		/// </remarks>
		public override void Add(Brand brand)
		{
			if (brand == null)
				return;
			// A brand whose market code differs from this collection's is silently skipped,
			// matching the class rule that only one market's brands are held.
			if(brand.Market.MarketCode != _market.MarketCode)
				return;
			base.Add(brand);
		}
		#endregion


		#region public property
		/// <summary>
		/// この銘柄一覧に関係する市場
		/// </summary>
		public Market Market
		{
			get { return _market; }
		}
		#endregion
	}
}

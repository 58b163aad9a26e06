using System;
using jp.co.lordario.Stock.Portfolio;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// <see cref="IStockDataFactory"/>インタフェイスの部分実装です。
	/// このクラスは抽象クラスです。
	/// <para> newで直接インスタンスを生成することはできません。</para>
	/// </summary>
	public abstract class StockDataFactoryBase : IStockDataFactory
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		protected StockDataFactoryBase()
		{
			_cachedBrandDic = null;
			_cachedMarketDic = null;
			_cachedStockData = null;
		}
		
		// キャッシュ
		private StockData _cachedStockData;
		private IBrandDictionary _cachedBrandDic;
		private IMarketDictionary _cachedMarketDic;

		/// <summary>
		/// キャッシュ済みの<see cref="StockData"/>インスタンスを取得または設定します。
		/// </summary>
		protected StockData CachedStockData
		{ get { return _cachedStockData; } set { _cachedStockData = value; } }
		/// <summary>
		/// キャッシュ済みの<see cref="IBrandDictionary"/>インスタンスを取得または設定します。
		/// </summary>
		protected IBrandDictionary CachedBrandDictionary
		{ get { return _cachedBrandDic; } set { _cachedBrandDic = value; } }
		/// <summary>
		/// キャッシュ済みの<see cref="IMarketDictionary"/>インスタンスを取得または設定します。
		/// </summary>
		protected IMarketDictionary CachedMarketDictionary
		{ get { return _cachedMarketDic; } set { _cachedMarketDic = value; } }

		// キャッシュされているかどうかのチェック
		/// <summary>
		/// 指定された条件のインスタンスが現在キャッシュされているかどうかを取得します。
		/// </summary>
		/// <param name="b"></param>
		/// <param name="span"></param>
		/// <param name="dataType"></param>
		/// <param name="supplementNoneTrade"></param>
		/// <param name="useAdjustValue"></param>
		/// <returns>現在キャッシュされている場合は true。</returns>
		protected bool IsSameRequest(Brand b, DateSpan span, StockDataType dataType, 
		                             bool supplementNoneTrade, bool useAdjustValue)
		{
			return CachedStockData != null 
				&& CachedStockData.SupplementNoneTrade == supplementNoneTrade
				&& CachedStockData.UseAdjustValue == useAdjustValue			
				// 銘柄が一致
				&& CachedStockData.Brand.BrandID == b.BrandID 
				// データの種類が一致
				&& CachedStockData.DataType.DataType == dataType.DataType 
				// 今のデータが要求データを含んでいる 開始日が過去すぎるのでは困る
				&& CachedStockData.Span.DateSpan.End >= span.End &&
				CachedStockData.Span.DateSpan.Start <= span.Start.AddDays(10);
		}

		#region IStockDataFactory メンバ

		// 株データ ファクトリ・メソッド
		/// <summary>
		/// 指定された条件に該当する<see cref="StockData"/>インスタンスを作成して取得します。
		/// </summary>
		/// <param name="brand">銘柄を指定します。</param>
		/// <param name="span">期間を指定します。</param>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <returns>条件に該当するデータが見つからなかったり、生成できない場合 nullを返します。</returns>
		public StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span)
		{
			return CreateStockData(brand, dataType, span, true, true);
		}

		/// <summary>
		/// 指定された条件に該当する<see cref="StockData"/>インスタンスを作成して取得します。
		/// </summary>
		/// <param name="brand">銘柄を指定します。</param>
		/// <param name="span">期間を指定します。</param>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <param name="supplementNoneTrade">休日を補完するかどうかを指定します。</param>
		/// <param name="useAdjustValue">調整値を株価に反映するかどうかを指定します。</param>
		/// <returns>条件に該当するデータが見つからなかったり、生成できない場合 nullを返します。</returns>
		public StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue)
		{
			// Holds only one cached result; any request that does not match replaces it, so
			// alternating between two issues rebuilds every time.
			if ( !IsSameRequest(brand, span, dataType, supplementNoneTrade, useAdjustValue))
			{
				// May store null when the derived class cannot build the data, and that null is
				// then returned.
				this.CachedStockData = CreateNewStockDataInstance(brand, dataType, span, supplementNoneTrade, useAdjustValue);
			}
			return CachedStockData;
		}

		/// <summary>
		/// 規定銘柄の<see cref="StockData"/>インスタンスを作成して取得します。
		/// </summary>
		/// <returns></returns>
		/// <param name="span">期間を指定します。</param>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <exception cref="BrandNotFoundException">規定銘柄が見つからない場合</exception>
		/// <exception cref="HasNoValidStockDataException">規定銘柄はあるが、株価データを含んでいない場合</exception>
		/// <exception cref="StockException">それ以外のエラーが発生した場合</exception>
		public StockData GetDefaultStockData(DateSpan span, StockDataType dataType)
		{
			try
			{
				Brand b = CreateBrandDictionary().GetDefaultBrand();
				// The default issue is always fetched without holiday filling and with adjustment
				// applied.
				return CreateStockData(b, dataType, span, false, true);
			}
			catch (BrandNotFoundException)
			{
				// 標準の銘柄が見つからない
				throw;
			}
			catch (HasNoValidStockDataException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new StockException("予期せぬエラーのため、規定銘柄の株価データを取得できませんでした。", ex);
			}
		}

		// 規定銘柄の取引日一覧
		/// <summary>
		/// 規定銘柄の取引日一覧を取得します。
		/// </summary>
		/// <param name="span">対象とする期間を指定します。</param>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <returns></returns>
		public virtual DateTime[] GetValidMarketDays(DateSpan span, StockDataType dataType)
		{
			// Assumes a non-null result; a null from CreateNewStockDataInstance throws here.
			StockData data = GetDefaultStockData(span, dataType);
			// With holiday filling off, the dates are the ones present in the default issue's
			// data, in its order.
			DateTime[] days = new DateTime[data.Count];
			if (data.Count > 0)
			{
				for (int i = 0; i < data.Count; i++ )
				{
					days[i] = data[i].MarketDate;
				}
			}
			return days;
		}

		/// <summary>
		/// 規定銘柄の取引日一覧を取得します。
		/// </summary>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <returns></returns>
		public virtual DateTime[] GetValidMarketDays(StockDataType dataType)
		{
			// Requests the full available range, so the result is the complete date list of the
			// default issue.
			DateSpan span = new DateSpan(LordarioDateTime.MinValue, LordarioDateTime.MaxValue);
			return GetValidMarketDays(span, dataType);
		}

		/// <summary>
		/// 取引が実際にあった最終日を取得します。
		/// </summary>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <returns></returns>
		public virtual DateTime GetLastDate(StockDataType dataType)
		{
			DateTime[] dates = GetValidMarketDays(dataType);
			if (dates.Length == 0)
				throw new StockException("規定銘柄の日付一覧を取得できません。");
			// The last element is taken as the latest date, which assumes the data is in ascending
			// date order.
			return dates[dates.Length - 1];
		}

		/// <summary>
		/// 銘柄情報辞書をインスタンスを作成して取得します。
		/// </summary>
		/// <returns></returns>
		public IBrandDictionary CreateBrandDictionary()
		{
			// Dictionaries are built once and kept; ClearCache does not reset them.
			if (CachedBrandDictionary == null)
				CachedBrandDictionary = CreateBrandDictionaryInternal();
			return CachedBrandDictionary;
		}

		/// <summary>
		/// 市場情報辞書を作成して取得します。
		/// </summary>
		/// <returns></returns>
		public IMarketDictionary CreateMarketDictionary()
		{
			if (CachedMarketDictionary == null)
				CachedMarketDictionary = CreateMarketDictionaryInternal();
			return CachedMarketDictionary;
		}

		/// <summary>
		/// このインスタンスが共通で保持する情報のキャッシュを破棄します。
		/// 銘柄情報やポートフォリオ情報は含まれません。
		/// </summary>
		public void ClearCache()
		{
			// Only the price data cache is dropped; the brand and market dictionaries stay cached.
			_cachedStockData = null;
			OnCacheClear(EventArgs.Empty);
		}

		// データ変更
		private event EventHandler _onCacheClear;
		/// <summary>
		/// <see cref="IStockDataFactory"/>のキャッシュが削除されたときに発生します。
		/// </summary>
		public event EventHandler CacheCleared { add { _onCacheClear += value; } remove { _onCacheClear -= value; } }
		/// <summary>
		/// CacheClearedイベントを発生させます。
		/// </summary>
		/// <param name="e"></param>
		protected void OnCacheClear(EventArgs e)
		{
			if (_onCacheClear != null)
				_onCacheClear(this, e);
		}

		private IStockRecordReaderFactory _stockRecordReaderFactory;
		/// <summary>
		/// データ供給でIO的な処理を行う場合に使用する<see cref="IStockRecordReaderFactory"/>を取得します。
		/// </summary>
		/// <remarks>インスタンスを生成していない場合はこのメソッドが作って返します。
		/// </remarks>
		public IStockRecordReaderFactory StockRecordReaderFactory
		{
			get
			{
				if (_stockRecordReaderFactory == null)
				{
					_stockRecordReaderFactory = CreateStockRecordReaderFactory();
				}
				return _stockRecordReaderFactory;
			}
		}

		/// <summary>
		/// データ供給元を表す文字列を取得します。
		/// </summary>
		public string DataSource
		{
			get { return StockRecordReaderFactory.DataSource; }
		}

		/// <summary>
		/// データ供給でIO的な処理を行う場合に使用する<see cref="IStockRecordReaderFactory"/>
		/// オブジェクトを作成して取得します。
		/// </summary>
		/// <returns></returns>
		protected abstract IStockRecordReaderFactory CreateStockRecordReaderFactory();

		#endregion

		/// <summary>
		/// <see cref="CreateStockData(Brand, StockDataType, DateSpan)"/>メソッドの実装の派生先で 
		/// <see cref="StockData" />インスタンスを作成するときに呼ばれます。
		/// </summary>
		/// <param name="brand">銘柄を指定します。</param>
		/// <param name="dataType">株価データ種別を指定します。</param>
		/// <param name="span">要求された期間を指定します。</param>
		/// <param name="supplementNoneTrade">休祝日のデータも補うかどうかを指定します。</param>
		/// <param name="useAdjustValue">株価抽出前の調整を反映した株価を使うかどうかを指定します。</param>
		/// <returns>要求条件に合った<see cref="StockData"/> インスタンスを返します。条件を満たせない場合はnullを返します。</returns>
		protected abstract StockData CreateNewStockDataInstance(Brand brand, StockDataType dataType, 
		                                                        DateSpan span, bool supplementNoneTrade, bool useAdjustValue);

		/// <summary>
		/// <see cref="CreateBrandDictionary()"/>の実装の派生先で
		/// <see cref="IBrandDictionary"/>インスタンスを作るときに呼ばれます。
		/// </summary>
		/// <returns></returns>
		protected abstract IBrandDictionary CreateBrandDictionaryInternal();

		/// <summary>
		/// <see cref="CreateMarketDictionary()"/>の実装の派生先で
		/// <see cref="IMarketDictionary"/>インスタンスを作るときに呼ばれます。
		/// </summary>
		/// <returns></returns>
		protected abstract IMarketDictionary CreateMarketDictionaryInternal();
	}
}

/*
 * Builds DratanorStockData from a StockData series. When an analyzer is given and the data is
 * daily, it wraps the result in DratanorAnalizedData. The most recent result is kept in a single
 * slot and reused for the same series and analyzer. A second cached item is the default daily
 * series, which is handed to the normal analyzer as Nikkei before analysis.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Builds DratanorStockData, optionally analysed, and caches only the most recent result.
	/// </summary>
	public class DratanorDataFactory : IDratanorDataFactory
	{
		#region 定数

		private const int MAX_WEEK_MONTH_RECORD_COUNT = 300;

		#endregion

		#region メンバー

		/// <summary>
		/// A single slot that holds the last built result; each new build replaces it, and
		/// ClearCache sets it to null.
		/// </summary>
		private IDratanorStockData _dratanorData;
		private IStockDataFactory _stockDataFactory;
		private IExtractedDataManager _extractedDataManager;
		private jp.co.lordario.Dratanor.Config.IDratanorConfigManager _configMng;
		private bool _useCache;

		/// <summary>
		/// This cache is kept apart from _dratanorData; neither ClearCache nor turning UseCache off
		/// resets it.
		/// </summary>
		private IDratanorStockData _nikkei;

		#endregion

		#region 初期化

		public DratanorDataFactory(IStockDataFactory stockDataFactory, IDratanorConfigManager mng, IExtractedDataManager exDataMng)
		{
			if (mng == null)
			{
				throw new ArgumentNullException("mng");
			}

			if (stockDataFactory == null)
			{
				throw new ArgumentNullException("stockDataFactory");
			}

			if (exDataMng == null)
			{
				throw new ArgumentNullException("exDataMng");
			}

			_stockDataFactory = stockDataFactory;
			_configMng = mng;
			_extractedDataManager = exDataMng;
			_useCache = true;
		}

		#endregion

		#region メソッド

		private DateSpan CalcDateSpan(DateTime lastDate, StockDataType dataType)
		{
			return DratanorUtil.CalcDateSpan(lastDate, dataType);
		}

		private IDratanorStockData GetNikkei(DateSpan span)
		{
			// The cached series is loaded again when it does not cover the requested span, that
			// is, when it starts after the requested start or ends before the requested end. The
			// new load uses only the requested span and always daily data, wrapped with the
			// current DataConfig.
			if (_nikkei == null || _nikkei.StockData.Span.DateSpan.Start > span.Start || _nikkei.StockData.Span.DateSpan.End < span.End)
			{
				StockData nikkei = _stockDataFactory.GetDefaultStockData(span, StockDataType.Day);
				_nikkei = new DratanorStockData(nikkei, this.DataConfig);
			}
			return _nikkei;
		}

		#endregion

		#region IDratanorDataFactory メンバ

		public bool UseCache
		{
			get
			{
				return _useCache;
			}
			set
			{
				_useCache = value;
				// Turning caching off clears the slot at once; turning it back on starts empty.
				if (!_useCache)
				{
					this.ClearCache();
				}
			}
		}

		public IDratanorStockData GetDratanorData(jp.co.lordario.Stock.Brand b, StockDataType dataType, DateTime lastDate, jp.co.lordario.Dratanor.Analysis.DratanorAnalyzerItem analyzer)
		{
			// The date span is worked out from lastDate and the data type, and the loaded series
			// then goes through the same cache and build path as the other overload.
			StockData sd = _stockDataFactory.CreateStockData(b, dataType, this.CalcDateSpan(lastDate, dataType), true, true);
			return GetDratanorData(sd, analyzer);
		}

		public IDratanorStockData GetDratanorData(jp.co.lordario.Stock.StockData stockData, DratanorAnalyzerItem analyzer)
		{
			// azd is null when the slot is empty or holds a plain DratanorStockData without
			// analysis.
			DratanorAnalizedData azd = _dratanorData as DratanorAnalizedData;
			DratanorAnalyzer analyzerObj;
			if (analyzer == null)
			{
				analyzerObj = null;
			}
			else
			{
				// The analyzer side is chosen by whether the brand is an index, the same rule used
				// when building below, so the cache test compares against the analyzer that a
				// build would use.
				analyzerObj = stockData.Brand.IsIndex ? analyzer.IndexAnalyzer : analyzer.NormalAnalyzer;
			}

			// A cache hit needs the same series, compared with ==, and matching analysis state:
			// either both have no analyzer, or the cached analyzer is the same object.
			if (this.UseCache && _dratanorData != null && stockData == _dratanorData.StockData &&
				((azd == null && analyzerObj == null) || (azd != null && azd.Analyzer == analyzerObj)))
			{
				return _dratanorData;
			}

			DratanorStockData data;
			// The new result is stored in the slot even when UseCache is false; the setting only
			// controls whether the slot is read.
			data = new DratanorStockData(stockData, this.DataConfig);
			// Analysis is applied only to daily data; weekly and monthly series are returned
			// plain, even when an analyzer is given.
			if (analyzer == null || !(stockData.DataType.DataType == StockDataType.Day.DataType))
			{
				_dratanorData = data;
			}
			else
			{
				if (stockData.Brand.IsIndex)
				{
					_dratanorData = new DratanorAnalizedData(data, analyzer.IndexAnalyzer);
				}
				else
				{
					// Before wrapping a non-index brand, the normal analyzer's Nikkei property is
					// set to a default series that covers this series' span; this changes the
					// shared analyzer object.
					analyzer.NormalAnalyzer.Nikkei = GetNikkei(stockData.Span.DateSpan);
					_dratanorData = new DratanorAnalizedData(data, analyzer.NormalAnalyzer);
				}
			}
			return _dratanorData;

		}

		public void ClearCache()
		{
			_dratanorData = null;
		}

		#endregion

		#region プロパティ

		public jp.co.lordario.Dratanor.Config.DratanorDataConfigBase DataConfig
		{
			// The config is read from the manager on every access, so each newly built
			// DratanorStockData uses the current settings.
			get { return _configMng.GetDataConfig(); }
		}

		public IExtractedDataManager ExtractedDataManager
		{
			get { return _extractedDataManager; }
		}

		public jp.co.lordario.Dratanor.Config.IDratanorConfigManager ConfigManager
		{
			get { return _configMng; }
		}

		#endregion
	}
}

/*
 * Wraps one StockData series and, in its constructor, derives every chart indicator from the data
 * config. These are price moving averages chosen by the data frequency, four high/low lines, four
 * M lines each built on its own moving average, an M/L dissociation and a volume average. All of
 * them are computed once, so a later config change does not affect an existing instance. The
 * remaining accessors pass straight through to the series.
 */
using System;
using System.Collections.Generic;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Dratanor
{
	public class DratanorStockData : IDratanorStockData, IAnalysisData, IStockData
	{
		#region 定数

		public const int DEFAULT_REQUIRED_DAYS = 720;

		#endregion

		#region メンバー

		private StockData _stockData;
		private jp.co.lordario.Dratanor.Config.DratanorDataConfigBase _config;

		private jp.co.lordario.Stock.Chart.VisiblePriceMoveAverageCollection _priceAves;
	
		private VisibleStockPriceHighLowLine _sHighLow;
		private VisibleStockPriceHighLowLine _mHighLow;
		private VisibleStockPriceHighLowLine _lHighLow;
		private VisibleStockPriceHighLowLine _nearHighLow;
		private VisibleMLineData _xsLine;
		private VisibleMLineData _sLine;
		private VisibleMLineData _mLine;
		private VisibleMLineData _lLine;
		private MLineDissociateData _lmData;
		private VisibleVolumeMoveAverage _volAve;

		#endregion

		#region 初期化

		public DratanorStockData(StockData stockData, jp.co.lordario.Dratanor.Config.DratanorDataConfigBase config)
		{
			if (stockData == null)
			{
				throw new ArgumentNullException("stockData");
			}

			if (config == null)
			{
				throw new ArgumentNullException("config");
			}

			_stockData = stockData;
			_config = config;

			// The collection must exist before FillData, because FillPriceMoveAverages adds to it;
			// it stays empty when the config has no list for the data type.
			_priceAves = new VisiblePriceMoveAverageCollection();

			this.FillData();
		}

		#endregion

		#region プロパティ

		public VisibleMLineData XSLine { get { return _xsLine; } }
		public VisibleMLineData SLine { get { return _sLine; } }
		public VisibleMLineData MLine { get { return _mLine; } }
		public VisibleMLineData LLine { get { return _lLine; } }
		public MLineDissociateData LMData { get { return _lmData; } }

		/// <summary>
		/// Each get calls CreateBriskFrequencyData again, so every access returns a newly created
		/// object.
		/// </summary>
		public BriskFrequencyData SBrisk { get { return _sHighLow.CreateBriskFrequencyData(); } }
		public BriskFrequencyData MBrisk { get { return _mHighLow.CreateBriskFrequencyData(); } }

		public VisibleStockPriceHighLowLine SHighLow { get { return _sHighLow; } }
		public VisibleStockPriceHighLowLine MHighLow { get { return _mHighLow; } }
		public VisibleStockPriceHighLowLine LHighLow { get { return _lHighLow; } }
		public VisibleStockPriceHighLowLine NearHighLow { get { return _nearHighLow; } }
		public VisiblePriceMoveAverageCollection PriceAves { get { return _priceAves; } }

		#endregion

		#region データ作成

		private void FillData()
		{
			// FillMLineData must create _mLine and _lLine before it builds _lmData; the other
			// steps do not depend on each other.
			this.FillPriceMoveAverages();
			this.FillHighLowData();
			this.FillMLineData();
			_volAve = new VisibleVolumeMoveAverage(_stockData, _config.VolumeAve);
		}

		private void FillPriceMoveAverages()
		{
			List<MoveAverageChartConfig> priSolids = null;
			// The DataType values are compared, not the objects. Day, week and month pick the D, W
			// and M lists; any other type leaves the list null, so no averages are added.
			if (this.StockData.DataType.DataType == StockDataType.Day.DataType)
			{
				priSolids = _config.PriceAvesD;
			}
			else if(this.StockData.DataType.DataType == StockDataType.Week.DataType)
			{
				priSolids = _config.PriceAvesW;
			}
			else if(this.StockData.DataType.DataType == StockDataType.Month.DataType)
			{
				priSolids = _config.PriceAvesM;
			}

			if (priSolids == null || priSolids.Count == 0)
			{
				return;
			}

			for (int i = 0; i < priSolids.Count; ++i)
			{
				// An entry is added only when it is Visible or DayFixed, so _priceAves can hold
				// fewer items than the config list, and its indexes need not match the config's.
				if (priSolids[i].Visible || priSolids[i].DayFixed)
				{
					_priceAves.Add(new VisiblePriceMoveAverage(_stockData, priSolids[i]));
				}
			}
		}

		private void FillHighLowData()
		{
			// All four lines are built from the same series with the same flag and differ only in
			// their config.
			_sHighLow = new VisibleStockPriceHighLowLine(_stockData, true, _config.SHighLow);
			_mHighLow = new VisibleStockPriceHighLowLine(_stockData, true, _config.MHighLow);
			_lHighLow = new VisibleStockPriceHighLowLine(_stockData, true, _config.LHighLow);
			_nearHighLow = new VisibleStockPriceHighLowLine(_stockData, true, _config.NearHighLow);
		}

		private void FillMLineData()
		{
			VisiblePriceMoveAverage pval = null;
			// Each M line gets its own moving average built from the same config object as the
			// line; pval is only a temporary.
			pval = new VisiblePriceMoveAverage(_stockData, _config.XSLine);
			_xsLine = new VisibleMLineData(pval, _config.XSLine);
			pval = new VisiblePriceMoveAverage(_stockData, _config.SLine);
			_sLine = new VisibleMLineData(pval, _config.SLine);
			pval = new VisiblePriceMoveAverage(_stockData, _config.MLine);
			_mLine = new VisibleMLineData(pval, _config.MLine);
			pval = new VisiblePriceMoveAverage(_stockData, _config.LLine);
			_lLine = new VisibleMLineData(pval, _config.LLine);

			// The dissociation compares the M and L lines, so it has to be built after both of
			// them.
			_lmData = new MLineDissociateData(_mLine, _lLine);
		}

		#endregion

		#region 一般変動率

		public double GetGeneralFluctuation(int index)
		{
			// The result is the close relative to the near high/low at the M line's PointIndex. In
			// an up trend it is close / Low - 1, for example 1100 / 1000 - 1 = 0.1. In a down
			// trend it is close / High - 1, for example 900 / 1000 - 1 = -0.1. Any other trend
			// gives 0.
			MLinePoint point = _mLine[index];
			if (point.Trend == EnumTrend.Up)
			{
				return _stockData[index].ClosePrice / _nearHighLow[_mLine[index].PointIndex].Low - 1;
			}
			else if (point.Trend == EnumTrend.Down)
			{
				return _stockData[index].ClosePrice / _nearHighLow[_mLine[index].PointIndex].High - 1;
			}

			return 0d;
		}

		#endregion

		#region アクセサ

		public VisibleMLineData[] GetMLines()
		{
			// A new array is built on each call, always in the order XS, S, M, L.
			return new VisibleMLineData[] { this.XSLine, this.SLine, this.MLine, this.LLine };
		}

		public VisibleVolumeMoveAverage VolumeAve
		{
			get
			{
				return _volAve;
			}
		}

		public StockData StockData
		{
			get
			{
				return _stockData;
			}
		}

		public int StartIndex
		{
			get
			{
				// Always 0: the series is treated as usable from its first record.
				return 0;
			}
		}

		public PriceRange GetRange(DateSpan span)
		{
			return _stockData.GetRange(span);
		}

		/// <summary>
		/// This explicit interface member can only be reached through an IStockData reference; it
		/// passes the dates straight to the series.
		/// </summary>
		PriceRange IStockData.GetRange(DateTime startDate, DateTime endDate)
		{
			return _stockData.GetRange(startDate, endDate);
		}

		public int Count
		{
			get
			{
				return _stockData.Count;
			}
		}

		#endregion
	}
}

/*
 * Records one buy point in a price series: the stock record at a given index, a buy level and an
 * MLinePoint. The constructor checks the index and level and keeps the record at that index
 * together with the index itself.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class DratanorActiveBuyInfo
	{
		#region メンバー

		private IStockRecord _stockRecord;
		private int _level;
		private int _stockDataIndex;
		private MLinePoint _mPoint;

		#endregion

		#region 初期化

		public DratanorActiveBuyInfo(StockData stockData, int stockDataIndex, int buyLevel, MLinePoint mPoint)
		{
			if (stockData == null)
			{
				throw new ArgumentNullException("stockData");
			}
			else if (stockDataIndex < 0 || stockData.Count <= stockDataIndex)
			{
				// The index must lie from 0 to Count - 1; for example, with Count 250 the largest
				// accepted index is 249.
				throw new ArgumentOutOfRangeException("stockDataIndex", stockDataIndex, "must be within stockData.Count");
			}
			else if (buyLevel < 0)
			{
				// Only negative levels are rejected; zero and any positive level are accepted.
				throw new ArgumentOutOfRangeException("buyLevel", buyLevel, "must be over 0");
			}

			// Only the record at the index is kept, not the whole series; StockDataIndex keeps the
			// position within that series.
			_stockRecord = stockData[stockDataIndex];
			_level = buyLevel;
			_stockDataIndex = stockDataIndex;
			// mPoint is stored without a null check.
			_mPoint = mPoint;
		}

		#endregion

		#region プロパティ

		public int StockDataIndex
		{
			get { return _stockDataIndex; }
		}

		public int Level
		{
			get { return _level; }
		}

		public IStockRecord TargetStock
		{
			get { return _stockRecord; }
		}

		public MLinePoint MPoint
		{
			get { return _mPoint; }
		}

		#endregion

		#region オーバーライド

		public override string ToString()
		{
			// The output holds the record's market date in yyyy/MM/dd form and the level, for
			// example "… Level=3".
			string str = string.Format("{0:yyyy/MM/dd} Level={1}", _stockRecord.MarketDate, _level);
			return str;
		}

		#endregion
	}
}

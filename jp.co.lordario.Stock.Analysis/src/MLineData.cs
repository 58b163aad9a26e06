/*
 * Labels each day of a price moving average as rising, falling or flat by comparing it with the
 * value compareDay days earlier. It also groups consecutive days that share a trend into runs. The
 * constructor checks its inputs, works out the first comparable index, and then fills one
 * MLinePoint per day. Each point holds its run's date span, its day count and the index where the
 * run began. Range queries are passed straight to the average.
 */
using System;
using jp.co.lordario;


namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>
	/// M字を分析した結果
	/// </summary>
	public class MLineData : IMoveAverageData
	{
		/// <summary>
		/// One entry per average value, index-aligned with it; index 0 is a flat one-day run.
		/// </summary>
		private MLinePoint[] _items;
		
		/// <summary>比較日数</summary>
		private int _compareDay = 0;

		/// <summary>分析が可能なデータの最初のインデックス</summary>
		private int _startIndex = 0;

		private PriceMoveAverage _ave;

		#region コンストラクタ

		/// <summary>
		/// 移動平均線を分析し新規インスタンスを初期化します
		/// </summary>
		/// <param name="ave">分析対象の移動平均線</param>
		/// <param name="compareDay">比較日数</param>
		public MLineData(PriceMoveAverage ave, int compareDay)
		{
			if (ave == null) { throw new ArgumentNullException("ave"); }
			if (compareDay < 1) { throw new ArgumentOutOfRangeException("compareDay", compareDay, "比較日数は1以上が必要です。"); }

			_ave = ave;
			_compareDay = compareDay;
			_items = new MLinePoint[_ave.Count];

			// Example: an average StartIndex of 4 with compareDay 3 gives 6; if there are only 6
			// values, the last index is 5, so _startIndex becomes -1 and every day is flat.
			if ((ave.StartIndex + compareDay - 1) > ave.Count - 1)
				_startIndex = -1;// compareDayで指定された日数が足りないので比較できない。
			else
				_startIndex = ave.StartIndex + compareDay - 1;

			// FillData runs after _startIndex is set, so SearchTrend counts the days before it as
			// flat.
			FillData();
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 分析データ生成
		/// </summary>
		private void FillData()
		{
			if (_ave.Count < 1) { return; }

			_items[0] = new MLinePoint(_ave, new SessionDateSpan(StockData[0].MarketDate, StockData[0].MarketDate, 1), EnumTrend.None, 0, 0);

			if (_ave.Count < 2) { return; }

			for (int i = 1; i < _ave.Count; i++)
			{
				try
				{
					EnumTrend onIndex = SearchTrend(i);
					// A matching trend extends the previous run, keeping its start date and
					// PointIndex and adding one day; any change starts a new one-day run at i.
					if (onIndex == _items[i - 1].Trend)
					{
						// 前の日と同じトレンド
						_items[i] = new MLinePoint(_ave, new SessionDateSpan(_items[i - 1].Span.DateSpan.Start, _ave.StockData[i].MarketDate, _items[i - 1].Span.Days + 1), onIndex, i, _items[i - 1].PointIndex);
					}
					else
					{
						// 前の日と相反のトレンド
						_items[i] = new MLinePoint(_ave, new SessionDateSpan(StockData[i].MarketDate, StockData[i].MarketDate, 1), onIndex, i, i);
					}
				}
				catch { }

			}

		}

		/// <summary>
		/// インデックスのトレンドを探す
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private EnumTrend SearchTrend(int index)
		{
			if (index < StartIndex || StartIndex < 0) { return EnumTrend.None; }

			// With an average StartIndex of 0, compareDay 2 and index 1, this is -1, so the first
			// value is used instead.
			int sIndex = index - _compareDay;
			if (sIndex < 0) { sIndex = 0; }

			if (_ave[index] > _ave[sIndex])// 上昇
				return EnumTrend.Up;
			else if (_ave[index] < _ave[sIndex])// 下降
				return EnumTrend.Down;

			// Equal averages count as flat.
			return EnumTrend.None;// 横ばい
		}

		#endregion

		#region パブリックプロパティ

		/// <summary>インデックスのトレンドを取得</summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public MLinePoint this[int index] { get { return _items[index]; } }

		/// <summary>分析対象の移動平均</summary>
		public PriceMoveAverage Ave { get { return _ave; } }

		/// <summary>
		/// Through the interface, indexing yields the average value itself rather than the trend
		/// point.
		/// </summary>
		double IMoveAverageData.this[int index] { get { return _ave[index]; } }

		/// <summary>移動平均日数</summary>
		public int Day { get { return _ave.Day; } }

		/// <summary>計算が可能なデータの最初のインデックス</summary>
		public int StartIndex { get { return _startIndex; } }

		/// <summary>原データ</summary>
		public StockData StockData { get { return _ave.StockData; } }
		#endregion

		#region パブリックメソッド

		/// <summary>
		/// 指定された範囲を返す
		/// </summary>
		/// <param name="span">範囲</param>
		/// <returns>範囲</returns>
		public PriceRange GetRange(DateSpan span)
		{
			return _ave.GetRange(span);
		}

		/// <summary>
		/// 指定された範囲を返す
		/// </summary>
		/// <param name="startDate">開始日</param>
		/// <param name="endDate">終了日</param>
		/// <returns>範囲</returns>
		public PriceRange GetRange(DateTime startDate, DateTime endDate)
		{
			return _ave.GetRange(startDate, endDate);
		}


		#endregion

		/// <summary>
		/// Equals the average's Count, since _items is sized from it.
		/// </summary>
		public int Count { get { return _items.Length; } }
	}

	/// <summary>
	/// Index pair returned by IHighLowLineData.GetIndex.
	/// </summary>
	public struct HighLowIndex
	{
		public int HighIndex, LowIndex;
	}

}

/*
 * Combines daily records over a date span into records for a longer period, such as week or month.
 * The public Build fetches day data for every date in the span, flattens it into one collection
 * and flags it as sorted. It then reports the total count and passes the collection to the private
 * Build, which merges each run of adjacent records with the same code and market code into one
 * record. Progress handlers are called synchronously inside Build.
 */
using System;
using System.Runtime.CompilerServices;

namespace jp.co.lordario.Stock.Distribute
{
	/// <summary>
	/// 期間当たりの終値、安値、高値、その他データを作成します。
	/// </summary>
	public class TermDataBuilder : ITermDataBuilder
	{
		private IDistributeDataManager _dataManager;
		private CountEventHandler _maxCountHandler;
		private CountEventHandler _currentCountHandler;
		private SimpleBrandEventHandler _currentBrandHandler;

		/// <summary>
		/// TermDataBuilderクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mng">
		/// 元となるデータを格納している<see cref="IDistributeDataManager"/>型の参照
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// mngがnullです
		/// </exception>
		public TermDataBuilder(IDistributeDataManager mng)
		{
			if (mng == null)
				throw new ArgumentNullException("mng");
			_dataManager = mng;
		}

		/// <summary>
		/// Records are appended in the order of the returned data array, then each item's own array
		/// order; nothing is reordered here.
		/// </summary>
		private DistributeStockRecordCollection GetAllRecords(DateSpan span)
		{
			IDistributeData[] col
				= _dataManager.GetDataCollection(span.GetDateArray(), StockDataType.Day);
			DistributeStockRecordCollection all
				= new DistributeStockRecordCollection();
			foreach (IDistributeData d in col)
				all.AddRange(d.GetItemArray());

			return all;
		}

		private DistributeStockRecordCollection Build(DistributeStockRecordCollection recs, StockDataType targetDataType)
		{
			// An empty span or a span with no day data ends here with ArgumentException.
			if (recs.Count == 0)
				throw new ArgumentException("recs");
			if (!recs.Sorted)
				throw new ArgumentException("作成元のデータレコードは昇順にソートされている必要があります。", "recs");

			DistributeStockRecordCollection dst
				= new DistributeStockRecordCollection();
			string currentKeyString = null;
			string previousKeyString = null;
			int i = 0;
			IDistributeStockRecord current = null;

			foreach (IDistributeStockRecord rec in recs)
			{
				// The key is the code string followed by the market code string, so only adjacent
				// records with equal keys are merged.
				currentKeyString = rec.Code + rec.MarketCode;
				// High keeps the maximum and low keeps the smallest non-zero value. Open is filled
				// from a later record only while the current open is 0, volume is summed and the
				// adjust value is multiplied. Close comes from the latest record: closes 100, 105,
				// 103 give 103, and adjust values 0.5 then 2 give 1.0.
				if (currentKeyString == previousKeyString)
				{
					//高値
					if (rec.HighPrice > current.HighPrice)
						current.HighPrice = rec.HighPrice;
					//安値(0以外)
					if (rec.LowPrice < current.LowPrice && rec.LowPrice != 0.0
						||(current.LowPrice == 0.0 && rec.LowPrice != 0.0))
						current.LowPrice = rec.LowPrice;
					//始値
					if (current.OpenPrice == 0.0)
						current.OpenPrice = rec.OpenPrice;
					//出来高
					current.Volume += rec.Volume;
					//調整値
					current.AdjustValue *= rec.AdjustValue;
					// The merged record takes the date of the last record in the run, so it
					// carries the end of the period.
					current.MarketDate = rec.MarketDate;
					//終値
					current.ClosePrice = rec.ClosePrice;
				}
				else
				{
					//以前データ存在のために追加
					if (current != null)
						dst.Add(current);

					//新たに作成
					current = new DistributeStockRecord(rec, rec.Code, rec.MarketCode, rec.BrandName, targetDataType);

					//安値が0.0の場合は表示されないため
					//最初の日の終値を代入
					if (current.LowPrice == 0.0)
						current.LowPrice = current.ClosePrice;

					//前回データのキーを変更
					previousKeyString = currentKeyString;

					//カウント通知
					if (_currentCountHandler != null)
						_currentCountHandler(this, new CountEventArgs(i));

					//銘柄通知
					if (_currentBrandHandler != null)
						_currentBrandHandler(this, new SimpleBrandEventArgs(current));
				}
				// i counts input records, so NotifyCurrentCount gets the input index where each
				// group starts, on the same scale as the total from NotifyMacCount.
				i++;
			}

			//最終データ追加処理
			if (current != null)
				dst.Add(current);

			return dst;
		}

		/// <summary>
		/// 期間当たりの終値、安値、高値、その他データを作成します。
		/// </summary>
		/// <param name="span">データを作成する期間</param>
		/// <param name="targetDataType">
		/// 作成するデータの期間種類(日足以外を指定してください)
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// targetDataTypeがnullです
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// targetDataTypeが日足を指定しています。
		/// </exception>
		public DistributeStockRecordCollection Build(DateSpan span, StockDataType targetDataType)
		{
			if (targetDataType == null)
				throw new ArgumentNullException("targetDataType");
			if (targetDataType.DataType == EnumStockDataType.Day)
				throw new ArgumentException("日足データは対象になりません。", "targetDataType");

			DistributeStockRecordCollection all = GetAllRecords(span);
			// The flag meets the private Build's precondition. Merging still follows the
			// collection's existing order.
			all.Sorted = true;
			// The reported total is the number of input day records, not the number of records
			// that will be produced.
			if (_maxCountHandler != null)
				_maxCountHandler(this, new CountEventArgs(all.Count));

			return Build(all, targetDataType);
		}



		#region events
		///<summary>データ数を計算したときに発生します。</summary>
		public event CountEventHandler NotifyMacCount
		{
			// Synchronized add and remove accessors lock on the instance; Build reads the handler
			// fields without taking that lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _maxCountHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _maxCountHandler -= value; }
		}

		///<summary>現在データカウントを実行したときに発生します。</summary>
		public event CountEventHandler NotifyCurrentCount
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _currentCountHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _currentCountHandler -= value; }
		}

		///<summary>
		///株価データを作成中の銘柄を通知するときに発生します。
		///</summary>
		public event SimpleBrandEventHandler NotifyCurrentBrand
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _currentBrandHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _currentBrandHandler -= value; }
		}
		#endregion

	}
}

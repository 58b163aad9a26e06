/*
 * Measures how far apart two MLineData averages built on the same StockData are at each index: the
 * larger average divided by the smaller, minus one. The constructor rejects null pairs, the same
 * instance twice, pairs with the same Day and pairs with different StockData. StartIndex is the
 * later of the two starts, and GetRange is not supported.
 */
using System;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// Mライン乖離データを表します
    /// </summary>
    public class MLineDissociateData : IDissociateData {
        MLineData _data1;
        MLineData _data2;

        public MLineDissociateData(MLineData data1, MLineData data2) {
            if (data1 == null) { throw new ArgumentNullException("data1"); }
            if (data2 == null) { throw new ArgumentNullException("data2"); }
            if (data1 == data2) { throw new ArgumentException("同じデータが指定されています。", "data1, data2"); }

            if (data1.Day == data2.Day) { throw new ArgumentException("同じ算出日数のMラインデータが指定されています。", "data1, data2"); }
            if (data1.StockData != data2.StockData) { throw new ArgumentException("2つのデータでもとになる株価データが異なります。", "data1, data2"); }

            _data1 = data1;
            _data2 = data2;
        }

        public MLineData Data1 {
            get { return _data1; }
        }

        public MLineData Data2 {
            get { return _data2; }
        }

        public double this[int index] {
            get {
                // The larger side is always the numerator, so the result does not depend on
                // argument order: 110 and 100 give 0.1 either way, and equal averages give 0.
                if (this.Data1.Ave[index] > Data2.Ave[index]) {
                    return this.Data1.Ave[index] / Data2.Ave[index] - 1;
                }
                else {
                    return Data2.Ave[index] / Data1.Ave[index] - 1;
                }
            }
        }

        /// <summary>
        /// 意味があるデータの開始位置インデックスを取得します
        /// </summary>
        /// <value>開始位置のインデックス</value>
        /// <returns>開始位置のインデックス数値を返します</returns>
        /// <remarks>値は移動平均線データのインデックスに合わせています</remarks>
        public int StartIndex {
            get {
                // Both averages must be valid at an index, so the larger start wins; starts 4 and
                // 24 give 24.
                if (_data1.StartIndex <= _data2.StartIndex) {
                    return _data2.StartIndex;
                }
                return _data1.StartIndex;
            }
        }

        /// <summary>
        /// 基になる株価データを取得します
        /// </summary>
        /// <value>株価価格移動平均線データの株価データ</value>
        /// <returns>株価データを返します</returns>
        public StockData StockData {
            get {
                return this.Data1.StockData;
            }
        }

        public PriceRange GetRange(DateSpan span) {
            throw new NotSupportedException("このメソッドはサポートされていません。");
        }

        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            throw new NotSupportedException("このメソッドはサポートされていません。");
        }

		/// <summary>
		/// データの要素数を取得します
		/// </summary>
		/// <value>データの要素数</value>
		/// <returns>データの要素数を返します</returns>
		/// <remarks>MLineデータの要素数と等しくなります</remarks>
		public int Count {
			get { 
				// Taken from data1 alone.
				return _data1.Count; 
			}
		}
    }
}

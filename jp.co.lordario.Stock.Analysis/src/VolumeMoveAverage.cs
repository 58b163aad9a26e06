/*
 * Computes a moving average of Volume over day rows for every row of a StockData at construction,
 * using the same scheme as the price average. Until the first full window each item is a running
 * mean from row 0; after that a sliding sum is used. The static GetAverage computes a single value
 * on demand, and GetRange reports the StockData's volume range rather than the range of the
 * averages.
 */
using System;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 出来高移動平均線のデータを表します
    /// </summary>
    public class VolumeMoveAverage : BaseAnalysisData, IMoveAverageData {
        int _day;
        double[] _items;

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.VolumeMoveAverage">VolumeMoveAverage</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stockData">移動平均線の算出の元となる株価データ</param>
        /// <param name="day">算出日数</param>
        /// <exception cref="ArgumentNullException"><em>stockData</em>がNullです</exception>
        /// <exception cref="ArgumentOutOfRangeException"><em>day</em>が有効な値を表していません</exception>
        public VolumeMoveAverage(StockData stockData, int day)
            : base(stockData) {
            if (day < 1) {
                throw new ArgumentOutOfRangeException("day", day, "must be over 1");
            }

            _day = day;
            _items = new double[_stockData.Count];
            // With fewer rows than day, _startIndex stays -1 and every item is a running mean.
            if (_day <= _stockData.Count) {
                _startIndex = _day - 1;
            }

            Calc();
        }

        /// <summary>
        /// 移動平均値を算出し、配列に値を格納します
        /// </summary>
        void Calc() {
            double total = 0.0d;

            for (int i = 0; i < _stockData.Count; i++) {
                // With day 3 and volumes 100, 200, 300, 400, the items are 100, 150, 200 and 300.
                if (i <= _startIndex || _startIndex < 0) {
                    total += _stockData[i].Volume;
                    if (i == _startIndex) {
                        _items[i] = total / _day;
                    }
                    else {
                        _items[i] = total / (i + 1);
                    }
                }
                else {
                    // Adds the new volume and removes the volume day rows back, so each step costs
                    // the same whatever day is.
                    total += _stockData[i].Volume - _stockData[i - _day].Volume;
                    _items[i] = total / _day;
                }
            }
        }

        /// <summary>
        /// 渡された株価データ、要素番号、算出日数から移動平均値を取得します
        /// </summary>
        /// <param name="stockData">移動平均値算出の元となる株価データ</param>
        /// <param name="targetIndex">移動平均値を求める株価データの要素番号</param>
        /// <param name="day">算出日数</param>
        /// <returns><em>stockData</em>の<em>targetIndex</em>番目の株価の出来高の、<em>day</em>日での移動平均値を返します</returns>
        /// <exception cref="ArgumentNullException"><em>stockData</em>がNullです</exception>
        /// <exception cref="ArgumentOutOfRangeException"><em>targetIndex</em>が0より小さいか、stockData.Countより大きい値です。</exception>
        /// <exception cref="ArgumentOutOfRangeException"><em>day</em>が有効な値を表していません</exception>
        public static double GetAverage(StockData stockData, int targetIndex, int day) {
            if (stockData == null) {
                throw new ArgumentNullException("stockData");
            }
            if (targetIndex < 0 || targetIndex >= stockData.Count) {
                throw new ArgumentOutOfRangeException("targetIndex", targetIndex, "must be within 0 and stockData.Count");
            }
            if (day < 1) {
                throw new ArgumentOutOfRangeException("day", day, "must be over 1");
            }

            // The window clamps at row 0, as in Calc.
            int loopStart = targetIndex - (day - 1);
            if (loopStart < 0) {
                loopStart = 0;
            }

            double total = 0.0d;
            for (int i = loopStart; i <= targetIndex; i++) {
                total += stockData[i].Volume;
            }

            // Always divides by day, even for a clamped window. With day 5 and volumes 100, 200,
            // targetIndex 1 gives 300/5 = 60, while the indexer gives 150.
            return total / day;
        }

        /// <summary>
        /// 算出値を取得します
        /// </summary>
        public double this[int index] {
            get { return _items[index]; }
        }

        /// <summary>
        /// 算出日数を取得します
        /// </summary>
        /// <value>算出日数</value>
        /// <returns>移動平均線算出日数を返します</returns>
        public int Day {
            get { return _day; }
        }

        public override PriceRange GetRange(DateSpan span) {
            // Delegates to the StockData, so the result is the range of raw volumes for the span.
            return this._stockData.GetVolumeRange(span);
        }

        public override PriceRange GetRange(DateTime startDate, DateTime endDate) {
            return this._stockData.GetVolumeRange(startDate, endDate);
        }

        public override int Count {
            get { return _items.Length; }
        }
    }
}

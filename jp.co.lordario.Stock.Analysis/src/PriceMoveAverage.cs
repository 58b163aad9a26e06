/*
 * Computes a close-price moving average over day rows for every row of a StockData at construction
 * and serves it by index. It also provides derived figures: the gap between close and average, a
 * dissociation frequency that scales the positive side, the range of the average over dates, and a
 * golden-cross check between two averages. Rows before the first full window hold the mean of all
 * rows so far. StartIndex is day - 1 when the data has at least day rows; otherwise it stays -1.
 */
using System;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 株価移動平均線のデータを表します
    /// </summary>
    public class PriceMoveAverage : BaseAnalysisData, IMoveAverageData {
        /// <summary>
        /// Window length in rows; the constructor requires at least 1.
        /// </summary>
        int _day;
        /// <summary>
        /// Starts empty, so Count is 0 when the data has no rows and Init returns early.
        /// </summary>
        double[] _items = new double[0];

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">PriceMoveAverage</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="day">移動平均日数</param>
        /// <param name="stockData">移動平均を算出するもととなる株価データ</param>
        public PriceMoveAverage(int day, StockData stockData)
            : base(stockData) {
            if (day < 1) {
                throw new ArgumentOutOfRangeException("day", day, "株価移動平均日数は1以上が必要です。");
            }

            _day = day;

            Init();
        }

		void Init() {
			if (_stockData.Count < 1) {
				return;
			}

			_items = new double[_stockData.Count];

			// With fewer rows than day, _startIndex stays -1 and every item becomes a running mean
			// from row 0.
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
                // Up to the first full window, or always when no window fits, the item is the mean
                // of rows 0..i. At i = day - 1, total/day is that same mean.
                if (i <= this._startIndex ||this. _startIndex < 0) {
                    total += _stockData[i].ClosePrice;
                    if (i == this._startIndex) {
                        _items[i] = total / this._day;
                    } else {
                        _items[i] = total / (i + 1);
                    }
                } else {
                    // After that the window slides: the new close is added and the close day rows
                    // back is dropped. With day 3 and closes 10, 20, 30, 40, the items are 10, 15,
                    // 20 and 30.
                    total += _stockData[i].ClosePrice - _stockData[i - this._day].ClosePrice;
                    _items[i] = total / this._day;
                }
            }
        }

        /// <summary>
        /// 指定した要素番号に対して増減率を返します
        /// </summary>
        /// <param name="index">増減率対象の要素番号</param>
        /// <returns><em>index</em>で指定した要素の増減率を返します</returns>
        public double GetDissociation(int index) {
            // Out-of-range indexes and a zero average give 0 rather than failing.
            if (index < 0 || index > this.Count - 1) { return 0.0d; }
            try {
                if (this[index] == 0) { return 0.0d; }
                // Relative gap of the close above the average: a close of 110 on an average of 100
                // gives 0.1, and a close of 90 gives -0.1.
                return (this._stockData[index].ClosePrice - this[index]) / this[index];
            } catch (DivideByZeroException) {
                return 0.0d;
            }
        }

        /// <summary>
        /// 指定された期間の価格移動平均線の値の範囲を取得します
        /// </summary>
        /// <param name="startDate">取得対象期間の開始日</param>
        /// <param name="endDate">取得対象期間の終了日</param>
        /// <returns>価格移動平均線の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public override PriceRange GetRange(DateTime startDate, DateTime endDate) {
            if (startDate.Date > endDate.Date) {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }

            // start is used as returned. A negative end lookup is complemented and decremented, so
            // -6 becomes 4.
            int start = _stockData.IndexOf(startDate, false);
            int end = _stockData.IndexOf(endDate, true);
            if (end < 0) end = ~end - 1;
            // Seeding with the start value keeps the result within the scanned values.
            double max = this[start];
            double min = this[start];

            for (int i = start; i <= end; i++) {
                if (this[i] > max) {
                    max = this[i];
                }
                if (this[i] < min) {
                    min = this[i];
                }
            }
            return new PriceRange(max, min);
        }

        /// <summary>
        /// 指定された期間の価格移動平均線の値の範囲を取得します
        /// </summary>
        /// <param name="span">取得対象期間</param>
        /// <returns>価格移動平均線の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public override PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }

        /// <summary>
        /// 指定した要素番号に対し、乖離と騰落を考慮した値を返します
        /// </summary>
        /// <param name="index">増減率対象の要素番号</param>
        /// <returns><em>index</em>で指定した要素の増減率を返します</returns>
        public double GetDissociateFrequency(int index) {
            // Close below the average: close/average - 1, so 80 on 100 gives -0.2.
            if (this._stockData[index].ClosePrice < this[index]) {
                return ((this._stockData[index].ClosePrice / this[index]) - 1);
            }
            else if (this._stockData[index].ClosePrice > this[index]) {
                // Close above the average: 1 - average/close, scaled by
                // DISSOCIATE_FREQUENCY_ADJUST, so 125 on 100 gives 0.2 * 0.7 = 0.14. An equal
                // close and average give 0.
                return (1 - (this[index] / this._stockData[index].ClosePrice)) * PriceMoveAverageDissociateFrequency.DISSOCIATE_FREQUENCY_ADJUST;
            }
            return 0;
        }

        /// <summary>
        /// この移動平均線をもとに移動平均乖離率のデータを作成します
        /// </summary>
        /// <returns>移動平均乖離率のデータを返します</returns>
        public PriceMoveAverageDissociation CreateDissociateData() {
            // Each call creates a new wrapper that reads its values through this instance.
            return new PriceMoveAverageDissociation(this);
        }

        /// <summary>
        /// 指定した要素番号の値を取得します
        /// </summary>
        /// <returns>Double</returns>
        public double this[int index] {
            get { return _items[index]; }
        }

        /// <summary>
        /// データの要素数を取得します
        /// </summary>
        public override int Count {
            get { return this._items.Length; }
        }

        /// <summary>
        /// 移動平均線の算出日数を取得します
        /// </summary>
        /// <value>移動平均線算出日数</value>
        /// <returns>移動平均線の算出日数を返します</returns>
        public int Day {
            get { return _day; }
        }

        /// <summary>
        /// オブジェクトの文字列表現を返す
        /// </summary>
        /// <returns>このオブジェクトの文字列表現</returns>
        public override string ToString() {
            return string.Format("{0}日株価移動平均線", _day);
        }

        /// <summary>
        /// 渡された短期の平均線・長期の平均線から要素番号がゴールデンクロスによるトレンド変化であるかどうかを取得します
        /// </summary>
        /// <param name="shortLine">短期の株価移動平均線</param>
        /// <param name="longLine">長期の株価移動平均線</param>
        /// <param name="targetIndex"><em>shortLine</em>、<em>longLine</em>の要素番号</param>
        /// <exception cref="ArgumentNullException">引数<em>shortLine</em>、<em>longLine</em>のいずれかが<c>null</c>(<c>Nothing</c>)です</exception>
        /// <exception cref="ArgumentException">引数<em>shortLinet</em>の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage.Day">Dayプロパティ</see>が<em>longLine</em>の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage.Day">Dayプロパティ</see>よりも大きい値です</exception>
        /// <exception cref="ArgumentException">引数<em>shortLine</em>と<em>longLine</em>で<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage.StockData">StockDataプロパティ</see>が異なるインスタンスです</exception>
        /// <exception cref="ArgumentOutOfRangeException">引数<em>targetIndex</em>が範囲外の値です</exception>
        public bool IsGoldenCross(IMoveAverageData shortLine, IMoveAverageData longLine, int targetIndex) {
            // Only the two arguments are checked and compared; this instance's own values play no
            // part.
            if (shortLine == null) { throw new ArgumentNullException("shortLine"); }
            if (longLine == null) { throw new ArgumentNullException("longLine"); }

            // The short line's Day must be strictly smaller, and both lines must hold the very
            // same StockData instance.
            if (shortLine.Day >= longLine.Day) { throw new ArgumentException("短期ラインの日数は長期ラインの日数より小さくなければなりません。", "shortLine, longLine"); }
            if (!object.ReferenceEquals(shortLine.StockData, longLine.StockData)) { throw new ArgumentException("短期ラインと長期ラインの元になる株価データは同じである必要があります。"); }
            if (targetIndex < 0 || targetIndex > shortLine.Count - 1) { throw new ArgumentOutOfRangeException("targetIndex", targetIndex, "対象となる要素番号が範囲を超えています。"); }

            // Index 0 has no previous row to compare with, so it never counts as a cross.
            if(targetIndex < 1){
                return false;
            }

            // Strict on both sides: the short line must be below the long line on the previous row
            // and above it on this one. Lines that are equal on either row do not count as a
            // cross.
            return shortLine[targetIndex - 1] < longLine[targetIndex - 1] && shortLine[targetIndex] > longLine[targetIndex];
        }
    }
}

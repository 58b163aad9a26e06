/*
 * Presents a PriceMoveAverage's close-to-average gap as a series of its own. Each index calls
 * GetDissociation on the wrapped average, so nothing is stored and the values track the average.
 * StartIndex, StockData and Count are the average's own, so the indexes line up with the price
 * rows. The indexer is virtual and GetRange reads through it, so a subclass that overrides the
 * indexer also changes the ranges.
 */
using System;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 株価移動平均線乖離率データを係数を表します。
    /// </summary>
    public class PriceMoveAverageDissociation : IMoveAverageDissociateData {
        /// <summary>
        /// Protected so that subclasses can call other methods of the average, as the frequency
        /// variant does.
        /// </summary>
        protected PriceMoveAverage _ave;

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverageDissociation">PriceMoveAveageDissociation</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="ave">乖離率算出の元となる<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">PriceMoveAverage</see></param>
        /// <exception cref="ArgumentNullException"><em>ave</em>がNullです</exception>
        public PriceMoveAverageDissociation(PriceMoveAverage ave) {
            if (ave == null) {
                throw new ArgumentNullException("ave");
            }
            _ave = ave;
        }


        /// <summary>
        /// 元となる価格移動平均線を取得します
        /// </summary>
        /// <value>価格移動平均線</value>
        /// <returns>価格移動平均線を返します</returns>
        public IMoveAverageData Ave {
            get { return _ave; }
        }

        /// <summary>
        /// 指定した要素番号の値を取得します
        /// </summary>
        public virtual double this[int index] {
            // An out-of-range index or a zero average gives 0, as GetDissociation returns.
            get { return _ave.GetDissociation(index); }
        }

        /// <summary>
        /// 意味があるデータの開始位置インデックスを取得します
        /// </summary>
        /// <value>開始位置のインデックス</value>
        /// <returns>開始位置のインデックス数値を返します</returns>
        /// <remarks>値は移動平均線データのインデックスに合わせています</remarks>
        public int StartIndex {
            get { return _ave.StartIndex; }
        }

        /// <summary>
        /// 元となる株価データを取得します
        /// </summary>
        /// <value>株価データ</value>
        /// <returns>株価データを返します</returns>
        public StockData StockData {
            get { return _ave.StockData; }
        }

        /// <summary>
        /// 指定された期間の価格移動平均線データの値の範囲を取得します
        /// </summary>
        /// <param name="span">取得対象期間</param>
        /// <returns>価格移動平均線の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentNullException"><em>span</em>がNullです</exception>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }

        /// <summary>
        /// 指定された期間の価格移動平均線乖離率データの値の範囲を取得します
        /// </summary>
        /// <param name="startDate">取得対象期間の開始日</param>
        /// <param name="endDate">取得対象期間の終了日</param>
        /// <returns>価格移動平均線乖離率線の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            // startDate is not checked against endDate. A negative end lookup is complemented and
            // decremented, so -6 becomes 4; if end then falls before start, the loop is skipped
            // and the range is just the start value.
            int start = _ave.StockData.IndexOf(startDate, false);
            int end = _ave.StockData.IndexOf(endDate, true);
            if (end < 0) end = ~end - 1;

            double val = this[start];

            double max, min;
            max = min = val;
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
        /// データの要素数を取得します
        /// </summary>
        /// <value>データの要素数</value>
        /// <returns>データの要素数を返します</returns>
        public int Count {
            // Same count as the wrapped average.
            get { return _ave.Count; }
        }
    }
}

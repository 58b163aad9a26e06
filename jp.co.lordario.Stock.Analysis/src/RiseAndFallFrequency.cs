/*
 * Turns each element of an MLineData into its RiseNFallFreq value and serves the values by index.
 * Depending on the cache flag, each value is either read on every access or copied once into an
 * array at construction. StartIndex, StockData and Count come from the MLineData. GetRange scans
 * the values between two dates through the indexer, so it uses the cache when there is one.
 */
using System;
namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 移動平均線の騰落度数データを表します。
    /// </summary>
    public class RiseAndFallFrequency : IAnalysisData {
        MLineData _md;
        /// <summary>
        /// Filled only when _cached is true; otherwise it stays null and is never read.
        /// </summary>
        double[] _items;
        /// <summary>
        /// Fixed at construction; it decides whether the indexer reads the array or computes a live
        /// value.
        /// </summary>
        bool _cached;

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.RiseAndFallFrequency">RiseAndFallFrequency</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="md">騰落度数算出の元となる移動平均線データ</param>
        /// <param name="cache">値を内部キャッシュするかどうか。キャッシュしない場合は要求のたびに値を算出します</param>
        /// <exception cref="ArgumentNullException"><em>md</em>がNullです</exception>
        public RiseAndFallFrequency(MLineData md, bool cache) {
            if (md == null) {
                throw new ArgumentNullException("md");
            }

            _md = md;
            _cached = cache;

            // Caching reads every element once, up front, so the cost moves to construction and
            // later reads return these copies.
            if (_cached) { FillData(); }
        }

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.RiseAndFallFrequency">RiseAndFallFrequency</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="md">騰落度数算出の元となる移動平均線データ</param>
        /// <exception cref="ArgumentNullException"><em>md</em>がNullです</exception>
        /// <remarks>値はキャッシュしません</remarks>
        public RiseAndFallFrequency(MLineData md) : this(md, false) { }

        /// <summary>
        /// 内部のデータを埋めます
        /// </summary>
        void FillData() {
            // Sized from the MLineData count at fill time. Count keeps asking the MLineData, so
            // the two agree only while that count is unchanged.
            _items = new double[_md.Count];
            for (int i = 0; i < _md.Count; i++) {
                _items[i] = _md[i].RiseNFallFreq;
            }
        }

        /// <summary>
        /// 意味があるデータの開始位置インデックスを取得します
        /// </summary>
        /// <value>開始位置のインデックス</value>
        /// <returns>開始位置のインデックス数値を返します</returns>
        /// <remarks>値は移動平均線データのインデックスに合わせています</remarks>
        public int StartIndex {
            get { return _md.StartIndex; }
        }

        /// <summary>
        /// 元となる株価データを取得します
        /// </summary>
        /// <value>株価データ</value>
        /// <returns>株価データを返します</returns>
        public StockData StockData {
            get { return _md.StockData; }
        }

        /// <summary>
        /// 指定された期間の騰落度数の値の範囲を取得します
        /// </summary>
        /// <param name="span">取得対象期間</param>
        /// <returns>騰落度数の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentNullException"><em>span</em>がNullです</exception>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }

        /// <summary>
        /// 指定された期間の騰落度数の値の範囲を取得します
        /// </summary>
        /// <param name="startDate">取得対象期間の開始日</param>
        /// <param name="endDate">取得対象期間の終了日</param>
        /// <returns>騰落度数の値の範囲を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        /// <exception cref="ArgumentOutOfRangeException">対象期間の開始日、終了日の値が不正です。</exception>
        /// <remarks><em>span</em>の開始・終了日は<see cref="jp.co.lordario.Stock.Brand.HistoricalDataSpan">Brand.HistoricalDataSpan</see>内である必要があります。</remarks>
        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            // Compares dates only, so different times on the same day pass.
            if (startDate.Date > endDate.Date) { throw new ArgumentOutOfRangeException("startDate", startDate, "startDate must be larger than endDate"); }

            int start = _md.StockData.IndexOf(startDate, false);
            int end = _md.StockData.IndexOf(endDate, true);
            // A negative end lookup is complemented and decremented, so -6 becomes 4.
            if (end < 0) end = ~end - 1;

            double max, min;
            // Seeded from the start value, so a single-row span returns that value as both max and
            // min.
            max = min = this[start];
            for (int i = start; i <= end; i++) {
                if (this[i] > max) {
                    max = this[i];
                }
                else if (this[i] < min) {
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
            get { return _md.Count; }
        }

        /// <summary>
        /// 指定した要素番号の値を取得します
        /// </summary>
        /// <returns>Double</returns>
        public double this[int index] {
            get {
                // Cached instances return the stored copy; uncached ones recompute from the
                // MLineData element on each read.
                if (_cached) {
                    return _items[index];
                }
                else {
                    return _md[index].RiseNFallFreq;
                }
            }
        }

        /// <summary>
        /// 元となる移動平均線データ
        /// </summary>
        /// <returns>移動平均線データ</returns>
        public MLineData Source {
            get { return _md; }
        }
    }
}

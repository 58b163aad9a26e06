/*
 * Records one point on a moving-average line: the PriceMoveAverage, the span until the trend was
 * settled, the trend, and two indexes into the average, one for the point day and one for the
 * current day. The constructor enforces 0 <= pointIndex <= currentIndex <= ave.Count - 1.
 * PointValue reads the average at the point, and RiseNFallFreq compares the current close with it
 * according to the trend; ToString combines these values.
 */
using System;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// Mライン算出のポイント日の情報を表す<see cref="System.ValueType">ValueType</see>です。
    /// </summary>
    public struct MLinePoint {
        PriceMoveAverage _ave;
        SessionDateSpan _span;
        EnumTrend _trend;
        int _pointIndex;
        int _currentIndex;

        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.MLinePoint">MLinePoint</see>構造体の新しいインスタンスを初期化します
        /// </summary>
        /// <param name="ave">算出のもとになる<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">価格移動平均線</see></param>
        /// <param name="trendSpan">トレンド確定までにかかった期間を表す<see cref="jp.co.lordario.Stock.Analysis.SessionDateSpan">SessionDateSpan</see></param>
        /// <param name="trend">トレンド</param>
        /// <param name="currentIndex">算出時点の<em>ave</em>の要素番号</param>
        /// <param name="pointIndex">ポイント日の<em>ave</em>の要素番号を指定します。</param>
        /// <exception cref="ArgumentNullException"><em>ave</em>がnullです</exception>
        /// <exception cref="ArgumentOutOfRangeException"><em>currentIndex</em>、<em>pointIndex</em>の指す要素番号が<em>ave</em>の要素番号を超えているか、<em>currentIndex</em>が<em>pointIndex</em>よりも小さいです。</exception>
        public MLinePoint(PriceMoveAverage ave, SessionDateSpan trendSpan, EnumTrend trend, int currentIndex, int pointIndex) {
            if (ave == null) { throw new ArgumentNullException("ave"); }
            // Both indexes are checked against ave.Count. When ave was built from nonempty data,
            // that equals the StockData row count, so the indexes can also be used on StockData,
            // as RiseNFallFreq and ToString do.
            if (currentIndex < 0 || currentIndex > ave.Count - 1) { throw new ArgumentOutOfRangeException("currentIndex", currentIndex, "currentIndex must be within ave.Count-1"); }
            if (pointIndex < 0 || pointIndex > ave.Count - 1) { throw new ArgumentOutOfRangeException("pointIndex", pointIndex, "pointIndex must be within ave.Count-1"); }
            // Equal indexes are allowed and describe a point on the current day.
            if (currentIndex < pointIndex) { throw new ArgumentOutOfRangeException("currentIndex", currentIndex, "currentIndex must be over pointIndex"); }

            this._span = trendSpan;
            _trend = trend;
            _pointIndex = pointIndex;
            _currentIndex = currentIndex;
            _ave = ave;
        }

        public override string ToString() {
			// The date comes from StockData at the point index, while the current value is the
			// average at currentIndex, not the close.
			return string.Format("トレンド:{0}\t起点日:{1:yyyy/MM/dd}\t起点ポイント:{2:N}\t経過日数:{3}\t現在の値:{4:N}\t騰落度数:{5:N}",
				this.Trend, this.Ave.StockData[this._pointIndex].MarketDate, this.PointValue, this._span.Days, this._ave[this._currentIndex], this.RiseNFallFreq);
        }

        /// <summary>
        /// トレンドごとの日付を取得します
        /// </summary>
        /// <returns>トレンドごとの日付</returns>
        /// <remarks>ラインの確定までの日数を取得できます。Dayプロパティは0が返されます</remarks>
        public SessionDateSpan Span {
            get { return _span; }
        }

        /// <summary>
        /// ポイント日のトレンドを取得します
        /// </summary>
        /// <returns>トレンドを表す<see cref="jp.co.lordario.Stock.Analysis.EnumTrend">EnumTrend</see>を返します</returns>
        public EnumTrend Trend {
            get { return _trend; }
        }

        /// <summary>
        /// ポイント時の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">価格移動平均クラス</see>の要素番号を取得します
        /// </summary>
        /// <returns>ポイント時の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">価格移動平均クラス</see>の要素番号を返します</returns>
        public int PointIndex {
            get { return _pointIndex; }
        }

        /// <summary>
        /// 現時点の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">価格移動平均クラス</see>の要素番号を取得します
        /// </summary>
        /// <returns>現時点の<see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverage">価格移動平均クラス</see>の要素番号を返します</returns>
        public int CurrentIndex {
            get { return _currentIndex; }
        }

        /// <summary>
        /// ポイント日の価格移動平均値を取得します
        /// </summary>
        /// <value>ポイント日の価格移動平均値</value>
        /// <returns>ポイント日の価格移動平均値を返します</returns>
        public double PointValue {
            get { return _ave[_pointIndex]; }
        }

        /// <summary>
        /// 現時点の騰落度数を取得します
        /// </summary>
        /// <value>ポイント日から現時点の騰落度数</value>
        /// <returns>ポイントから現時点までの騰落度数を返します</returns>
        public double RiseNFallFreq {
            get {
                // Up trend: 1 - point average / current close. A point of 100 and a close of 125
                // give 0.2; a close below the point gives a negative value.
                if (this.Trend == EnumTrend.Up) {
                    return 1 - this.PointValue / this._ave.StockData[this.CurrentIndex].ClosePrice;
                }
                else if (this.Trend == EnumTrend.Down) {
                    // Down trend: current close / point average - 1. A close of 80 against a point
                    // of 100 gives -0.2.
                    return this._ave.StockData[this.CurrentIndex].ClosePrice / this.PointValue - 1;
                }
                // Any other trend value gives 0.
                return 0;
            }
        }

        public PriceMoveAverage Ave {
            get { return this._ave; }
        }
    }
}

/*
 * Base for indicator series tied to one StockData. The constructor rejects null and stores the
 * data; subclasses set _startIndex and supply Count and both GetRange overloads. StartIndex stays
 * -1 unless a subclass sets it, which the subclasses here do when the data is long enough for
 * their window.
 */
using System;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 分析データの基底クラスを表します
    /// </summary>
    public abstract class BaseAnalysisData : IAnalysisData {
        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.BaseAnalysisData">BaseAnalysisData</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
        #region IAnalysysData Member
        protected BaseAnalysisData(StockData stockData) {
            if (stockData == null) {
                throw new ArgumentNullException("stockData");
            }
            _stockData = stockData;
        }
        /// <summary>
        /// Shared with subclasses, which read prices from it; it is set once, in the constructor.
        /// </summary>
        protected StockData _stockData;
        /// <summary>
        /// データの開始位置のインデックスを取得します
        /// </summary>
        /// <value>開始位置のインデックスを返します</value>
        /// <returns>開始位置のインデックスを返します</returns>
        public int StartIndex {
            get { return _startIndex; }
        }
        /// <summary>
        /// -1 marks that no index has a full calculation window. Subclasses such as
        /// PriceMoveAverage set it to day - 1 only when the data holds at least day rows.
        /// </summary>
        protected int _startIndex = -1;
        /// <summary>
        /// 株価データを取得します
        /// </summary>
        /// <value>このデータの土台となった<see cref="jp.co.lordario.Stock.StockData">StockData</see></value>
        /// <returns>このデータの土台となった<see cref="jp.co.lordario.Stock.StockData">StockData</see>を返します</returns>
        public StockData StockData {
            get { return _stockData; }
        }
        /// <summary>
        /// 指定した範囲の分析データの値の範囲を取得します
        /// </summary>
        /// <param name="span">分析データの範囲を返すのに使用する<see cref="jp.co.lordario.DateSpan">DateSpan</see></param>
        /// <returns><em>span</em>で指定した範囲での分析値の最大値と最少値を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        public abstract PriceRange GetRange(DateSpan span);
        /// <summary>
        /// 指定した範囲の分析データの値の範囲を取得します
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        /// <returns><em>startDate</em>、<em>endDate</em>で指定した範囲での分析値の最大値と最少値を表す<see cref="jp.co.lordario.Stock.Analysis.PriceRange">PriceRange</see></returns>
        public abstract PriceRange GetRange(DateTime startDate, DateTime endDate);
        /// <summary>
        /// データ数を取得します
        /// </summary>
        /// <value>分析データの要素数</value>
        /// <returns>分析データの要素数を返します</returns>
        public abstract int Count { get; }
        #endregion
    }
}

using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// データの生成を行う工場です。
    /// </summary>
    public interface IStockDataFactory
    {
        /// <summary>
        /// 株価データを生成します。
        /// </summary>
        /// <param name="brand">銘柄。</param>
        /// <param name="dataType">データの形式。</param>
        /// <param name="span">期間。</param>
        StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span);
        /// <summary>
        /// 指定した条件で株価データを生成します。
        /// </summary>
        /// <param name="brand"></param>
        /// <param name="dataType"></param>
        /// <param name="span"></param>
        /// <param name="supplementNoneTrade"></param>
        /// <param name="useAdjustValue"></param>
        /// <returns></returns>
        StockData CreateStockData(Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue);

        /// <summary>
        /// ブランド情報辞書を作成する。
        /// </summary>
        /// <returns></returns>
        IBrandDictionary CreateBrandDictionary();

        /// <summary>
        /// 市場辞書を作成する。
        /// </summary>
        /// <returns></returns>
        IMarketDictionary CreateMarketDictionary();

        /// <summary>
        /// 前日のデータを生成する。
        /// </summary>
        /// <returns></returns>
        StockData GetDefaultStockData(DateSpan span, StockDataType dataType);

        /// <summary>
        /// 期間内の市場営業日を返す。
        /// </summary>
        /// <param name="span">期間。</param>
        /// <returns>市場営業日付リスト。</returns>
        DateTime[] GetValidMarketDays(DateSpan span, StockDataType dataType);
        /// <summary>
        /// Overload without a span; the range covered is up to the implementation.
        /// </summary>
        DateTime[] GetValidMarketDays(StockDataType dataType);
        /// <summary>
        /// Last date for which data of the given type is held.
        /// </summary>
        DateTime GetLastDate(StockDataType dataType);

        /// <summary>
        /// 条件が変わった時に、一度保持してた結果を破棄する。
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Raised by ClearCache so holders of cached results can reload.
        /// </summary>
        event EventHandler CacheCleared;

        string DataSource { get; }

         /// <summary>
         /// Gives access to the factory used to create readers for the data source.
         /// </summary>
         IStockRecordReaderFactory StockRecordReaderFactory { get; }
    }
}

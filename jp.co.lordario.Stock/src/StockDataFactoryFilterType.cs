namespace jp.co.lordario.Stock
{
    /// <summary>
    /// StockDataFactoryWithLocalCacheが対象とするデータの種類。
    /// </summary>
    public enum StockDataFactoryFilterType
    {
        /// <summary>
        /// 東京証券取引所。
        /// </summary>
        TokyoStockExchange,
    }
}

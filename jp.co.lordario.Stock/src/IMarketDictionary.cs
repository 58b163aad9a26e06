namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 市場名、市場コード情報への変換を提供するインターフェイスです。
    /// </summary>
    public interface IMarketDictionary
    {
        /// <summary>
        /// 指定した市場名に一致する Market オブジェクトを返します。
        /// </summary>
        Market FindByName(string marketName);

        /// <summary>
        /// 指定した市場コードに一致する Market オブジェクトを返します。
        /// </summary>
        Market FindByCode(string marketCode);

        /// <summary>
        /// MarketCollectionオブジェクトを返します。
        /// </summary>
        /// <returns></returns>
        MarketCollection GetMarketCollection();
    }
}

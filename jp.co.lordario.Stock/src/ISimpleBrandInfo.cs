namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 銘柄情報を提供するインターフェイスです。
    /// </summary>
    public interface ISimpleBrandInfo
    {
        /// <summary>
        /// 銘柄コードを取得します。
        /// </summary>
        string Code { get; }

        /// <summary>
        /// 市場コードを取得します。
        /// </summary>
        string MarketCode { get; }

        /// <summary>
        /// 銘柄名を取得します。
        /// </summary>
        string BrandName { get; }

    }
}

/*
 * Wraps StockDataFactoryWithLocalCache around a newly built RemoteStockDataFactory using the
 * TokyoStockExchange filter type, and overrides the two dictionary creation hooks so they return
 * remote brand and market dictionaries.
 */
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer.Remoting;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
    /// <summary>
    /// アプリケーション開発を簡易にするためのStockDataFactoryのラッパをヘルパクラスです。
    /// リモートのファイルキャッシュ付きのStockDataFactoryWithLocalCache(RemoteStockDataFactory)を
    /// デリゲートするようにコンストラクタされます。
    /// </summary>
    public class RemoteStockDataFactoryHelper : StockDataFactoryWithLocalCache
    {
        /// <summary>
        /// Each instance constructs its own RemoteStockDataFactory as the delegate.
        /// </summary>
        public RemoteStockDataFactoryHelper() : base(new RemoteStockDataFactory(), StockDataFactoryFilterType.TokyoStockExchange)
        {
        }

        protected override IBrandDictionary CreateBrandDictionaryInternal()
        {
            return new RemoteBrandDictionary();
        }

        protected override IMarketDictionary CreateMarketDictionaryInternal()
        {
            return new RemoteMarketDictionary();
        }
    }
}

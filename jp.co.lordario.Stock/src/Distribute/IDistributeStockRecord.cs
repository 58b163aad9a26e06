using System.Diagnostics.Contracts;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// 配信された株価情報を提供します。
    /// </summary>
    public interface IDistributeStockRecord : IStockRecord, ISimpleBrandInfo
    {
        /// <summary>
        /// データタイプ。
        /// </summary>
        StockDataType DataType { get; }
    }

}

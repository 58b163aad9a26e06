using System;
using jp.co.lordario.Stock.Distribute;
using System.Diagnostics.Contracts;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価の読み込み機能を持つクラスです。
    /// </summary>
    public interface IStockRecordReader : IDisposable
    {
        /// <summary>
        /// Returns null when no records remain; StockData reads until null.
        /// </summary>
        IStockRecord Read();

        /// <summary>
        /// 銘柄を取得します。
        /// </summary>
        Brand Brand { get; }

        /// <summary>
        /// 株価データタイプ。
        /// </summary>
        EnumStockDataType DataType { get; }
    }
}

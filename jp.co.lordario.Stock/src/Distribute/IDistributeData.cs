using System;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// Distributed records for one market date and one data type.
    /// </summary>
    public interface IDistributeData
    {
        /// <summary>
        /// 市場営業日。
        /// </summary>
        DateTime MarketDate { get; }
        /// <summary>
        /// 項目数。
        /// </summary>
        int Count { get; }
        /// <summary>
        /// 指定したインデックスのアイテムを取得する。
        /// </summary>
        /// <param name="index">アイテムのインデックス。</param>
        /// <returns>指定したインデックスのアイテム。</returns>
        IDistributeStockRecord this[int index] { get; }
        /// <summary>
        /// 配列を取得します。
        /// </summary>
        /// <returns></returns>
        IDistributeStockRecord[] GetItemArray();
        /// <summary>
        /// DataType
        /// </summary>
        StockDataType DataType { get; }

        /// <summary>
        /// ソートを行っているかどうかを取得{し、行っていなければソートする。
        /// </summary>
        /// <returns></returns>
        bool Sorted { get; set; }
    }
}

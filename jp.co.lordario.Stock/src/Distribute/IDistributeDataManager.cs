using System;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// Supplies distributed data by market date and data type.
    /// </summary>
    public interface IDistributeDataManager
    {
        /// <summary>
        /// 指定した営業日の期間のデータを取得する。
        /// </summary>
        /// <param name="marketDate">営業日</param>
        /// <param name="dataType">データタイプ。</param>
        /// <returns></returns>
        IDistributeData GetData(DateTime marketDate, StockDataType dataType);

        /// <summary>
        /// 指定した営業日リストの期間のデータを取得する。
        /// </summary>
        /// <param name="marketDateList">営業日メのリスト</param>
        /// <param name="dataType">データタイプ。</param>
        /// <returns></returns>
        IDistributeData[] GetDataCollection(DateTime[] marketDateList, StockDataType dataType);
    }
}

using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価データの種類。
    /// </summary>
    [Flags]
    public enum EnumStockDataType
    {
        /// <summary>
        /// 日足。
        /// </summary>
        Day = 1,
        /// <summary>
        /// 週足。
        /// </summary>
        Week = 2,
        /// <summary>
        /// 月足。
        /// </summary>
        Month = 4,
    }
}

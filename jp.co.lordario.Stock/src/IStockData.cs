using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// Read side shared by price data. Count is the number of stored records.
    /// </summary>
    public interface IStockData
    {
        /// <summary>
        /// 指定した開始日から終了日レンジの価格情報を返します。
        /// </summary>
        /// <param name="startDate">開始日。</param>
        /// <param name="endDate">終了日。</param>
        /// <returns>価格情報。</returns>
        PriceRange GetRange(DateTime startDate, DateTime endDate);
        /// <summary>
        /// 指定した期間の価格情報を返します。
        /// </summary>
        /// <param name="span">日付期間。</param>
        /// <returns>価格情報。</returns>
        PriceRange GetRange(DateSpan span);

        int Count { get; }
    }
}

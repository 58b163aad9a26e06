/*
 * Appends distributed records, given as a market-date array or as a data set, with a brand list
 * and an optional rewrite flag, and deletes records of a data type by date or span.
 */
using System;

namespace jp.co.lordario.Stock
{
    public interface IStockDataAppender
    {
        /// <param name="brandList">追加した銘柄</param>
        void Append(System.DateTime marketDate, Distribute.IDistributeStockRecord[] src, BrandCollection brandList);
        void Append(System.DateTime marketDate, Distribute.IDistributeStockRecord[] src, BrandCollection brandList, bool rewrite);

        void Append(Distribute.IDistributeData src, BrandCollection brandList);
        void Append(Distribute.IDistributeData src, BrandCollection brandList, bool rewrite);
        void Delete(System.DateTime marketDate, StockDataType dataType);
        void Delete(DateSpan span, StockDataType dataType);


        /// <summary>
        /// DataType
        /// </summary>
        StockDataType DataType { get; }
    }
}

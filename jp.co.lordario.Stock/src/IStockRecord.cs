using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 有価証券の価格情報を提供するインターフェイスです。
    /// </summary>
    public interface IStockRecord
    {
        /// <summary>
        /// 取引日。
        /// </summary>
        DateTime MarketDate
        {
            // Sort and search key. StockData keeps records in ascending order of this value.
            get; set;
        }
        /// <summary>
        /// 始値。
        /// </summary>
        double OpenPrice
        {
            // Settable so adjustment and gap filling can rewrite prices in place.
            get; set;
        }

        /// <summary>
        /// 高値。
        /// </summary>
        double HighPrice
        {
            get; set;
        }

        /// <summary>
        /// 安値。
        /// </summary>
        double LowPrice
        {
            get; set;
        }

        /// <summary>
        /// 終値。
        /// </summary>
        double ClosePrice
        {
            get; set;
        }

        /// <summary>
        /// 出来高。
        /// </summary>
        double Volume
        {
            get; set;
        }

        /// <summary>
        /// 調整値。
        /// </summary>
        double AdjustValue
        {
            // Split factor. StockData multiplies the prices of all earlier records by it; 1 means
            // no change.
            get; set;
        }
        /// <summary>
        /// 取引された株価情報かどうかを表します。
        /// </summary>
        bool Traded
        {
            // False marks a day with no trades. StockData fills zero prices on such days from the
            // previous record.
            get; set;
        }


        /// <summary>
        /// Kind of capital change on this date; values can be combined as flags.
        /// </summary>
        EnumCapitalMoveFlag MoveFlag
        {
            get; set;
        }
    }
}

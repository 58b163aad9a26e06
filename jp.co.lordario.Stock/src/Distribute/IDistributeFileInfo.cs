using System;
using System.IO;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// Describes one distributed data file. Exists tells whether the file is present.
    /// </summary>
    public interface IDistributeFileInfo
    {
        /// <summary>
        /// 市場営業日
        /// </summary>
        DateTime MarketDate { get; }
        /// <summary>
        /// ファイルが存在するかどうか。
        /// </summary>
        bool Exists { get; }
        /// <summary>
        /// データタイプ
        /// </summary>
        StockDataType DataType { get; }

        /// <summary>
        /// Underlying file; check Exists before reading it.
        /// </summary>
        FileInfo FileInfo { get; }
    }
}

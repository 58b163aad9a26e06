using System;

namespace jp.co.lordario.Stock.Portfolio
{
    /// <summary>
    /// ポートフォリオの情報をデータソースから読み込みます。
    /// </summary>
    public interface IPortfolioReader : IDisposable
    {
        /// <summary>
        /// ポートフォリオ情報を読み込みます。
        /// </summary>
        /// <returns>ポートフォリオ情報の配列。</returns>
        PortfolioInfo[] Read();
    }
}

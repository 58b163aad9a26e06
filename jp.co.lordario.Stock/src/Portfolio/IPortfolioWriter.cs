using System;
using System.Collections.Generic;

namespace jp.co.lordario.Stock.Portfolio
{
    /// <summary>
    /// ポートフォリオの情報をデータソースに書き込みます。
    /// </summary>
    public interface IPortfolioWriter : IDisposable
    {
        /// <summary>
        /// ポートフォリオ情報を書き込みます。
        /// </summary>
        /// <param name="items">ポートフォリオ情報のコレクション。</param>
        void Write(IEnumerable<PortfolioInfo> items);
    }
}

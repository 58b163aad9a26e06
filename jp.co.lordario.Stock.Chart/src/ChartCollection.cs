using System.Collections.Generic;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// IChartインタフェースの List の種類を表します。
    /// </summary>
    public class ChartCollection : List<IChart> {
        /// <summary>
        /// ChartCollectionクラスの新しいインスタンスを初期化します。
        /// </summary>
        public ChartCollection() {
        }

        /// <summary>
        /// 指定したいくつかのチャートを追加します。
        /// </summary>
        /// <param name="charts">追加するチャート</param>
        public void Add(params IChart[] charts) {
            // A null array is ignored. Null elements inside a non-null array are added as they
            // are.
            if (charts == null) return;

            base.AddRange(charts);
        }
    }
}

/*
 * Keeps an ordered list of moving-average configs without repeats. Add ignores null and returns
 * -1, returns the existing index for an item already present, and otherwise appends. The indexer
 * gives read-only typed access.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Stock.Chart {

    /// <summary>
    /// 複数の移動平均チャートの表示設定を保持します
    /// </summary>
    [Obsolete("Generic版のListを使用してください。", false)]
    [Serializable]
    public class MoveAverageChartConfigCollection : CollectionBase {

        /// <summary>
        /// MoveAverageChartCollectionクラスの新しいインスタンスを初期化します。
        /// </summary>
        public MoveAverageChartConfigCollection() : base() {
        }

        /// <summary>
        /// 移動平均チャートの表示条件を追加します。
        /// 追加した表示条件についてのインデックスを返します。
        /// </summary>
        /// <param name="config">表示条件</param>
        /// <returns>追加した表示条件についてのインデックス</returns>
        public int Add(MoveAverageChartConfig config) {
            // Null returns -1 instead of throwing, so callers must check the result.
            if (config == null) {
                return -1;
            }
            // IndexOf finds items by Equals, so adding an equal config again returns its first
            // index rather than adding a second entry.
            int index = List.IndexOf(config);
            if (index >= 0) {
                return index;
            }
            return List.Add(config);
        }

        /// <summary>
        /// 指定したインデックスの MovgAverageChangConfigクラスへの取得アクセスを行います。
        /// </summary>
        public MoveAverageChartConfig this[int index] {
            get {
                // The cast fits because Add only stores MoveAverageChartConfig; an index out of
                // range throws from the inner list.
                return (MoveAverageChartConfig)InnerList[index];
            }
        }
    }
}

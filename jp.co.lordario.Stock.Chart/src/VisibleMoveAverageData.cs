/*
 * Pairs an existing moving average data object with a display config so it can be drawn. Values,
 * count, start index, stock data and price ranges are passed through to the wrapped data. Day and
 * Visible are read from the config. Both references are required and cannot be replaced after
 * construction.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 設定を保持した、移動平均の専用チャートを表現します。
    /// </summary>
    public class VisibleMoveAverageData : IVisibleMoveAverage {

        #region フィールド(private)

        /// <summary>チャート設定</summary>
        private MoveAverageChartConfig _config;
        /// <summary>移動平均データ</summary>
        private IMoveAverageData _data;

        #endregion

        #region コンストラクタ(public)

        /// <summary>
        /// VisibleMoveAverageDataクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="aveData">移動平均のデータ配列</param>
        /// <param name="config">表示設定を設定します。</param>
        public VisibleMoveAverageData(IMoveAverageData aveData, MoveAverageChartConfig config) {
            // Both arguments are checked before either field is set, so a failed construction
            // stores nothing.
            if (aveData == null)
                throw new ArgumentNullException("aveData");
            if (config == null)
                throw new ArgumentNullException("config");
            _data = aveData;
            _config = config;
        }

        #endregion

        #region プロパティ(public)

        /// <summary>
        /// 表示設定を取得します。
        /// </summary>
        public MoveAverageChartConfig Config {
            get { return _config; }
        }

        /// <summary>
        /// 指定したインデックスの値を取得します。インデックスは0以上、チャートで設定した Count 未満である必要があります。
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns>指定したインデックスの値</returns>
        public double this[int index] {
            // Reads straight through to the wrapped data, so index checks are whatever that data
            // does.
            get { return _data[index]; }
        }


        /// <summary>
        /// Day is read from the config, not from the wrapped data.
        /// </summary>
        public int Day {
            get { return _config.Day; }
        }

        public StockData StockData {
            get { return _data.StockData; }
        }

        /// <summary>
        /// The start index comes from the wrapped data and is what the chart uses to find its first
        /// point.
        /// </summary>
        public int StartIndex {
            get { return _data.StartIndex; }
        }

        /// <summary>
        /// Both range queries are handed to the wrapped data unchanged.
        /// </summary>
        public PriceRange GetRange(DateSpan span) {
            return _data.GetRange(span);
        }

        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            return _data.GetRange(startDate, endDate);
        }

        public int Count {
            get {
                return _data.Count;
            }
        }

        /// <summary>
        /// Visibility is kept in the config, so changing it here also changes it for every holder
        /// of that config.
        /// </summary>
        public bool Visible {
            get { return _config.Visible; }
            set { _config.Visible = value; }
        }

        #endregion
    }
}

/*
 * A closing-price moving average whose period is taken from the display config when it is built,
 * and which keeps that config for drawing. Visible is stored in the config, not in this object.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 終値の移動平均線を表現します。
    /// </summary>
    public class VisiblePriceMoveAverage : PriceMoveAverage, IVisibleMoveAverage {
        /// <summary>表示設定データ</summary>
        private MoveAverageChartConfig _config;

        /// <summary>
        /// VisiblePriceMoveAverageクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="stockData">株価データ配列</param>
        /// <param name="config">表示設定</param>
        public VisiblePriceMoveAverage(StockData stockData, MoveAverageChartConfig config)
            : base(config != null ? config.Day : 1, stockData) {
            // When config is null, the base has first been built with a period of 1; this check
            // then throws.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        /// <summary>
        /// 表示設定を取得します。
        /// </summary>
        public MoveAverageChartConfig Config {
            get { return _config; }
        }

        /// <summary>
        /// 表示する／しないを取得または設定します。
        /// </summary>
        public bool Visible {
            // Reads and writes the config's flag, so the change is seen by every holder of the
            // same config.
            get { return _config.Visible; }
            set { _config.Visible = value; }
        }
    }
}

/*
 * Pairs deviation-rate data, computed from a closing-price moving average, with a display config
 * so a chart can read its colour and visibility. The config is required, and Visible reads and
 * writes the config's flag directly.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// 終値の移動平均線の乖離率を表現します。
    /// </summary>
    public class VisiblePriceMoveAverageDissociateFrequency : PriceMoveAverageDissociateFrequency, IVisibleDissociateData {

        /// <summary>チャート設定</summary>
        private StockChartConfig _config;

        /// <summary>
        /// VisiblePriceMoveAverageDissociateFrequencyクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="ave">基準となる移動平均</param>
        /// <param name="config">表示設定</param>
        public VisiblePriceMoveAverageDissociateFrequency(PriceMoveAverage ave, StockChartConfig config)
            : base(ave) {
            // The base is built from the average alone, before this check, because it takes
            // nothing from the config.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        /// <summary>
        /// 表示設定を取得します。
        /// </summary>
        public StockChartConfig Config {
            get { return _config; }
        }

        /// <summary>
        /// 表示する／しないを取得または設定します。
        /// </summary>
        public bool Visible {
            // Visibility lives in the shared config, so changing it here changes it for every
            // holder of that config.
            get { return _config.Visible; }
            set { _config.Visible = value; }
        }

    }
}

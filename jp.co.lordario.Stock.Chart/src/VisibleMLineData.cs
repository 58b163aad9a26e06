/*
 * Pairs MLine data with its display config so it can be drawn as a moving average. The base is
 * built with the config's CompareDay. Visible reads and writes the config's flag, so a change
 * reaches every object holding the same config. The config is exposed as MLineChartConfig publicly
 * and as MoveAverageChartConfig through the interface.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// 表示条件を保持するMLineの移動平均データを表現します
    /// </summary>
    public class VisibleMLineData : MLineData, IVisibleMoveAverage {

        /// <summary>表示条件</summary>
        private MLineChartConfig _config;

        /// <summary>
        /// 指定した移動平均と表示条件をもとにオブジェクトを初期化します。
        /// </summary>
        /// <param name="ave">移動平均データ</param>
        /// <param name="config">表示条件</param>
        public VisibleMLineData(PriceMoveAverage ave, MLineChartConfig config)
            : base(ave, config != null ? config.CompareDay : 1) {
            // When config is null, the base has already been built with a compare day of 1; this
            // check then throws.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        /// <summary>
        /// 表示条件を取得します。
        /// </summary>
        public new MLineChartConfig Config {
            // new hides the Config member inherited from the base, so the typed config is returned
            // here.
            get { return _config; }
        }

        /// <summary>
        /// 表示条件を取得します。
        /// </summary>
        MoveAverageChartConfig IVisibleMoveAverage.Config {
            get { return _config; }
        }

        /// <summary>
        /// 表示する／しないを取得または設定します。
        /// </summary>
        public bool Visible {
            get {
                return _config.Visible;
            }
            set {
                _config.Visible = value;
            }
        }
    }
}

/*
 * Holds the drawing settings for the balance box chart: visibility, box and volume colours, the
 * box length in days, and two rates for the box height and its top zone. Values are checked both
 * in the full constructor and in the setters, but the two paths react differently. The constructor
 * throws on a negative value, while a setter silently keeps the old value. The parameterless
 * constructor leaves the field defaults in place, including a top-zone rate of 0.0 rather than the
 * 0.03 the five-argument constructor passes.
 */
using System;
using Drawing = System.Drawing;
using Microsoft.Win32;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Dratanor.Chart
{
    /// <summary>
    /// 残高用箱チャートの各要素の属性を定義します。
    /// </summary>
    [Serializable]
    public class BalanceBuyChartConfig : IChartConfig
    {
        #region フィールド

        /// <summary>
        /// このオブジェクトを表示するかどうか。
        /// </summary>
        private bool _visible = true;

        /// <summary>
        /// 箱の色
        /// </summary>
        private Drawing.Color _boxColor = Drawing.Color.LightBlue;

        /// <summary>
        /// 出来高棒の色
        /// </summary>
        private Drawing.Color _volumeColor = Drawing.Color.Pink;

        /// <summary>
        /// 箱の日数
        /// </summary>
        private int _boxSpan = 15;

        /// <summary>
        /// 箱の幅（残高調整値幅）を何パーセントにするか。
        /// </summary>
        private double _boxHeightRate = 0.12;

        /// <summary>
        /// 箱のトップゾーンを何パーセントにするか。
        /// </summary>
        private double _boxTopRate = 0.0;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="BalanceBuyChartConfig"/>クラスを初期化します。
        /// </summary>
        public BalanceBuyChartConfig() { }

        /// <summary>
        /// 指定されたパラメータで<see cref="BalanceBuyChartConfig"/>クラスを初期化します。
        /// <remarks>
        /// 箱のトップゾーンは0.03で初期化されます。
        /// </remarks>
        /// </summary>
        public BalanceBuyChartConfig(bool visible, Drawing.Color boxColor, Drawing.Color volColor, int boxSpan, double boxHeightRate)
            : this(visible, boxColor, volColor, boxSpan, boxHeightRate, 0.03) { }

        /// <summary>
        /// 指定されたパラメータで<see cref="BalanceBuyChartConfig"/>クラスを初期化します。
        /// </summary>
        public BalanceBuyChartConfig(bool visible, Drawing.Color boxColor, Drawing.Color volColor, int boxSpan, double boxHeightRate, double boxTopRate)
        {
            // Zero passes all three checks and only negatives throw. For example, a boxSpan of -1
            // raises ArgumentOutOfRangeException carrying that value.
            if (boxSpan < 0) { throw new ArgumentOutOfRangeException("boxSpan", boxSpan, "must be over 0 include"); }
            if (boxHeightRate < 0) { throw new ArgumentOutOfRangeException("boxHeightRate", boxHeightRate, "must be over 0 include"); }
            if (boxTopRate < 0) { throw new ArgumentOutOfRangeException("boxTopRate", boxTopRate, "must be over 0"); }

            _visible = visible;
            _boxColor = boxColor;
            _volumeColor = volColor;
            _boxSpan = boxSpan;
            _boxHeightRate = boxHeightRate;
            _boxTopRate = boxTopRate;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// このオブジェクトを描画するかどうかを取得または設定します。
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// 箱の色を取得または設定します。
        /// </summary>
        public Drawing.Color BoxColor
        {
            get { return this._boxColor; }
            set { this._boxColor = value; }
        }

        /// <summary>
        /// 出来高棒の色を取得または設定します。
        /// </summary>
        public Drawing.Color VolumeColor
        {
            get { return this._volumeColor; }
            set { this._volumeColor = value; }
        }

        /// <summary>
        /// 箱の日数を取得または設定します。
        /// </summary>
        public int BoxSpan
        {
            get { return this._boxSpan; }
            set
            {
                // An invalid span is ignored rather than rejected. Setting -5 leaves the previous
                // value, such as the default 15, unchanged.
                if (value >= 0)
                {
                    this._boxSpan = value;
                }
            }
        }

        /// <summary>
        /// 箱の幅（残高調整値幅）を何パーセントにするか。を取得または設定します。
        /// </summary>
        public double BoxHeightRate
        {
            get { return _boxHeightRate; }
            // Only strictly positive values are kept. Assigning 0 leaves the previous rate in
            // place, for example 0.12, even though the constructor accepts 0.
            set { if (value > 0) { _boxHeightRate = value; } }
        }

        /// <summary>
        /// 箱のトップゾーンを何パーセントにするかを取得または設定します。
        /// </summary>
        public double BoxTopRate
        {
            get { return _boxTopRate; }
            // Zero is accepted here, the same as in the constructor. Negative values are dropped
            // without an error.
            set { if (value >= 0) { _boxTopRate = value; } }
        }

        #endregion
    }
}

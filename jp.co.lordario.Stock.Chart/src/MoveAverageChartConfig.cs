using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// 移動平均チャート表示用設定を表現します。
    /// </summary>
    [Serializable]
    public class MoveAverageChartConfig : StockChartConfig {
        /// <summary>移動平均日数</summary>
        private int _day;
        /// <summary>Day属性にInvalidOperationExceptionを発生させるならば true そうでなければ false</summary>
        private bool _dayFixed = false;

        /// <summary>
        /// MoveAverageChartConfigクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="day">移動平均日数</param>
        /// <param name="lineColor">表示色</param>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        public MoveAverageChartConfig(int day, bool visible, Color lineColor)
            : this(day, visible, lineColor, false) {
        }

        /// <summary>
        /// MoveAverageChartConfigクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="day">移動平均日数</param>
        /// <param name="lineColor">表示色を示す Color オブジェクト</param>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        /// <param name="dayFixed">Day属性にInvalidOperationExceptionを発生させるならば true そうでなければ false</param>
        public MoveAverageChartConfig(int day, bool visible, Color lineColor, bool dayFixed)
            : base(visible, lineColor) {
            // The constructor throws for a day below 1, whatever dayFixed is.
            this.CheckDay(day);
            this._day = day;
            this._dayFixed = dayFixed;
        }

        /// <summary>
        /// 移動平均日数を取得または設定します
        /// </summary>
        public int Day {
            get {
                return _day;
            }
            // When DayFixed is set, the setter throws InvalidOperationException. A value below 1
            // is silently ignored and the previous day is kept.
            set {
                try {
                    if (_dayFixed) {
                        throw new InvalidOperationException("DayFixed属性がtrueの場合、日数を変更することはできません。");
                    }
                    this.CheckDay(value);
                    _day = value;
                } catch (ArgumentOutOfRangeException) {

                }
            }
        }

        /// <summary>
        /// Day属性にInvalidOperationExceptionを発生させるならば true そうでなければ false を取得します。
        /// </summary>
        public bool DayFixed {
            get {
                return _dayFixed;
            }
        }

        /// <summary>
        /// <see cref="Day"/> プロパティの値が 0 以下ならば ArgumentOutOfRangeException を発生させます。
        /// </summary>
        /// <param name="day">Day属性の値</param>
        private void CheckDay(int day) {
            if (day < 1)
                throw new ArgumentOutOfRangeException("day", day, "移動平均の日数は1以上を指定してください。");
        }

        /// <summary>
        /// この現在のインスタンスを表す文字列を返します。
        /// </summary>
        /// <returns>この現在のインスタンスを表す文字列</returns>
        public override string ToString() {
            return string.Format("{0}日株価移動平均線", Day);
        }

    }
}

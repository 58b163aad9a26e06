/*
 * Holds the settings of a step line: a policy fixed at construction, a use flag, a start date, a
 * start point, a withdraw point and a step interval. The full constructor rejects a negative start
 * point. The short one sets the numeric values to zero and the use flag to false. The numeric
 * setters quietly ignore values they don't accept, so none of them can set a value back to zero.
 * ToString prints the date as year/month/day and the withdraw point and interval as percentages.
 */
using System;


namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// ステップラインの情報を表します。
    /// </summary>
    [Serializable]
    public class StepLineConfig {

        private StepTradeLinePolicy _policy;
        private bool _use;
        private DateTime _goDate;
        private double _goPoint;
        private double _withdrawPoint;
        private double _stepInterval;

        /// <summary>
        /// StepLineConfigクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="policy">ポリシー</param>
        /// <param name="use">使用フラグ</param>
        /// <param name="goDate">出動日</param>
        /// <param name="goPoint">出動ポイント</param>
        /// <param name="withdrawPoint">撤退ポイント</param>
        /// <param name="interval">ステップ幅</param>
        public StepLineConfig(StepTradeLinePolicy policy, bool use
            , DateTime goDate, double goPoint, double withdrawPoint, double interval) {

            // Zero passes this check, even though the GoPoint setter later accepts only values
            // above zero.
            if (goPoint < 0) {
                throw new ArgumentOutOfRangeException("goPoint", "must be over 0");
            }

            _policy = policy;
            _use = use;
            _goPoint = goPoint;
            _goDate = goDate;
            _withdrawPoint = withdrawPoint;
            _stepInterval = interval;
        }

        /// <summary>
        /// StepLineConfigクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="policy">ポリシー</param>
        /// <param name="goDate">出動日</param>
        public StepLineConfig(StepTradeLinePolicy policy, DateTime goDate) {
            _policy = policy;
            _goDate = goDate;

            // The short constructor leaves the line unused with every numeric value at 0; the
            // setters can then fill them in one at a time.
            _use = false;
            _goPoint = 0;
            _withdrawPoint = 0;
            _stepInterval = 0;
        }

        /// <summary>
        /// この現在のインスタンスを表す文字列を返します。
        /// </summary>
        /// <returns>この現在のインスタンスを表す文字列</returns>
        public override string ToString() {
            // The P format multiplies by 100, so a WithdrawPoint of 0.05 is shown as 5 percent in
            // the current culture's style.
            return string.Format("{0}  出動日={1:yyyy/MM/dd}  出動ポイント={2}  撤退ポイント={3:P}  ステップ幅={4:P}  使用{5}"
                , this.Policy
                , this.GoDate
                , this.GoPoint
                , this.WithdrawPoint
                , this.Interval
                , this.Use ? "する" : "しない"
                );
        }

        /// <summary>
        /// ポリシーを取得します。
        /// </summary>
        public StepTradeLinePolicy Policy {
            // Policy has no setter; it can only be given through a constructor.
            get { return this._policy; }
        }

        /// <summary>
        /// 使用フラグを取得または設定します。
        /// </summary>
        public bool Use {
            get { return this._use; }
            set { this._use = value; }
        }

        /// <summary>
        /// 出動本日を取得または設定します。
        /// </summary>
        public DateTime GoDate {
            get { return this._goDate; }
            set { this._goDate = value; }
        }

        /// <summary>
        /// 出動ポイントを取得または設定します。
        /// </summary>
        public double GoPoint {
            get {
                return this._goPoint;
            }
            set {
                // Zero and negative values are ignored without an error, and the previous value
                // stays.
                if (value > 0) {
                    this._goPoint = value;
                }
            }
        }

        /// <summary>
        /// 撤退ポイントを取得または設定します。
        /// </summary>
        public double WithdrawPoint {
            get {
                return this._withdrawPoint;
            }
            set {
                // Any non-zero value, negative ones included, is accepted; zero is ignored.
                if (value != 0) {
                    this._withdrawPoint = value;
                }
            }
        }

        /// <summary>
        /// ステップ幅を取得または設定します。
        /// </summary>
        public double Interval {
            get {
                return this._stepInterval;
            }
            set {
                // As with WithdrawPoint, zero is ignored and any other value, negative ones
                // included, is stored.
                if (value != 0) {
                    this._stepInterval = value;
                }
            }
        }
    }
}

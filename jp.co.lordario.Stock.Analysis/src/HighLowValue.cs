/*
 * Pairs a window high and low, as returned by StockPriceHighLowLine, and formats both in Japanese.
 */
namespace jp.co.lordario.Stock.Analysis {
    public struct HighLowValue {
        public double High;
        public double Low;

        public HighLowValue(double high, double low) {
            this.High = high;
            this.Low = low;
        }

        public override string ToString() {
            return string.Format("高値: {0}  安値:{1}", this.High, this.Low);
        }
    }
}

/*
 * For each row of a StockData, finds the rows holding the highest high and lowest nonzero low
 * within the trailing day rows, or the highest and lowest close when useClosePrice is set. It
 * stores those row indexes in _items at construction. Each row's search reuses the previous row's
 * indexes while they are still inside the window and rescans only when one has dropped out. The
 * indexer turns the stored indexes back into prices; GetBriskFrequency, BriskFrequencyData and
 * LastSequenceDays build on those values, and static helpers compute one window directly.
 */
using System;

using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis {
    public class StockPriceHighLowLine : BaseAnalysisData, IHighLowLineData {
        bool _useClosePrice;
        /// <summary>
        /// Window length in rows; it is at least 2 once Init has run.
        /// </summary>
        protected int _day;
        /// <summary>
        /// Null until LastSequenceDays is first read.
        /// </summary>
        protected HighLowDay[] _lastSequenceDays;
        /// <summary>
        /// Created on the first CreateBriskFrequencyData call and reused after that.
        /// </summary>
        private BriskFrequencyData _briskData;

        public StockPriceHighLowLine(int day, StockData stockData) : this(day, stockData, false){
		}
		
        public StockPriceHighLowLine(int day, StockData stockData, bool useClosePrice) : this(stockData) {
			Init(day, useClosePrice);
		}

        /// <summary>
        /// One HighLowIndex per row, holding the row numbers of the window high and low rather than
        /// the prices.
        /// </summary>
        protected HighLowIndex[] _items = new HighLowIndex[0];

        /// <summary>
        /// Leaves _items empty and _day at 0, so Init must run before any value is read.
        /// </summary>
        protected StockPriceHighLowLine(StockData stockData) : base(stockData) {
		}
		
		protected void Init(int day, bool useClosePrice) {
            // Checked before any field changes, so a rejected day leaves the earlier settings in
            // place.
            if (day < 2)
                throw new ArgumentOutOfRangeException("day", day, "高値安値算出日数は2以上が必要です。");

            this._day = day;
            this._useClosePrice = useClosePrice;

            FillData();
        }

        void FillData() {
            // Rows are processed in order, because each search reads the previous row's result.
            _items = new HighLowIndex[_stockData.Count];

            if (this._useClosePrice){
                for (int i = 0; i < _stockData.Count; i++) {
                    this.SearchByClosePrice(i);
                }
            } else {
            for (int i = 0; i < _stockData.Count; i++) {
                this.Search(i);
            }

            }


            // StartIndex is the first row with a full window, such as 24 for day 25, or -1 when
            // the data is shorter.
            if (_day <= _stockData.Count) {
                _startIndex = _day - 1;
            }
            else {
                _startIndex = -1;
            }
        }

        void Search(int targetIndex) {
            // The window is start..targetIndex, clamped at 0: with day 5 and row 10, it is rows
            // 6..10.
            int start = targetIndex - (_day - 1);
            if (start < 0) {
                start = 0;
            }

            if (targetIndex > 0) {
                // A previous high still inside the window is the high of every row except the new
                // one, so only the new row needs comparing; strict > keeps the older row on a tie.
                if (_items[targetIndex - 1].HighIndex >= start) {
                    if (_stockData[targetIndex].HighPrice > _stockData[_items[targetIndex - 1].HighIndex].HighPrice) {
                        _items[targetIndex].HighIndex = targetIndex;
                    }
                    else {
                        _items[targetIndex].HighIndex = _items[targetIndex - 1].HighIndex;
                    }
                }
                // Works the same way for the low, except that a zero low on the new row bypasses
                // this step.
                if (_items[targetIndex - 1].LowIndex >= start && _stockData[targetIndex].LowPrice != 0) {
                    if (_stockData[targetIndex].LowPrice < _stockData[_items[targetIndex - 1].LowIndex].LowPrice) {
                        _items[targetIndex].LowIndex = targetIndex;
                    }
                    else {
                        _items[targetIndex].LowIndex = _items[targetIndex - 1].LowIndex;
                    }

                }
                // If both values were carried over, the search is done. If either dropped out,
                // such as a previous high at row 5 with window 6..10, the whole window is
                // rescanned for both.
                if (_items[targetIndex].HighIndex >= start && _items[targetIndex].LowIndex >= start) {
                    return;
                }
            }

            _items[targetIndex].HighIndex = _items[targetIndex].LowIndex = start;
            // Passing the array elements as out arguments writes the results straight into _items.
            SearchHighLow(_stockData, start, targetIndex, out _items[targetIndex].HighIndex, out _items[targetIndex].LowIndex);
        }

        /// <summary>
        /// 終値をもとに算出します
        /// </summary>
        void SearchByClosePrice(int targetIndex) {
            // Same incremental search as Search, but using ClosePrice for both the high and the
            // low.
            int start = targetIndex - (_day - 1);
            if (start < 0) {
                start = 0;
            }

            if (targetIndex > 0) {
                if (_items[targetIndex - 1].HighIndex >= start) {
                    if (_stockData[targetIndex].ClosePrice > _stockData[_items[targetIndex - 1].HighIndex].ClosePrice) {
                        _items[targetIndex].HighIndex = targetIndex;
                    }
                    else {
                        _items[targetIndex].HighIndex = _items[targetIndex - 1].HighIndex;
                    }
                }
                if (_items[targetIndex - 1].LowIndex >= start && _stockData[targetIndex].ClosePrice != 0) {
                    if (_stockData[targetIndex].ClosePrice < _stockData[_items[targetIndex - 1].LowIndex].ClosePrice) {
                        _items[targetIndex].LowIndex = targetIndex;
                    }
                    else {
                        _items[targetIndex].LowIndex = _items[targetIndex - 1].LowIndex;
                    }

                }
                if (_items[targetIndex].HighIndex >= start && _items[targetIndex].LowIndex >= start) {
                    return;
                }
            }

            _items[targetIndex].HighIndex = _items[targetIndex].LowIndex = start;
            // 終値で高値安値を算出する
            SearchHighLow(_stockData, start, targetIndex, out _items[targetIndex].HighIndex, out _items[targetIndex].LowIndex,true);
        }

        /// <summary>
        /// Counts, for each row, how many consecutive rows the window high and low have kept their
        /// current values. The high count restarts only when the high rises; a fall changes the
        /// tracked value but keeps counting. The low count restarts on any change. Highs 10, 10,
        /// 12, 11 give 1, 2, 1, 2, and lows 5, 5, 4, 6 give 1, 2, 1, 1. At least one row is needed,
        /// because this[0] is read first.
        /// </summary>
        void CalcSequenceDays() {
            _lastSequenceDays = new HighLowDay[this.Count];

            double high = this[0].High;
            double low = this[0].Low;

            int highSeq = 0;
            int lowSeq = 0;
            int startIndex = 0;

            HighLowValue val;


            for (int i = 0; i < this.Count; i++) {
                val = this[i];
                if (high != val.High) {
                    if (val.High > high) {
                        highSeq = 0;
                        startIndex = 0;
                    }
                    high = val.High;
                }
                else if (startIndex == 0) {
                    startIndex = -1;
                }

                if (low != val.Low) {
                    lowSeq = 0;
                    low = val.Low;
                }

                this._lastSequenceDays[i].HighDays = ++highSeq;
                this._lastSequenceDays[i].LowDays = ++lowSeq;
            }
        }

        /// <summary>
        /// Scans start..end inclusive, starting from row start's values. Strict comparisons keep
        /// the earliest row on ties, and rows with a low of zero or below never become the low.
        /// This overload does not check its arguments.
        /// </summary>
        protected static void SearchHighLow(StockData stockData, int start, int end, out int highIndex, out int lowIndex) {
            highIndex = lowIndex = start;
            int i;
            for (i = start; i <= end; i++) {
                if (stockData[i].HighPrice > stockData[highIndex].HighPrice) {
                    highIndex = i;
                }
                if (stockData[i].LowPrice < stockData[lowIndex].LowPrice && stockData[i].LowPrice > 0) {
                    lowIndex = i;
                }
            }
        }

        public static void SearchHighLow(StockData stockData, int start, int end, out int highIndex, out int lowIndex, bool useClosePrice) {
            if (stockData == null) {
                throw new ArgumentNullException("stockData");
            }
            // The arguments are validated before either path, so the price path reaches the
            // unchecked overload only with a valid range.
            if (start > end) {
                throw new ArgumentException("end value must be larger than start value", "start, end");
            }
            if (start < 0) {
                throw new ArgumentOutOfRangeException("start", start, "start value must be over 0 ");
            }
            if (end > (stockData.Count - 1)) {
                throw new ArgumentOutOfRangeException("end", end, "end value must be less than stockData count");
            }

            if (!useClosePrice) {
                StockPriceHighLowLine.SearchHighLow(stockData,start, end, out highIndex, out lowIndex);
                return;
            }

            highIndex = lowIndex = start;
            int i;
            for (i = start; i <= end; i++) {
                if (stockData[i].ClosePrice > stockData[highIndex].ClosePrice) {
                    highIndex = i;
                }
                // Closes of zero or below are likewise skipped for the low.
                if (stockData[i].ClosePrice < stockData[lowIndex].ClosePrice && stockData[i].ClosePrice > 0) {
                    lowIndex = i;
                }
            }
        }

        public static HighLowValue GetHighLow(StockData stockData, int targetIndex, int day, bool useClosePrice) {
            int highIndex, lowIndex;

            // With day 20 and targetIndex 5, the window clamps to rows 0..5.
            int start = targetIndex - (day - 1);
            if (start < 0) {
                start = 0;
            }


            // Scans the window on every call; no result is cached.
            SearchHighLow(stockData, start, targetIndex, out highIndex, out lowIndex,useClosePrice);
            if (useClosePrice) {
                return new HighLowValue(stockData[highIndex].ClosePrice, stockData[lowIndex].ClosePrice);
            }
            else {
                return new HighLowValue(stockData[highIndex].HighPrice, stockData[lowIndex].LowPrice);
            }
        }

        public static double GetHighLowFluctuation(HighLowValue hilo) {
            // High over low, minus one: 120 and 100 give 0.2, and a zero low gives 0.
            if (hilo.Low != 0) {
                return hilo.High / hilo.Low - 1;
            }
            else {
                return 0;
            }
        }

        public double GetBriskFrequency(int index) {
            // 1 - low/high of the window at index: a high of 120 and a low of 90 give 0.25.
            return 1 - (this[index].Low / this[index].High);
        }

        public BriskFrequencyData CreateBriskFrequencyData() {
            // Created lazily and cached, so repeated calls share one instance and its precomputed
            // maxima.
            if (this._briskData == null) {
                this._briskData = new BriskFrequencyData(this);
            }
            return this._briskData;
        }

        public override PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }

        public override PriceRange GetRange(DateTime startDate, DateTime endDate) {
            if (startDate.Date > endDate.Date) {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }

            int start = _stockData.IndexOf(startDate, false);
            int end = _stockData.IndexOf(endDate, true);
            // A negative end lookup is complemented and decremented, so -6 becomes 4.
            if (end < 0) end = ~end - 1;
            // Takes the maximum of the window highs and the minimum of the window lows across the
            // dates.
            double max = this[start].High;
            double min = this[start].Low;

            for (int i = start; i <= end; i++) {
                if (this[i].High > max) {
                    max = this[i].High;
                }
                if (this[i].Low < min) {
                    min = this[i].Low;
                }
            }
            return new PriceRange(max, min);
        }

        public override int Count {
            get { return _items.Length; }
        }

        public bool UseClosePrice {
            get { return this._useClosePrice; }
        }

        public StockPriceHighLowLine.HighLowDay[] LastSequenceDays {
            get {
                // Computed on first read and then returned as the same array.
                if (_lastSequenceDays == null) {
                    CalcSequenceDays();
                }
                return _lastSequenceDays;
            }
        }

        public int Day {
            get { return _day; }
        }

        public HighLowValue this[int index] {
            get {
                // Prices are looked up in StockData on each read, so a new HighLowValue is built
                // every time.
                if (this._useClosePrice) {
                    return new HighLowValue(_stockData[_items[index].HighIndex].ClosePrice, _stockData[_items[index].LowIndex].ClosePrice);
                }
                return new HighLowValue(_stockData[_items[index].HighIndex].HighPrice, _stockData[_items[index].LowIndex].LowPrice);
            }
        }

        public HighLowIndex GetIndex(int targetIndex) {
            return _items[targetIndex];
        }

        /// <summary>
        /// Run lengths for one row, filled by CalcSequenceDays.
        /// </summary>
        public struct HighLowDay {
            public int HighDays {
                get { return _highDays; }
                set { _highDays = value; }
            } int _highDays;
            public int LowDays {
                get { return _lowDays; }
                set { _lowDays = value; }
            } int _lowDays;
        }
    }
}

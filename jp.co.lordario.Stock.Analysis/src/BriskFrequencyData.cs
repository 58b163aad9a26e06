/*
 * Exposes a StockPriceHighLowLine's brisk-frequency values, 1 - low/high per index, read live
 * through GetBriskFrequency. The constructor precomputes, for every index, the position of the
 * largest value within the trailing 240 entries; GetMaxValue(int) and GetReduceValue read that
 * table. GetMaxValue(int, int) rescans a window of any length instead. StartIndex, StockData and
 * Count come from the source line.
 */
using System;

using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 活発度数のデータを表します
    /// </summary>
    public class BriskFrequencyData : IBriskFrequencyData {
		
		/// <summary>
		/// Window length, in entries, for the precomputed trailing maximum.
		/// </summary>
		public const int MAX_VALUE_SEARCH_SPAN = 240;

        StockPriceHighLowLine _srcData;
        int[] _maxValuesIndex;

        public BriskFrequencyData(StockPriceHighLowLine src) {
            if (src == null) { throw new ArgumentNullException("src"); }
            _srcData = src;

            SetMaxValues();
        }

        void SetMaxValues() {
            // The source must hold at least one element, because slot 0 is written
            // unconditionally.
            _maxValuesIndex = new int[this.Source.Count];
            _maxValuesIndex[0] = 0;

            if (this.Source.Count == 1) {
                return;
            }

            int maxIndex = 0;
            for (int i = 1; i < this.Source.Count; i++) {
				// For the first 239 indexes the window covers everything from 0, so the running
				// maximum only needs comparing with the new value.
				if (i < BriskFrequencyData.MAX_VALUE_SEARCH_SPAN - 1) {
					if (this[_maxValuesIndex[(i - 1)]] < this[i]) {
						maxIndex = i;
					}
				} else {
					// From index 239 on, the window is i-239..i. If the previous maximum is still
					// inside it, only the new value is compared; otherwise the whole window is
					// rescanned. At i = 300 with maxIndex 50, for example, the scan covers
					// 61..300.
					if (maxIndex >= i - (BriskFrequencyData.MAX_VALUE_SEARCH_SPAN-1)) {
						if (this[i] > this[maxIndex]) {
							maxIndex = i;
						}
					} else {
						maxIndex = GetMaxValueIndex(i, MAX_VALUE_SEARCH_SPAN);
					}
				}
				_maxValuesIndex[i] = maxIndex;
            }
        }

        int GetMaxValueIndex(int targetIndex, int span) {
            if (span < 1) { throw new ArgumentOutOfRangeException("span", span, "muse be over 1"); }

            // Clamped to 0, so a window reaching before the data covers only 0..targetIndex;
            // strict > keeps the earliest of equal maxima.
            int startIndex = targetIndex - (span - 1);
            if (startIndex < 0) {
                startIndex = 0;
            }

            int maxIndex = startIndex;
            double maxValue = this[maxIndex];

            for (int i = startIndex; i <= targetIndex; i++) {
                if (this[i] > this[maxIndex]) {
                    maxIndex = i;
                }
            }

            return maxIndex;
        }

        public double this[int index] {
            get { return _srcData.GetBriskFrequency(index); }
        }

        public StockPriceHighLowLine Source {
            get { return _srcData; }
        }

        public double GetMaxValue(int targetIndex, int span) {
            return this[GetMaxValueIndex(targetIndex, span)];
        }

        public double GetMaxValue(int targetIndex) {
            return this[_maxValuesIndex[targetIndex]];
        }

        public double GetReduceValue(int targetIndex) {
            // Index 0 has no previous maximum, so it yields 0.
            if (targetIndex <= 0) { return 0; }

            double prevMaxVal = GetMaxValue(targetIndex - 1);
            if (prevMaxVal == 0 || this[targetIndex] == 0) { return 0; }

            // Compares the current value with the previous index's 240-entry maximum: 0.3 against
            // 0.4 gives -0.25, and a value above the maximum gives a positive result.
            return this[targetIndex] / prevMaxVal - 1;
        }

        public int StartIndex {
            get { return _srcData.StartIndex; }
        }

        public StockData StockData {
            get { return _srcData.StockData; }
        }

        public PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }

        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            if (startDate.Date > endDate.Date) {
                throw new ArgumentException("endDate must be larger than startDate", "startDate, endDate");
            }

            // start takes the row the lookup returns for startDate. A negative end lookup is
            // complemented and decremented, so -6 becomes 4.
            int start = _srcData.StockData.IndexOf(startDate.Date, false);
            int end = _srcData.StockData.IndexOf(endDate.Date, true);
            if (end < 0) end = ~end - 1;
            double val;
            double max, min;
            max = min = this[start];

            for (int i = start; i <= end; i++) {
                val = this[i];
                if (val > max) {
                    max = val;
                }
                else if (val < min) {
                    min = val;
                }
            }
            return new PriceRange(max, min);
        }

        public int Count {
            get { return _srcData.Count; }
        }
    }
}

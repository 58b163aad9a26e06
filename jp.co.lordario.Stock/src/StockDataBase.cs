/*
 * Holds one brand's price records in a list kept in ascending MarketDate order, with lookups,
 * range statistics and edits on top of it. A subclass supplies the records through FillData; Init
 * then scales earlier prices by later adjustment factors, drops leading untraded days, fills zero
 * prices on later ones, refreshes the span, and throws when nothing is left. IndexOf
 * binary-searches the list by date, and GetRange, GetVolumeRange, AddRange and the delete methods
 * all rely on it, so every change must keep that order. Records are changed in place, so these
 * steps alter the StockRecord objects themselves.
 */
using System;
using System.Collections;
using jp.co.lordario;

namespace jp.co.lordario.Stock {
	[Serializable]
    public abstract partial class StockDataBase : IStockData {
        protected Brand _brand;
        /// <summary>
        /// Holds StockRecord items sorted ascending by MarketDate; IndexOf's binary search depends
        /// on this order.
        /// </summary>
        protected ArrayList _items;
        protected StockDataType _dataType;
        protected SessionDateSpan _span;
        protected bool _supplementNoneTrade;
        protected bool _useAdjustValue;

        protected abstract void FillData();

        #region [Constructer]
        /// <summary>
        /// Both flags default to true, so adjustment and gap filling are on unless a caller turns
        /// them off.
        /// </summary>
        public StockDataBase(Brand brand, StockDataType dataType, StockRecord[] src)
            : this(brand, dataType, src, true, true) { }

        public StockDataBase(Brand brand, StockDataType dataType, DateSpan span)
            : this(brand, dataType, span, true, true) { }
        #endregion

        /// <summary>
        /// Adjustment runs before gap filling, so filled prices are copied from neighbours that are
        /// already adjusted.
        /// </summary>
        protected void Init() {
            FillData();
            if (_items.Count > 0) {
                if (_useAdjustValue) FillAdjustedData();
                if (_supplementNoneTrade) FillValidData();

                if (_items.Count > 0) UpdateDateSpan();
            }
            // Checked again here because FillValidData removes every record when none was traded.
            if (_items.Count < 1) {
                throw new HasNoValidStockDataException(ErrorMessageUtil.CreateHasNoValidStockDataExceptionMessage(_brand.ToString(), _span.DateSpan));

            }
        }
        private void CheckConstructorParams(Brand brand, StockDataType dataType) {
            if (brand == null) throw new ArgumentNullException("brand");
            if (dataType == null) throw new ArgumentNullException("dataType");
        }

        /// <summary>
        ///	上場日より前のデータは除く
        /// </summary>
        private void FillValidData() {
            if (_supplementNoneTrade == false) return;
            if (_items.Count < 1) return;

            int removeIndexCount = 0;

            // Counts the untraded records at the front; the first traded record ends the count.
            for (int i = 0; i < Count; i++) {
                if (this[i].Traded == false) {
                    removeIndexCount++;
                } else {
                    break;
                }
            }

            if (removeIndexCount>0) {
                _items.RemoveRange(0, removeIndexCount);
            }
            if (_items.Count > 1) {
                // Runs forward, so one value is carried through a run of untraded days: closes
                // 100, 0, 0 become 100, 100, 100. Only zero fields are replaced.
                for (int i = 1; i < Count; i++) {
                    if (this[i].Traded == false) {
                        //非取引日の値がない場合は、前日の値に
                        if (this[i].OpenPrice == 0) {
                            this[i].OpenPrice = this[i - 1].OpenPrice;
                        }
                        if (this[i].HighPrice == 0) {
                            this[i].HighPrice = this[i - 1].HighPrice;
                        }
                        if (this[i].LowPrice == 0) {
                            this[i].LowPrice = this[i - 1].LowPrice;
                        }
                        if (this[i].ClosePrice == 0) {
                            this[i].ClosePrice = this[i - 1].ClosePrice;
                        }
                    }
                }
            }
        }

        private void FillAdjustedData() {
            if (_useAdjustValue == false) return;

            //調整値の算定
            double calcMt = 1;
            // Walks from newest to oldest, so each record is multiplied by the product of
            // AdjustValue over all later records, and a record's own factor affects only earlier
            // ones. With AdjustValue 1, 0.5, 1 at indices 0 to 2, only record 0 is scaled, by 0.5.
            // Volume is not scaled.
            for (int i = _items.Count - 1; i >= 0; i--) {
                if (calcMt != 1) {
                    this[i].OpenPrice = this[i].OpenPrice * calcMt;
                    this[i].HighPrice = this[i].HighPrice * calcMt;
                    this[i].LowPrice = this[i].LowPrice * calcMt;
                    this[i].ClosePrice = this[i].ClosePrice * calcMt;
                }

                calcMt = calcMt * this[i].AdjustValue;
            }
        }

        #region [properties]
        public Brand Brand { get { return _brand; } }
        /// <summary>
        /// Returns the stored record object, so setting its properties changes the held data.
        /// </summary>
        public StockRecord this[int index] { get { return (StockRecord)_items[index]; } }
        public StockDataType DataType { get { return _dataType; } }
        public SessionDateSpan Span { get { return _span; } }
        public int Count { get { return _items.Count; } }

        public bool UseAdjustValue { get { return _useAdjustValue; } }
        public bool SupplementNoneTrade { get { return _supplementNoneTrade; } }
        #endregion [properties]

        public int IndexOf(DateTime marketDate) {
            return IndexOf(marketDate, true);
        }

        public int IndexOf(DateTime marketDate, bool exact) {
            // ArrayList passes each stored record as x and the searched DateTime as y, which is
            // what CompareByMarketDate expects. A hit needs an exact DateTime match, time of day
            // included.
            int index = _items.BinarySearch(marketDate, new CompareByMarketDate());
            // A non-exact search turns a miss into the index of the next later record, capped at
            // the last one: with three records, a date between the first two gives 1, and a date
            // after the last gives 2.
            if ((index < 0) && !exact) {
                index = ~index;
                if (index > (Count - 1)) {
                    index = Count - 1;
                }
            }
            return index;
        }

        #region [get range]
        public PriceRange GetRange() {
            // Needs at least one record; covers the first through the last held date.
            return GetRange(this[0].MarketDate, this[Count - 1].MarketDate);
        }

        public PriceRange GetRange(DateTime startDate, DateTime endDate) {
            if (startDate.Date > endDate.Date) {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }
            // The start snaps to the next later record, or to the last one; the end snaps to the
            // last record on or before endDate.
            int startIndex = IndexOf(startDate, false);
            int endIndex = IndexOf(endDate, true);
            if (endIndex < 0) endIndex = ~endIndex - 1;

            // If no record lies inside the range, the start index passes the end index, the loop
            // does nothing, and the start record's own high and low are returned.
            double h = this[startIndex].HighPrice;
            double l = this[startIndex].LowPrice;

            for (int i = startIndex; i <= endIndex; i++) {
                if (this[i].HighPrice > h) {
                    h = this[i].HighPrice;
                }
                if (this[i].LowPrice < l) {
                    l = this[i].LowPrice;
                }
            }
            return new PriceRange(h, l);
        }

        public PriceRange GetRange(DateSpan span) {
            return GetRange(span.Start, span.End);
        }
        #endregion [get range]


        public PriceRange GetVolumeRange(DateTime startDate, DateTime endDate) {
            if (startDate.Date > endDate.Date) {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }

            int startIndex = IndexOf(startDate, false);
            int endIndex = IndexOf(endDate, true);
            if (endIndex < 0) endIndex = ~endIndex - 1;

            double max = this[startIndex].Volume;
            double min = max;

            // Both limits start at the first volume, so no value can exceed max and fall below min
            // at once, and the else-if misses nothing.
            for (int i = startIndex; i <= endIndex; i++) {
                if (this[i].Volume > max) {
                    max = this[i].Volume;
                } else if (this[i].Volume < min) {
                    min = this[i].Volume;
                }
            }

            return new PriceRange(max, min);
        }

        public PriceRange GetVolumeRange(DateSpan span) {
            return GetVolumeRange(span.Start, span.End);
        }

        public StockRecord[] GetSourceArray() {
            if (_items == null) {
                throw new InvalidOperationException("can not use this method because of _items is null");
            }
            // Builds a new array holding the same record references; CacheFileManager serializes
            // this array.
            StockRecord[] res = new StockRecord[_items.Count];
            _items.CopyTo(res);
            return res;
        }

        public double GetClosePriceRFRate(int targetIndex, int offSet) {
            try {
                // Gives the relative change against the record offSet away: closes of 110 against
                // 100 give 0.1. An index outside the list is caught and gives 0.
                return this[targetIndex].ClosePrice / this[targetIndex + offSet].ClosePrice - 1;
            } catch {
                return 0;
            }
        }

        public double GetClosePriceBeforeRate(int targetIndex) {
            // Offset -1 compares with the previous record; at index 0 that lookup fails, so the
            // result is 0.
            return GetClosePriceRFRate(targetIndex, -1);
        }

        /// <summary>
        /// このインスタンスに指定の配列を追加します。
        /// 保持しているMarketDateより未来のものはリストのコレクションの末尾に追加します。
        /// 保持しているMarketDateの範囲内で同じMarketDateがあるものは、そのインデックスの値を引数の値に置き換えます。
        /// 保持しているMarketDateの範囲内で同じMarketDateがないものは、挿入位置(IndexOf)に挿入します。
        /// 保持しているMarketDateより過去のものは追加しません。
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(StockRecord[] items) {
            if (items == null) {
                throw new ArgumentNullException("items");
            }

            // Each record is placed by its own date, so the input need not be sorted and the list
            // stays in order. An empty list fails on the first lookup.
            foreach (StockRecord record in items) {
                if (record.MarketDate > this[Count - 1].MarketDate) {
                    _items.Add(record);
                } else if (record.MarketDate >= this[0].MarketDate) {
                    int index = IndexOf(record.MarketDate, true);
                    if (index < 0) {
                        // The date lies within the held range here, so the insertion point is
                        // never capped.
                        index = IndexOf(record.MarketDate, false);
                        _items.Insert(index, record);
                    } else {
                        _items[index] = record;
                    }
                }
            }
            // The span is refreshed once, after all records are placed.
            UpdateDateSpan();
        }

        public void Delete(int index) {
            DeleteRange(index, index);
        }

        public void Delete(DateTime marketDate) {
            // If no record has this date, the start resolves to the next record and the end to the
            // one before it, so the count is zero and nothing is removed.
            DeleteRange(new DateSpan(marketDate, marketDate));
        }

        /// <summary>
        /// 指定した期間のデータを削除する。
        /// </summary>
        /// <param name="span"></param>
        public void DeleteRange(DateSpan span) {
            // The start resolves to the first held record on or after span.Start, and the end to
            // the last held record on or before span.End.
            int preIndex = IndexOf(span.Start, true);
            if (preIndex < 0) preIndex = ~preIndex;
            int subIndex = IndexOf(span.End, true);
            if (subIndex < 0) subIndex = ~subIndex - 1;
            DeleteRange(preIndex, subIndex);
        }

        public void DeleteRange(int min, int max) {
            // The range is inclusive. A removal as large as the whole list throws instead, so the
            // data never becomes empty.
            if (max - min + 1 == _items.Count) {
                throw new HasNoValidStockDataException(ErrorMessageUtil.CreateHasNoValidStockDataExceptionMessage(_brand.ToString(), _span.DateSpan));
            }
            _items.RemoveRange(min, max - min + 1);
            UpdateDateSpan();
        }

        /// <summary>
        /// One-sided comparer: x must be a StockRecord and y a DateTime, so it only suits
        /// BinarySearch with a date key.
        /// </summary>
        class CompareByMarketDate : IComparer {
            public int Compare(object x, object y) {
                StockRecord src = (StockRecord)x;
                DateTime target = (DateTime)y;

                return src.MarketDate.CompareTo(target);
            }
        }


    }

}

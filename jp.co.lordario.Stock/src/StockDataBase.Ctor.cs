/*
 * StockDataBase has two constructors: one takes ready records, copies them into _items and calls
 * Init at once; the other takes only a date span, leaves _items empty with a zero-count
 * SessionDateSpan, and leaves loading to the subclass. Both check brand and data type first.
 */
using System;
using System.Collections;
using jp.co.lordario;

namespace jp.co.lordario.Stock {
    public abstract partial class StockDataBase {
        #region [Constructer]
        /// <summary>
        /// 指定されたレコードでインスタンスを初期化します。補完と調整はここで行います。
        /// </summary>
        public StockDataBase(Brand brand, StockDataType dataType, StockRecord[] src, bool supplementNoneTrade, bool useAdjustValue) {
            CheckConstructorParams(brand, dataType);
            // The null check comes after CheckConstructorParams, so a bad brand or data type is
            // reported before a missing src.
            if (src == null) throw new ArgumentNullException("src");
            _brand = brand;
            _dataType = dataType;
            _supplementNoneTrade = supplementNoneTrade;
            _useAdjustValue = useAdjustValue;
            // ArrayList(src) copies the element references, so later changes to the src array do
            // not reach _items; an empty array is accepted.
            _items = new ArrayList(src);
            Init();
        }

        /// <summary>
        /// 期間を指定してインスタンスを初期化します。読込み（Init）はサブクラスが行います。
        /// </summary>
        public StockDataBase(Brand brand, StockDataType dataType, DateSpan span, bool supplementNoneTrade, bool useAdjustValue) {
            CheckConstructorParams(brand, dataType);
            _brand = brand;
            _dataType = dataType;
            _supplementNoneTrade = supplementNoneTrade;
            _useAdjustValue = useAdjustValue;
            _items = new ArrayList();
            _span = new SessionDateSpan(span, 0);
        }
        #endregion

        private void UpdateDateSpan() {
            // Uses the first and last items as the bounds and Count as the session count, so it
            // needs at least one item: with Count 0, this[0] fails.
            _span = new SessionDateSpan(this[0].MarketDate, this[Count - 1].MarketDate, Count);
        }
    }
}

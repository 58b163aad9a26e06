/*
 * Loads one brand's price records from a reader into an array and relies on the reader delivering
 * ascending dates, because every date lookup binary-searches that array. After loading, prices can
 * be rescaled by adjustment values and zero prices on untraded days filled from the day before.
 * Leading untraded records are dropped, and an empty result raises HasNoValidStockDataException.
 * _span is rebuilt from the first and last records after loading, merging and deleting. Range
 * queries, close-price ratios, merges and deletions all work on the same array, and GetSourceArray
 * hands that array out directly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Security.Permissions;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価データを保持するクラスです。
    /// </summary>
    [Serializable()]
    public class StockData : IStockData, IEnumerable<IStockRecord>
    {

        private Brand _brand;
        private IStockRecord[] _items;
        private StockDataType _dataType;
        /// <summary>
        /// Rebuilt by UpdateDateSpan from the first date, the last date and the record count.
        /// </summary>
        private SessionDateSpan _span;

        /// <summary>
        /// 指定したリーダーからデータをロードし、新しいStockDataオブジェクトをインスタンス化します。
        /// </summary>
        /// <param name="reader"></param>
        public StockData(IStockRecordReader reader)
            : this(reader, true, true)
        { }

        private bool _supplementNoneTrade = true;
        private bool _useAdjustValue = true;

        /// <summary>
        /// 指定したリーダーからデータをロードし、新しいStockDataオブジェクトをインスタンス化します。
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="supplementNoneTrade">取引の無い日を補完するかどうか。</param>
        /// <param name="useAdjustValue">調整値を使用するかどうか。</param>
        public StockData(IStockRecordReader reader, bool supplementNoneTrade, bool useAdjustValue)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            _brand = reader.Brand;
            // Converts the reader's enum data type into a StockDataType.
            _dataType = StockDataType.Create(reader.DataType);
            _supplementNoneTrade = supplementNoneTrade;
            _useAdjustValue = useAdjustValue;

            // Init reads both flags, so they must be set before this call.
            Init(reader);
        }

        /// <summary>
        /// 指定したリーダーから株価情報をロードします。
        /// </summary>
        /// <param name="reader">株価リーダー。</param>
        private void Init(IStockRecordReader reader)
        {
            IStockRecord rec = null;
            List<IStockRecord> list = new List<IStockRecord>();

            while ((rec = reader.Read()) != null)
            {
                // Untraded records are skipped only until the first traded one; after that they
                // are kept so they can be filled. Example: untraded, untraded, traded, untraded
                // keeps the last two.
                if (rec.Traded || list.Count > 0)
                {
                    list.Add(rec);
                }
            }

            if (list.Count == 0)
            {
                throw new HasNoValidStockDataException(
                    ErrorMessageUtil.CreateHasNoValidStockDataExceptionMessage(_brand.ToString(), _span.DateSpan)
                    );
            }


            _items = list.ToArray();

            // Adjustment runs before filling, so filled days copy prices that are already
            // adjusted.
            if (_useAdjustValue)
            {
                FillAdjustedData();
            }

            if (_supplementNoneTrade)
            {
                FillValidData();
            }

            // 日付範囲の更新をする。
            // 時価不正の為、開始日終了日が間違ってる可能性がある。
            UpdateDateSpan();
        }

        private void UpdateDateSpan()
        {
            // Assumes at least one record; Init and DeleteRange throw before an empty array can be
            // stored.
            _span = new SessionDateSpan(this[0].MarketDate, this[Count - 1].MarketDate, Count);
        }

        /// <summary>
        /// 始値、高値、安値、終値の０データを補完します。
        /// </summary>
        private void FillValidData()
        {
            if (!_supplementNoneTrade) { return; }

            // Index 0 is traded when called from Init, and each filled record becomes the source
            // for the next, so a run of untraded days all receive the last traded prices. Example:
            // close 500, then two untraded zero closes, both become 500.
            for (int i = 1; i < Count; i++)
            {
                IStockRecord pRec = this[i - 1];
                IStockRecord cRec = this[i];

                // Only untraded records are filled; a zero price on a traded record stays zero.
                if (cRec.Traded == false)
                {
                    if (cRec.OpenPrice == 0)
                    {
                        cRec.OpenPrice = pRec.OpenPrice;
                    }
                    if (cRec.HighPrice == 0)
                    {
                        cRec.HighPrice = pRec.HighPrice;
                    }
                    if (cRec.LowPrice == 0)
                    {
                        cRec.LowPrice = pRec.LowPrice;
                    }
                    if (cRec.ClosePrice == 0)
                    {
                        cRec.ClosePrice = pRec.ClosePrice;
                    }
                }
            }

        }

        /// <summary>
        /// 調整値を使用して始値、高値、安値、終値を補正します。
        /// </summary>
        private void FillAdjustedData()
        {
            if (!_useAdjustValue) { return; }

            // Walks from newest to oldest, so each record is scaled by the product of the
            // AdjustValue of every later record, not its own. Example: with three records and only
            // the last having 0.5, record 2 stays as is while records 1 and 0 are halved. Volume
            // is never scaled.
            double adjust = 1;

            for (int i = Count - 1; i >= 0; i--)
            {
                // A factor of 1 means no later adjustment, so the multiplications are skipped.
                if (adjust != 1)
                {
                    this[i].OpenPrice *= adjust;
                    this[i].HighPrice *= adjust;
                    this[i].LowPrice *= adjust;
                    this[i].ClosePrice *= adjust;
                }

                adjust *= this[i].AdjustValue;
            }
        }

        #region プロパティ

        /// <summary>
        /// 銘柄情報。
        /// </summary>
        public Brand Brand
        {
            get { return _brand; }
        }

        /// <summary>
        /// 指定したインデックス番号の株価情報。
        /// </summary>
        public IStockRecord this[int index]
        {
            // The cast to StockRecord means every stored element must be a StockRecord, or the
            // indexer throws InvalidCastException.
            get { return (StockRecord)_items[index]; }
        }

        /// <summary>
        /// 株価データタイプ
        /// </summary>
        public StockDataType DataType
        {
            get { return _dataType; }
        }

        public SessionDateSpan Span
        {
            get { return _span; }
        }

        /// <summary>
        /// 項目数
        /// </summary>
        public int Count
        {
            get { return _items.Length; }
        }

        /// <summary>
        /// 調整株価を使用するかどうか。
        /// </summary>
        public bool UseAdjustValue
        {
            get { return _useAdjustValue; }
        }

        /// <summary>
        /// 取引の無い日を補完するかどうか
        /// </summary>
        public bool SupplementNoneTrade
        {
            get { return _supplementNoneTrade; }
        }

        #endregion

        public int IndexOf(DateTime marketDate)
        {
            return IndexOf(marketDate, true);
        }

        public int IndexOf(DateTime marketDate, bool exact)
        {
            // The comparer receives an array element first and the searched date second, and
            // compares full DateTime values, so a date carrying a time part matches no record
            // exactly.
            int index = Array.BinarySearch(_items, marketDate, new CompareByMarketDate());
            if (index < 0 && !exact)
            {
                // ~index is the insertion point, the first later record, and a point past the end
                // is clamped to the last record. Example: dates 1st, 2nd and 5th; searching the
                // 3rd gives index 2, and searching the 9th gives 3, clamped to 2. With exact true,
                // the negative value is returned unchanged.
                index = ~index;

                if (index > Count - 1)
                {
                    index = Count - 1;
                }
            }

            return index;
        }

        /// <summary>
        /// 指定したオブジェクトのインデックスを取得します。
        /// </summary>
        /// <param name="item">株価情報。</param>
        /// <returns>指定したオブジェクトが見つかった場合は、そのインデックス。それ以外の場合は -1。</returns>
        public int IndexOf(IStockRecord item)
        {
            return IndexOf(item, true);
        }

        /// <summary>
        /// 指定したオブジェクトのインデックスを取得します。
        /// </summary>
        /// <param name="item">株価情報。</param>
        /// <returns>指定したオブジェクトが見つかった場合は、そのインデックス。それ以外の場合は -1。</returns>
        public int IndexOf(IStockRecord item, bool exact)
        {
            // Same rules as the date overload, keyed on the record's MarketDate.
            int index = Array.BinarySearch(_items, item, new CompareStockRecordByMarketDate());

            if (index < 0 && !exact)
            {
                index = ~index;

                if (index > Count - 1)
                {
                    index = Count - 1;
                }
            }

            return index;
        }

        /// <summary>
        /// 株価データ全体のレンジを取得します。
        /// </summary>
        /// <returns></returns>
        public PriceRange GetRange()
        {
            return GetRange(this[0].MarketDate, this[Count - 1].MarketDate);
        }

        /// <summary>
        /// 指定した期間の株価データのレンジを取得します。
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        /// <returns></returns>
        public PriceRange GetRange(DateTime startDate, DateTime endDate)
        {
            if (startDate.Date > endDate.Date)
            {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }

            // The start rounds forward to the next record, and the end rounds back to the previous
            // record via ~endIndex - 1. Example: records on the 1st, 2nd and 5th with end date the
            // 4th give ~(-3) - 1 = 1.
            int startIndex = IndexOf(startDate, false);
            int endIndex = IndexOf(endDate, true);
            if (endIndex < 0) endIndex = ~endIndex - 1;

            // Seeded from the start record so the loop only needs to widen the range.
            double max = this[startIndex].HighPrice;
            double min = this[startIndex].LowPrice;

            for (int i = startIndex; i <= endIndex; i++)
            {
                if (this[i].HighPrice > max)
                {
                    max = this[i].HighPrice;
                }
                if (this[i].LowPrice < min)
                {
                    min = this[i].LowPrice;
                }
            }

            return new PriceRange(max, min);
        }

        public PriceRange GetRange(DateSpan span)
        {
            return GetRange(span.Start, span.End);
        }

        /// <summary>
        /// 指定した開始日と終了日の出来高のレンジを取得します。
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public PriceRange GetVolumeRange(DateTime startDate, DateTime endDate)
        {
            if (startDate.Date > endDate.Date)
            {
                throw new ArgumentException("開始日は終了日より前でなければなりません。", "startDate, endDate");
            }

            int startIndex = IndexOf(startDate, false);
            int endIndex = IndexOf(endDate, true);
            if (endIndex < 0) endIndex = ~endIndex - 1;

            // max and min start equal, so one volume can never be both above max and below min,
            // which makes the else-if sufficient.
            double max = this[startIndex].Volume;
            double min = max;

            for (int i = startIndex; i <= endIndex; i++)
            {
                if (this[i].Volume > max)
                {
                    max = this[i].Volume;
                }
                else if (this[i].Volume < min)
                {
                    min = this[i].Volume;
                }
            }

            return new PriceRange(max, min);
        }

        /// <summary>
        /// 指定した期間の出来高のレンジを取得します。
        /// </summary>
        /// <param name="span">期間。</param>
        /// <returns></returns>
        public PriceRange GetVolumeRange(DateSpan span)
        {
            return GetVolumeRange(span.Start, span.End);
        }

        /// <summary>
        /// 内部保持してる配列を直接取得します。
        /// </summary>
        /// <returns></returns>
        public IStockRecord[] GetSourceArray()
        {
            if (_items == null)
            {
                throw new InvalidOperationException(
                    "can not use this method because of _items is null");
            }


            // The array is not copied; edits to its elements change this object, and after
            // AddRange or DeleteRange replace _items, a held reference no longer reflects the
            // data.
            return _items;
        }

        /// <summary>
        /// 前日比を求める
        /// </summary>
        /// <param name="targetIndex">求める地点のインデックス</param>
        /// <returns></returns>
        public double GetClosePriceRFRate(int targetIndex, int offSet)
        {
            try
            {
                // Ratio minus one, e.g. close 110 at targetIndex over close 100 at targetIndex +
                // offSet gives 0.1. Any exception, such as index 0 with offset -1 being out of
                // range, returns 0.
                return this[targetIndex].ClosePrice / this[targetIndex + offSet].ClosePrice - 1;
            }
            catch
            {
                return 0;
            }
        }

        public double GetClosePriceBeforeRate(int targetIndex)
        {
            return GetClosePriceRFRate(targetIndex, -1);
        }

        /// <summary>
        /// データを追加する
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(IStockRecord[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // The copy leaves _items untouched until the merge finishes, and the capacity is
            // reserved for the worst case in which every item is added.
            List<IStockRecord> list = new List<IStockRecord>(_items);
            list.Capacity = list.Count + items.Length;

            foreach (IStockRecord rec in items)
            {
                // Both bounds come from _items as it was before the call, so records newer than
                // the old last date are appended in input order without a search.
                if (rec.MarketDate > this[Count - 1].MarketDate)
                {
                    // 最大値より大きい場合はとりあえずインサーと
                    list.Add(rec);
                }
                else if (rec.MarketDate >= this[0].MarketDate)
                {
                    // 最小値と最大値の間にある場合。
                    int index = list.BinarySearch(rec, new CompareStockRecordByMarketDate());

                    // 重複無し。
                    if (index < 0)
                    {
                        // With no exact date match, the complement is the position that keeps the
                        // list in date order.
                        index = ~index;
                        // 重複が無いので見つかった値は追加が必要な指標になる。
                        list.Insert(index, rec);
                    }
                    else
                    {
                        // 重複してるデータは更新する
                        list[index] = rec;
                    }
                }
                else
                {
                    // 最小値より小さい場合のデータは無視
                    // 追加対象外
                }
            }

            // The merged list replaces the array, and the span is recomputed from its new ends and
            // count.
            _items = list.ToArray();
            UpdateDateSpan();
        }


        #region 全体の削除

        /// <summary>
        /// 指定したインデックスのデータを削除する
        /// </summary>
        /// <param name="index"></param>
        public void Delete(int index)
        {
            // A one-record range, so min and max must be the same valid index.
            DeleteRange(index, index);
        }

        /// <summary>
        /// 指定した日付のデータを削除する
        /// </summary>
        /// <param name="marketDate"></param>
        public void Delete(DateTime marketDate)
        {
            DeleteRange(new DateSpan(marketDate, marketDate));
        }

        /// <summary>
        /// 指定した時間レンジ範囲のデータを削除する
        /// </summary>
        /// <param name="span">削除する日付範囲</param>
        public void DeleteRange(DateSpan span)
        {
            // A start date that does not exist moves to the next later record and an end date that
            // does not exist moves to the previous record, so a span holding no record deletes
            // nothing.
            int min = IndexOf(span.Start, true);
            if (min < 0)
            {
                min = ~min;
            }
            int max = IndexOf(span.End, true);
            if (max < 0)
            {
                max = ~max - 1;
            }
            // Example: records on the 1st, 2nd and 5th with a span from the 3rd to the 4th give
            // min 2 and max 1, so the call removes a count of 0.
            DeleteRange(min, max);
        }

        /// <summary>
        /// 指定した範囲のアイテムを削除する
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void DeleteRange(int min, int max)
        {
            List<IStockRecord> list = new List<IStockRecord>(_items);
            // Removes max - min + 1 records; indexes outside the array make RemoveRange throw.
            list.RemoveRange(min, max - min + 1);
            // Removing every record throws before _items is replaced, so the object keeps its old
            // data.
            if (list.Count == 0)
            {
                throw new HasNoValidStockDataException(
                    ErrorMessageUtil.CreateHasNoValidStockDataExceptionMessage(_brand.ToString(), _span.DateSpan)
                    );
            }

            _items = list.ToArray();
            UpdateDateSpan();
        }

        #endregion

        #region 簡略：IEnumerable<IStockRecord> メンバ

        /// <summary>
        ///  簡略：列挙を使用して、コレクションを反復処理する列挙子を返します。
        /// </summary>
        /// <returns></returns>
        public IEnumerator<IStockRecord> GetEnumerator()
        {
            // Goes through the indexer and so applies its StockRecord cast, while the non-generic
            // enumerator below walks the raw array.
            if (Count != 0)
            {
                for (int i = 0; i < Count; i++)
                {
                    yield return this[i];
                }
            }
        }

        #endregion

        #region 簡略：IEnumerable メンバ

        /// <summary>
        ///  簡略：列挙を使用して、コレクションを反復処理する列挙子を返します。
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region プライベートクラス、構造体

        private class CompareByMarketDate : IComparer
        {
            #region IComparer メンバ

            public int Compare(object x, object y)
            {
                // x is the array element and y the date passed to BinarySearch.
                return ((IStockRecord)x).MarketDate.CompareTo((DateTime)y);
            }

            #endregion
        }
        private class CompareStockRecordByMarketDate : IComparer<IStockRecord>
        {
            #region IComparer メンバ

            public int Compare(IStockRecord x, IStockRecord y)
            {
                // Compares full DateTime values, so AddRange treats records as duplicates only
                // when their time parts also match.
                return x.MarketDate.CompareTo(y.MarketDate);

            }

            #endregion
        }
        #endregion
    }
}

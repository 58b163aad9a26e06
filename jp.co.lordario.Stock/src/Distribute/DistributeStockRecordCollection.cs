/*
 * Collects distributed stock records in a non-generic list, one at a time through Add, which skips
 * null and returns -1, or in bulk through AddRange, which accepts only an IDistributeStockRecord
 * array or another collection of this type. Setting Sorted to true while it is false sorts the
 * list in place by code, then market code, then market date. Later Add calls do not reset the
 * flag, so records added after sorting keep insertion order until Sorted is set to false and back
 * to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// 配信された株価情報のコレクションを表します。
    /// </summary>
    public class DistributeStockRecordCollection : CollectionBase
    {
        /// <summary>
        /// DistributeStockRecordCollectionクラスの新しいインスタンスを初期化します。
        /// </summary>
        public DistributeStockRecordCollection() { }

        /// <summary>
        /// DistributeStockRecordCollectionクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="items">株価情報のコレクション。</param>
        public DistributeStockRecordCollection(ICollection items)
        {
            // The constructor rejects null, whereas AddRange silently ignores it.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Throws ArgumentException for any other collection type, such as a generic List of
            // records.
            AddRange(items);
        }

        #region プライベート・本体

        private bool _sorted = false;

        /// <summary>
        /// ソートを行います。
        /// </summary>
        private void Sort()
        {
            // Records that are equal on all three keys may end up in any relative order, because
            // the list sort is not stable.
            InnerList.Sort(new CompareByCodeAndMarketDate());
        }

        #endregion

        /// <summary>
        /// 指定したインデックスの株価情報を取得します。
        /// </summary>
        public IDistributeStockRecord this[int index]
        {
            get { return List[index] as IDistributeStockRecord; }
        }

        /// <summary>
        /// 指定したオブジェクトを追加します。
        /// </summary>
        /// <param name="item">追加する株価情報。</param>
        /// <returns>追加したインデックス。</returns>
        public int Add(IDistributeStockRecord item)
        {
            // -1 is never a valid index, so callers can tell that nothing was stored.
            if (item == null) { return -1; }

            return List.Add(item);
        }

        /// <summary>
        /// IDistributeStockRecordの配列およびDistributeStockRecordCollectionを追加します。
        /// </summary>
        /// <param name="items">追加するIDistributeStockRecordの配列、またはDistributeStockRecordCollection。</param>
        public void AddRange(ICollection items)
        {
            if (items == null) { return; }

            // An array of records is appended whole; a null element in it is stored as is, unlike
            // with Add.
            IDistributeStockRecord[] recs = items as IDistributeStockRecord[];
            if (recs != null)
            {
                InnerList.AddRange(items);
                return;
            }

            DistributeStockRecordCollection coll = items as DistributeStockRecordCollection;
            if (coll != null)
            {
                InnerList.AddRange(items);
                return;
            }

            // Reached for every other ICollection, even one that holds only records.
            throw new ArgumentException("指定されたオブジェクトはこのコレクションに追加することはできません。", "items");
        }

        /// <summary>
        /// 指定した株価情報を削除します。
        /// </summary>
        /// <param name="item"></param>
        public void Remove(IDistributeStockRecord item)
        {
            InnerList.Remove(item);
        }

        /// <summary>
        /// 指定した値を検索し、最初に見つかったインデックスを返します。
        /// </summary>
        /// <param name="item">株価情報。</param>
        /// <returns>インデックス。</returns>
        public int IndexOf(IDistributeStockRecord item)
        {
            // Returns -1 when the record is not present.
            return List.IndexOf(item);
        }


        /// <summary>
        /// ソートを行っているかどうかを取得{し、行っていなければソートする。
        /// </summary>
        public bool Sorted
        {
            get { return _sorted; }
            set
            {
                // Only the change from false to true sorts; setting true again while already true
                // does not re-sort.
                if (_sorted == false)
                {
                    if (value == true)
                    {
                        Sort();
                    }
                }
                _sorted = value;
            }
        }


        private class CompareByCodeAndMarketDate : System.Collections.IComparer
        {
            #region IComparer メンバ

            public int Compare(object x, object y)
            {
                IDistributeStockRecord rec1 = x as IDistributeStockRecord;
                IDistributeStockRecord rec2 = y as IDistributeStockRecord;

                // ここに来ることないはず。
                if (rec1 == null || rec2 == null)
                {
                    // Any element that is not a record makes the sort fail.
                    throw new InvalidCastException();
                }

                // 銘柄コードで昇順
                int ret = rec1.Code.CompareTo(rec2.Code);
                // Tie-breaks apply in order: two records with the same code and market are ordered
                // by date, e.g. the 3rd before the 5th.
                if (ret == 0)
                {
                    // 銘柄コードが同一の場合は、市場コードで昇順
                    ret = rec1.MarketCode.CompareTo(rec2.MarketCode);
                }
                if (ret == 0)
                {
                    // 市場コードが同一の場合は、日付けで昇順
                    ret = rec1.MarketDate.CompareTo(rec2.MarketDate);
                }


                return ret;
            }

            #endregion
        }
    }
}

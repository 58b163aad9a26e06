using System;
using System.Collections.Generic;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// ブランド情報を持つコレクションです。
    /// </summary>
    public class ChangedBrandCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// 新しくインスタンスを初期化します。
        /// </summary>
        public ChangedBrandCollection() { }


        /// <summary>
        /// 要素を追加します。
        /// </summary>
        /// <param name="chanedBrand"></param>
        /// <returns></returns>
        public int Add(ChangedBrand chanedBrand)
        {
            // A null item is not added and returns -1. The two-argument Add does no null check of
            // its own.
            if (chanedBrand == null) { return -1; }

            return InnerList.Add(chanedBrand);
        }

        /// <summary>
        /// 新規に ChangedBrand オブジェクトを追加し、コレクションに要素を追加します。
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        /// <returns></returns>
        public int Add(Brand before, Brand after)
        {
            return InnerList.Add(new ChangedBrand(before, after));
        }

        /// <summary>
        /// 指定した要素をコレクションから削除します。
        /// </summary>
        /// <param name="changedBrand"></param>
        public void Remove(ChangedBrand changedBrand)
        {
            InnerList.Remove(changedBrand);
        }

        /// <summary>
        /// コレクション内の最初に見つかった指定オブジェクトのインデックスを返します。
        /// </summary>
        /// <param name="changedBrand"></param>
        /// <returns></returns>
        public int IndexOf(ChangedBrand changedBrand)
        {
            return InnerList.IndexOf(changedBrand);
        }

        /// <summary>
        /// 指定したインデックスにある ChangedBrand オブジェクトを取得します。
        /// </summary>
        public ChangedBrand this[int index]
        {
            get { return (ChangedBrand)InnerList[index]; }
        }
    }
}

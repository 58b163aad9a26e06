/*
 * A list kept sorted by BrandID: Add inserts at the binary-search position and AddRange sorts
 * after appending. IndexOf and Remove fall back to a binary search by BrandID.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace jp.co.lordario.Stock.Chart
{
  [global::System.Serializable]
  public class BrandStepLineConfigCollection : List<BrandStepLineConfig>
  {
    #region - Override Methods -
   
    public new  void Add(BrandStepLineConfig item)
    {
      if (item == null) return;

      int sel = this.IndexOf(item);

      // A miss yields the complement of the insertion point, and ~ turns it back; for example, -3
      // becomes 2.
      if (sel < 0) sel = ~sel;

      this.Insert(sel, item);
    }
    public new void AddRange(ICollection<BrandStepLineConfig> items)
    {
      if (items != null)
      {
        base.AddRange(items);
        this.Sort();
      }
    }
    public new void Remove(BrandStepLineConfig item)
    {
      int idx = this.IndexOf(item);

      if (idx >= 0) this.RemoveAt(idx);
    }
    #endregion

    /// <summary>
    /// Itemを指定して位置を取得
    /// </summary>
    /// <param name="item">ブランド毎設定</param>
    /// <returns>位置</returns>
    public new int IndexOf(BrandStepLineConfig item)
    {
      int idx = base.IndexOf(item);

      if (idx > -1) return idx;

      // Finds an entry with the same BrandID even when it is a different instance.
      return this.BinarySearch(item);
    }
  }
}

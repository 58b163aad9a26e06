/*
 * Holds a brand ID with its buy and sell step-line settings, all fixed at construction and never
 * null. CreateNew builds one with both settings dated today. CompareTo orders instances by
 * BrandID, which the sorted BrandStepLineConfigCollection relies on for binary search.
 */
using System;
using System.Drawing.Design;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// ブランド毎の歩み値チャートにおける取引ライン設定機能を提供します。
  /// このクラスはシリアル化可能です。
  /// </summary>
  [Serializable]
  public class BrandStepLineConfig : System.IComparable<BrandStepLineConfig>
  {
    #region "Fields..."

    /// <summary>
    /// ブランドID
    /// </summary>
    private string _brandID;
    /// <summary>
    /// 買いポリシー
    /// </summary>
    private StepLineConfig _buyConfig;
    /// <summary>
    /// 売りポリシー
    /// </summary>
    private StepLineConfig _selConfig;
    #endregion

    #region "Const Methods..."

    /// <summary>
    /// ブランドID、買い取引、売り取引を指定して
    /// ブランド毎の歩み値チャートにおける取引ライン設定機能を初期化
    /// </summary>
    public BrandStepLineConfig(string brandID, StepLineConfig buyConfig, StepLineConfig selConfig)
    {
      // All three arguments are required, so the read-only properties never return null.
      if (brandID == null) throw new ArgumentNullException("brandID");
      if (buyConfig == null) throw new ArgumentNullException("buyConfig");
      if (selConfig == null) throw new ArgumentNullException("selConfig");

      _brandID = brandID;
      _buyConfig = buyConfig;
      _selConfig = selConfig;
    }

    #endregion

    #region "Properties..."
    /// <summary>
    /// ブランドIDを取得
    /// </summary>
    public string BrandID
    {
      get { return _brandID; }
    }

    /// <summary>
    /// 買い取引設定を取得
    /// </summary>
    public StepLineConfig BuyConfig
    {
      get { return _buyConfig; }
    }

    /// <summary>
    /// 売り取引設定を取得
    /// </summary>
    public StepLineConfig SelConfig
    {
      get { return _selConfig; }
    }
    #endregion

    #region "Static Methods..."

    /// <summary>
    /// Builds a default entry from a Buy and a Sel StepLineConfig, both dated DateTime.Today; a
    /// null brandID throws from the constructor.
    /// </summary>
    public static BrandStepLineConfig CreateNew(string brandID)
    {
      return new BrandStepLineConfig(brandID, new StepLineConfig(StepTradeLinePolicy.Buy, DateTime.Today), new StepLineConfig(StepTradeLinePolicy.Sel, DateTime.Today));
    }
    #endregion

    #region IComparable<BrandStepLineConfig> メンバ

    /// <summary>
    /// Orders by BrandID with string.CompareTo, so two entries with the same ID compare as 0 even
    /// if their configs differ.
    /// </summary>
    public int CompareTo(BrandStepLineConfig other)
    {
      return this.BrandID.CompareTo(other.BrandID);
    }

    #endregion

  }
}

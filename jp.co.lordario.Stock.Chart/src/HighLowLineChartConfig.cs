using System;
using System.Drawing.Design;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 高値安値ラインチャートにおける共通設定機能を提供します。
  /// このクラスはシリアル化可能です。
  /// </summary>
  [Serializable]
  public class HighLowLineChartConfig : StockChartConfig
  {
    #region "Fields..."

    /// <summary>
    /// 高値ラインの描画色
    /// </summary>
    private System.Drawing.Color _highColor;

    /// <summary>
    /// 安値ラインの描画色
    /// </summary>
    private System.Drawing.Color _lowColor;


    /// <summary>
    /// 表示期間
    /// </summary>
    private int _day;

    /// <summary>
    /// 日数をデータ期間と同一にする
    /// </summary>
    private bool _daysFixed;

    #endregion
    #region "Const Methods..."

    /// <summary>
    /// 株価チャートにおける共通設定機能を初期化します。
    /// </summary>
    /// <param name="visible">可視性</param>
    /// <param name="highColor">高値ラインの描画色</param>
    public HighLowLineChartConfig(int day, bool daysFixed, bool visible, System.Drawing.Color highColor, System.Drawing.Color lowColor, System.Drawing.Color noneColor)
      : base(visible, noneColor)
    {
      // noneColor becomes the base LineColor, used when a line is neither high nor low.
      _highColor = highColor;
      _lowColor = lowColor;
      // Day is read only when a VisibleStockPriceHighLowLine is built; later changes do not
      // recompute an existing line.
      _day = day;
      _daysFixed = daysFixed;
    }

    #endregion

    #region "Properties..."

    /// <summary>
    /// 高値ラインの描画色を取得または設定します
    /// </summary>
    public System.Drawing.Color HighColor
    {
      get { return _highColor; }
      set { _highColor = value; }
    }

    /// <summary>
    /// 安値ラインの描画色を取得または設定します
    /// </summary>
    public System.Drawing.Color LowColor
    {
      get { return _lowColor; }
      set { _lowColor = value; }
    }

    /// <summary>
    /// 表示期間を取得または設定します
    /// </summary>
    public int Day
    {
      get { return _day; }
      set { _day = value; }
    }

    /// <summary>
    /// 日数をデータ期間と同一にするかどうかを取得または設定します
    /// </summary>
    public bool DaysFixed
    {
      // Only stored here; the shown code never reads it.
      get { return _daysFixed; }
      set { _daysFixed = value; }
    }

    #endregion

  }

}

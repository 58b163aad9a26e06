using System;
using System.Drawing.Design;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 株価チャートにおける共通設定機能を提供します。
  /// このクラスはシリアル化可能です。
  /// </summary>
  [Serializable]
  public class StockChartConfig : IChartConfig
  {
    #region "Fields..."

    /// <summary>
    /// 可視性
    /// </summary>
    private bool _visible;

    /// <summary>
    /// 描画色
    /// </summary>
    private System.Drawing.Color _lineColor;

    #endregion
    #region "Const Methods..."

    /// <summary>
    /// 株価チャートにおける共通設定機能を初期化します。
    /// </summary>
    /// <param name="visible">可視性</param>
    /// <param name="lineColor">描画色</param>
    public StockChartConfig(bool visible, System.Drawing.Color lineColor)
    {
      // Visible and LineColor are plain settings; the chart classes read them when they are built
      // or drawn.
      _visible = visible;
      _lineColor = lineColor;
    }

    #endregion

    #region "Properties..."

    /// <summary>
    /// グラフの表示を取得または設定します
    /// </summary>
    public bool Visible
    {
      get { return _visible; }
      set { _visible = value; }
    }

    /// <summary>
    /// 描画色を設定します。
    /// </summary>
    public System.Drawing.Color LineColor
    {
      get { return _lineColor; }
      set { _lineColor = value; }
    }

  }
  #endregion

}

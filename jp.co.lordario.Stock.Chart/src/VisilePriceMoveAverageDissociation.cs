/*
 * Adds a StockChartConfig to PriceMoveAverageDissociation, so BaseDissociateChart can take it as
 * IVisibleDissociateData and read its line colour.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 移動平均（価格）乖離率を表すクラスを提供します。
  /// </summary>
  public class VisilePriceMoveAverageDissociation : PriceMoveAverageDissociation,IVisibleDissociateData
  {
    #region "Fields..."

    /// <summary>
    /// チャートの描画に必要な情報
    /// </summary>
    StockChartConfig _config;

    #endregion

    #region "Const Methods..."

    /// <summary>
    /// 移動平均クラスのインスタンスを指定して、移動平均（価格）乖離率 クラスのインスタンスを初期化し、
    /// 日数として移動平均クラスのプロパティ値を代入します。
    /// </summary>
    /// <param name="ave">移動平均</param>
    public VisilePriceMoveAverageDissociation(PriceMoveAverage ave, StockChartConfig config)
      : base(ave)
    {
      // This runs after the base constructor has processed ave, so a null config fails only after
      // that work.
      if (config == null) throw new ArgumentNullException("config");

      _config = config;
    }

    #endregion

    #region "Properties..."

    /// <summary>
    /// チャートの描画に必要な情報を取得
    /// </summary>
    public StockChartConfig Config
    {
      get { return _config; }
    }

    #endregion

    #region "Interface IVisibleDissociateData Members..."

    /// <summary>
    /// 表示または非表示を設定
    /// </summary>
    public bool Visible
    {
      get { return _config.Visible; }
      // Visible is kept in the config, so every object using the same config changes together.
      set { _config.Visible = value; }
    }

    #endregion
  }
}

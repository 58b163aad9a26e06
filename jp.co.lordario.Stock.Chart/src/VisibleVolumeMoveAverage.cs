/*
 * Pairs a VolumeMoveAverage with a MoveAverageChartConfig whose Day sets the averaging length and
 * whose Visible flag this object exposes.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 移動平均（出来高）を表すクラスを提供します。
  /// </summary>
  public class VisibleVolumeMoveAverage : VolumeMoveAverage, IVisibleMoveAverage
  {

    #region "Fields..."

    /// <summary>
    /// チャートの描画に必要な情報
    /// </summary>
    private MoveAverageChartConfig _config;

    #endregion

    #region "Const Methods..."

    /// <summary>
    /// 株価デーインスタンスと日数を指定して、移動平均（出来高） クラスのインスタンスを初期化
    /// </summary>
    /// <param name="stockData">株価データ</param>
    /// <param name="config">移動平均チャートの設定</param>
    public VisibleVolumeMoveAverage(StockData stockData, MoveAverageChartConfig config)
      : base(stockData, config !=null ? config.Day: 0)
    {
      // The base argument falls back to 0 days for a null config so the base call does not
      // dereference it; this line then throws ArgumentNullException.
      if (config == null) throw new ArgumentNullException("config");

      _config = config;
    }

    #endregion

    #region "Properties..."

    /// <summary>
    /// チャートの描画に必要な情報を取得
    /// </summary>
    public MoveAverageChartConfig Config
    {
      get { return _config; }
    }

    #endregion

    #region IVisibleMoveAverage メンバ

    /// <summary>
    /// 表示または非表示を設定
    /// </summary>
    public bool Visible
    {
      get { return _config.Visible; }
      // Toggling writes through to the shared config.
      set { _config.Visible = value; }
    }

    #endregion
  }
}

/*
 * Extends RiseAndFallFrequency with an MLineChartConfig that supplies colours and visibility for
 * RiseAndFallFrequencyChart.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// RiseAndFallFrequency（上昇下降比率）に対して可視性及びチャートに必要な設定を加えます
  /// </summary>
  public  class VisibleRiseAndFallFrequency : RiseAndFallFrequency, IVisibleData
  {

    private MLineChartConfig _config;

    #region "Const Methods..."

    /// <summary>
    /// 株価インスタンスを指定して、株価上昇下降比率 クラスのインスタンスを初期化
    /// </summary>
    /// <param name="md">株価データ</param>
    public VisibleRiseAndFallFrequency(MLineData md, bool cache, MLineChartConfig config)
      : base(md, cache)
    {
      // The base constructor has already run with md and cache by the time this check throws.
      if (config == null) throw new ArgumentNullException("config");

      _config = config;
    }
    /// <summary>
    /// 株価インスタンスを指定して、株価上昇下降比率 クラスのインスタンスを初期化
    /// </summary>
    /// <param name="md">株価データ</param>
    public VisibleRiseAndFallFrequency(MLineData md, MLineChartConfig config)
      : this(md, false, config)
    { }

    #endregion

    #region "Interface IVisibleData Members..."

    /// <summary>
    /// 表示または非表示を設定
    /// </summary>
    public bool Visible
    {
      // Visible lives in the config, so charts sharing it show and hide together.
      get { return _config.Visible; }
      set { _config.Visible = value; }
    }

    #endregion

    /// <summary>
    /// チャートの描画に必要な情報を取得
    /// </summary>
    public MLineChartConfig Config
    {
      // RiseAndFallFrequencyChart reads LineColor, TrendUpColor and TrendDownColor from here.
      get { return _config; }
    }
  }
}

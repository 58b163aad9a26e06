/*
 * Wraps a BriskFrequencyData with a StockChartConfig so the chart can read its colour and
 * visibility. Every data member forwards to the wrapped instance, while Visible reads and writes
 * the config, so objects sharing one config show and hide together.
 */
using System;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// BriskFrequency（機敏性比率）に対して可視性及びチャートに必要な設定を加えます
  /// </summary>
  public  class VisibleBriskFrequency : IBriskFrequencyData, IVisibleData
  {

    private StockChartConfig _config;

    /// <summary>
    /// Held through the interface, although the constructor takes the concrete class.
    /// </summary>
    private IBriskFrequencyData _brisk;

    #region "Const Methods..."

    /// <summary>
    /// 株価インスタンスを指定して、株価BriskFrequency クラスのインスタンスを初期化
    /// </summary>
    /// <param name="brisk">株価データ</param>
    public VisibleBriskFrequency(BriskFrequencyData brisk, StockChartConfig config)
    {
      // Both arguments are required; config is checked first, so when both are null the exception
      // names config.
      if (config == null) throw new System.ArgumentNullException("config");

      if (brisk == null) throw new System.ArgumentNullException("brisk");

      _config = config;
      _brisk = brisk;
    }

    #endregion

    #region "Interface IVisibleData Members..."

    /// <summary>
    /// 表示または非表示を設定
    /// </summary>
    public bool Visible
    {
      get { return _config.Visible; }
      // Writing here changes the shared config, not this wrapper.
      set { _config.Visible = value; }
    }

    /// <summary>
    /// チャートの描画に必要な情報を取得
    /// </summary>
    public StockChartConfig Config
    {
      get { return _config; }
    }

    #endregion

    #region IBriskFrequencyData メンバ
    #region IAnalysisData メンバ

    public StockPriceHighLowLine Source
    {
      get { return _brisk.Source; }
    }

    /// <summary>
    /// Values come straight from the wrapped data, with no caching or range check here.
    /// </summary>
    public double this[int index]
    {
      get { return _brisk[index]; }
    }

    #endregion
    #region IAnalysisData メンバ

    public StockData StockData
    {
      get { return _brisk.StockData; }
    }

    public int StartIndex
    {
      get { return _brisk.StartIndex; }
    }

    #endregion
    #region IStockData メンバ

    public PriceRange GetRange(DateSpan span)
    {
      return _brisk.GetRange(span);
    }

    public PriceRange GetRange(DateTime startDate, DateTime endDate)
    {
      return _brisk.GetRange(startDate, endDate);
    }
    #endregion

    public int Count
    {
      get { return _brisk.Count; }
    }

    #endregion

  }
}

/*
 * Adds a HighLowLineChartConfig to StockPriceHighLowLine and initialises the lines from the
 * config's Day.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  public class VisibleStockPriceHighLowLine : StockPriceHighLowLine, IVisibleHighLowLine
  {
    private HighLowLineChartConfig _config;

    #region "Const Methods..."

    public VisibleStockPriceHighLowLine(StockData stockData, HighLowLineChartConfig config)
      : this(stockData,false, config)
    {
    }

    public VisibleStockPriceHighLowLine(StockData stockData, bool useClosePrice, HighLowLineChartConfig config)
      : base(stockData)
    {
      if (config == null) throw new ArgumentNullException("config");

      _config = config;

      // Init runs only after the null check because it reads config.Day; the base constructor
      // alone receives just the data.
      base.Init(config.Day, useClosePrice);
    }

    #endregion

    #region "Properties..."

    public HighLowLineChartConfig Config
    {
      get { return _config; }
    }

    public bool Visible
    {
      get { return _config.Visible; }
      // Visibility is stored in the config, not in this object.
      set  { _config.Visible  = value; }
    }

    #endregion


  }
}

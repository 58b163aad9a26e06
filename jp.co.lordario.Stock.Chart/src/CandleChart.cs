/*
 * Draws one candlestick per day of the visible span, left to right, with each day taking
 * _pixelPerDay pixels and a 15% margin on both sides. Screen y grows downward, so comparing the
 * open and close y positions decides whether the body is filled, outlined or a single line.
 */
using System.Drawing;
using System;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// ローソク足チャートの機能を提供します。
  /// </summary>
  public class CandleChart : StockChartBase
  {
    #region "Fields..."

    /// <summary>
    /// ローソク足チャートに関する設定
    /// </summary>
    protected StockChartConfig _config;

    #endregion
    #region "Const Methods..."

    /// <summary>
    /// ローソク足チャートに関する設定を指定して、ローソクチャート クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="config">ローソク足チャートに関する設定</param>
    public CandleChart(StockChartConfig config)
      : base(config != null && config.Visible)
    {
      // The base call above already avoids dereferencing a null config, so this throw is the one
      // callers see.
      if (config == null) throw new ArgumentNullException("config");

      _config = config;
      _visible = config.Visible;
      _brush = new SolidBrush(config.LineColor);
      _pen = new Pen(config.LineColor);
    }

    protected override void DrawChart(Graphics g)
    {
      float left;
      float cRight, cTop, cBottom;
      float top, right, bottom;
      // Example: _pixelPerDay 10 gives halfMargin 1.5 and boxWidth 7, so the wick x at cRight is
      // left + 5, the day's centre.
      float halfMargin = (float)(_pixelPerDay * DayBoxMargin);
      float boxWidth = _pixelPerDay - halfMargin * 2;

      left = _clientRect.Left;
      for (int i = _chartSpan.DataStartIndex; i <= _chartSpan.DataEndIndex; i++)
      {
        cBottom = GetYPosition(_stockData[i].ClosePrice);
        cTop = GetYPosition(_stockData[i].OpenPrice);
        bottom = GetYPosition(_stockData[i].HighPrice);
        top = GetYPosition(_stockData[i].LowPrice);
        cRight = left + halfMargin + boxWidth / 2;
        right = left + _pixelPerDay;

        // Days without a positive close draw nothing but still advance left.
        if (_stockData[i].ClosePrice > 0)
        {
          // An open y above the close y means open is above close: a filled body, with wicks from
          // high to open and from low to close.
          if (cTop < cBottom)
          {
            //陰線
            g.FillRectangle(_brush, left + halfMargin, cTop, _pixelPerDay - halfMargin * 2, cBottom - cTop);
            g.DrawLine(_pen, cRight, bottom, cRight, cTop);
            g.DrawLine(_pen, cRight, top, cRight, cBottom);
          }
          else if (cTop > cBottom)
          {
            //陽線
            g.DrawRectangle(_pen, left + halfMargin, cBottom, _pixelPerDay - halfMargin * 2, cTop - cBottom);
            g.DrawLine(_pen, cRight, bottom, cRight, cBottom);
            g.DrawLine(_pen, cRight, top, cRight, cTop);
          }
          else
          {
            //寄引同時線
            g.DrawLine(_pen, left + halfMargin, cTop, right - halfMargin, cBottom);
            g.DrawLine(_pen, cRight, top, cRight, bottom);
          }
        }
        left = right;
      }
    }
    #endregion

  }
}

/*
 * Draws a rise and fall frequency series as bars coloured by the trend of the underlying
 * MLineData. Positive values in an up trend rise from the client bottom, and negative values in a
 * down trend hang from the client top through the GetYPosition override. Other cases leave the day
 * empty.
 */
using System;
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// RiseAndFallFrequency：上昇下落比率を描画するクラスを提供します。
  /// </summary>
  public class RiseAndFallFrequencyChart : AnalysisChartBase
  {
    #region "fields..."

    /// <summary>
    /// 上昇下降比率を表すObject
    /// </summary>
    private VisibleRiseAndFallFrequency _data;

    #endregion
    #region "Const Methods..."

    /// <summary>
    /// 可視性を指定して、RiseAndFallFrequencyChart クラスのインスタンスを初期化
    /// </summary>
    /// <param name="visible">可視性</param>
    public RiseAndFallFrequencyChart(bool visible)
      : base(visible)
    {
    }

    protected override void DrawChart(Graphics g)
    {
      // The brush is created once and then recoloured as a SolidBrush whenever the trend changes.
      if (this._brush == null) _brush = (Brush)new SolidBrush(_data.Config.LineColor);
      SolidBrush sb = this._brush as SolidBrush;

      int startIndex = 0;
      float cLeft, cRight, cBottom;
      float halfMargin = (float)(_pixelPerDay * DayBoxMargin);
      // With false, startIndex is the first index where both the span and the series have values.
      this.SetStartPosition(_data.StartIndex, out cLeft, out startIndex, false);

      MLineData source = _data.Source;

      sb.Color = SelectPenColor(source[startIndex].Trend);

      for (int i = startIndex; i <= _chartSpan.DataEndIndex; i++)
      {
        cBottom = GetYPosition(_data[i]);
        cRight = cLeft + _pixelPerDay;
        #region 描画
        if (source[i].Trend != source[i - 1].Trend) sb.Color = SelectPenColor(source[i].Trend);

        switch (source[i].Trend)
        {
          case EnumTrend.Down:
            if (_data[i] < 0) g.FillRectangle(sb, cLeft + halfMargin, this._clientRect.Top, _pixelPerDay - halfMargin, cBottom - _clientRect.Top);
            break;
          case EnumTrend.Up:
            if (source[i].Trend == EnumTrend.Up && _data[i] > 0) g.FillRectangle(sb, cLeft + halfMargin, cBottom, _pixelPerDay - halfMargin, _clientRect.Bottom - cBottom);
            break;
          default:
            break;
        }
        #endregion
        cLeft = cRight;
      }
    }

    /// <summary>
    /// Down and Up map to their configured colours; any other trend uses LineColor.
    /// </summary>
    private Color SelectPenColor(EnumTrend trend)
    {
      if (trend == EnumTrend.Down) return _data.Config.TrendDownColor;
      else if (trend == EnumTrend.Up) return _data.Config.TrendUpColor;
      else return _data.Config.LineColor;
    }

    protected override bool ReadyToDraw()
    {
      // Also requires a non-negative StartIndex, which SetStartPosition and the indexers in
      // DrawChart depend on.
      return base.ReadyToDraw() && this._data != null && this._data.StartIndex >= 0;
    }

    /// <summary>
    /// Y座標を計算します
    /// </summary>
    /// <param name="value">Y座標値</param>
    /// <returns>Y座標の値</returns>
    protected override float GetYPosition(double value)
    {
      // Negative values are measured down from the client top by their magnitude: Low 0,
      // _pixelPerPrice 2, top 10 and value -30 give y 70. Non-negative values use the base scale
      // from High.
      if (value >= 0) return base.GetYPosition(value);
      else return (float)(Math.Abs(value) - _chartPriceRange.Low) * _pixelPerPrice + _clientRect.Top;
    }

    /// <summary>
    /// 上昇下降比率チャートに描画する上昇下降比率データを取得または設定します
    /// </summary>
    public VisibleRiseAndFallFrequency RnFFreqData
    {
      get { return _data; }
      set { _data = value; }
    }
    #endregion

  }
}

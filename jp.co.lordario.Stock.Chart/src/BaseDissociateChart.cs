/*
 * Draws a dissociation series as a polyline with one segment per day across the visible span.
 * StockChartBase.Draw first calls ReadyToDraw, which here also requires DissociateData, and then
 * DrawChart, which takes its starting point from SetStartPosition.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 移動平均及び乖離率チャートを描画するクラスを提供します。
  /// </summary>
  public class BaseDissociateChart : AnalysisChartBase
  {
    /// <summary>
    /// 乖離率を表すObject
    /// </summary>
    protected IVisibleDissociateData _data;

    #region "Const Methods..."

    /// <summary>
    /// 可視性を指定して、BaseDissociateChart クラスのインスタンスを初期化
    /// </summary>
    /// <param name="visible">可視性</param>
    public BaseDissociateChart(bool visible)
      : base(visible)
    {
    }

    protected override void DrawChart(Graphics g)
    {

      // The pen is reused across draws but recoloured each time, so config colour changes show.
      if (_pen == null) _pen = new Pen(_data.Config.LineColor);
      else _pen.Color = _data.Config.LineColor;

      int startIndex = 0;
      float startX;
      // Passing true moves startIndex one past the first data index, so _data[startIndex - 1]
      // below is a valid previous point while startX still marks that previous day.
      SetStartPosition(_data.StartIndex, out startX, out startIndex, true);

      float cRight, cTop;
      float preCTop = GetYPosition(_data[startIndex - 1]);

      // Half a day puts each point at its day's centre.
      startX += _pixelPerDay / 2;
      for (int i = startIndex; i <= _chartSpan.DataEndIndex; i++)
      {
        cRight = startX + _pixelPerDay;
        cTop = GetYPosition(_data[i]);

        if ((preCTop <= _clientRect.Bottom || preCTop >= _clientRect.Top ||
         cTop <= _clientRect.Bottom || cTop >= _clientRect.Top))
        {
          g.DrawLine(_pen, startX, preCTop, cRight, cTop);
        }

        preCTop = cTop;
        startX = cRight;
      }
    }

    protected override bool ReadyToDraw()
    {
      return base.ReadyToDraw() && this._data != null;
    }

    public IVisibleDissociateData DissociateData
    {
      get { return _data; }
      set { _data = value; }
    }

    #endregion

  }
}

/*
 * Abstract base for charts that draw analysis series. It adds only SetStartPosition, which lines
 * up the first drawn index and its x coordinate when the series begins later than the visible
 * span.
 */
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 分析を行うチャートにおける基本クラスを提供します。
  /// </summary>
  public abstract  class AnalysisChartBase : StockChartBase
  {
    #region "Const Methods..."

    /// <summary>
    /// 可視性を指定して、初期化
    /// </summary>
    public AnalysisChartBase(bool visible)
      : base(visible)
    {
    }

    /// <summary>
    /// データインデックスを指定して、スタート位置を取得します
    /// </summary>
    /// <param name="dataStartIndex">分析データが始まっているインデックス</param>
    /// <param name="startX">開始ｘ座標（標準化された図面データ単位）を表す基準値</param>
    /// <param name="startIndex">描画を開始するデータインデックス</param>
    /// <param name="incStartIndex">描画を開始するデータインデックスを1加算するか</param>
    protected void SetStartPosition(int dataStartIndex, 
                                    out float startX, 
                                    out int startIndex, 
                                    bool incStartIndex)
    {
      // Example: span start 100, data start 120, _pixelPerDay 5 and client left 10 give startX 110
      // and startIndex 120; otherwise drawing starts at the client's left edge with the span's
      // first index.
      if (dataStartIndex > this._chartSpan.DataStartIndex)
      {
        startX = (float)((dataStartIndex - this._chartSpan.DataStartIndex) * _pixelPerDay + this._clientRect.Left);
        startIndex = dataStartIndex;
      }
      else
      {
        startX = _clientRect.Left;
        startIndex = this._chartSpan.DataStartIndex;
      }
      if (incStartIndex == true) startIndex = startIndex + 1;
    }
    #endregion

  }
}

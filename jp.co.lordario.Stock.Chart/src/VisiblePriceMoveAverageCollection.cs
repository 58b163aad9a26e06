/*
 * A list of visible price moving averages that can build entries from data and config and find one
 * by its day count.
 */
using System.Collections.Generic;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 可視性を持つ移動平均（価格）のコレクションクラスを提供します。
  /// </summary>
  public class VisiblePriceMoveAverageCollection : List<VisiblePriceMoveAverage>
  {
    /// <summary>
    /// 株価データと移動平均設定クラスのインスタンスを指定して
    /// 移動平均（価格）を追加します。
    /// </summary>
    public void Add(StockData stockData, MoveAverageChartConfig config)
    {
      base.Add(new VisiblePriceMoveAverage(stockData, config));
    }

    /// <summary>
    /// 追加されている移動平均のインデックスを調べます
    /// </summary>
    /// <param name="day">移動平均(価格)</param>
    /// <returns>移動平均が見つかった場合、そのインデックス。見つからなかった場合は－１</returns>
    public int IndexOf(int day)
    {
      // A linear scan returns the first entry whose Day matches, so later duplicates are never
      // found; it returns -1 when there is no match.
      if (this.Count > 0)
      {
        for (int i = 0; i < this.Count; i++)
        {
          if (this[i].Day == day) return i;
        }
      }
      return -1;
    }
  }
}

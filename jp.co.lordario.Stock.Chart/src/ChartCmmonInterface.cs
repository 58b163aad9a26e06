/*
 * Declares interfaces that pair chart data with a settable Visible flag and a read-only Config
 * object, and a stock chart contract that adds StockData and ChartSpan to IChart.
 */
using System;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 株価による描画を持つ物にシンプルな設定機能を付加します
    /// </summary>
    public interface IChartConfig
    {
        /// <summary>
        /// 表示/非表示を設定/取得する
        /// </summary>
        Boolean Visible { get; set; }
    }

    /// <summary>
    /// 表示可能なデータである事を表す
    /// </summary>
    public interface IVisibleData
    {

        /// <summary>
        /// データの表示機能の有無
        /// </summary>
        Boolean Visible { get; set; }
    }

    /// <summary>
    /// A chart contract that extends IChart with the stock data and the displayed span as settable
    /// properties.
    /// </summary>
    public interface IStockChart : IChart
    {
        StockData StockData { get; set; }
        ChartSpan ChartSpan { get; set; }
    }

    /// <summary>
    /// 株価データを使ったチャートとして動作する為の条件
    /// </summary>
    public interface IVisibleDissociateData : IDissociateData, IVisibleData
    {
        /// <summary>
        /// StockChartConfigを使わないのなら、このインスタンスは不要
        /// </summary>
        StockChartConfig Config { get; }
    }

    /// <summary>
    /// The moving-average counterpart of IVisibleDissociateData: Visible comes from IVisibleData
    /// and Config exposes a MoveAverageChartConfig.
    /// </summary>
    public interface IVisibleMoveAverage : IMoveAverageData, IVisibleData
    {
        /// <summary>
        /// StockChartConfigを使わないのなら、このインスタンスは不要
        /// </summary>
        MoveAverageChartConfig Config { get; }
    }

    /// <summary>
    /// The high-low line counterpart, with Config exposing a HighLowLineChartConfig.
    /// </summary>
    public interface IVisibleHighLowLine : IVisibleData, IHighLowLineData
    {
        /// <summary>
        /// StockChartConfigを使わないのなら、このインスタンスは不要
        /// </summary>
        HighLowLineChartConfig Config { get; }
    }
}

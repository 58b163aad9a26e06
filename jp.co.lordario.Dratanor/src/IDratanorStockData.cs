/*
 * Analysed stock data that extends both IAnalysisData and IStockData and adds the series the
 * charts read. These are four moving-line sets from XS to L, a dissociation series, S and M brisk
 * frequency data, four high/low lines, and price and volume averages. It also provides a per-index
 * general fluctuation and all moving lines as one array.
 */
using System;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// ZizaiのAnalysisStockDataが実装しているInterface
	/// </summary>
	public interface IDratanorStockData : IAnalysisData, IStockData
	{
		#region プロパティ

		VisibleMLineData XSLine { get;}
		VisibleMLineData SLine { get;}
		VisibleMLineData MLine { get;}
		VisibleMLineData LLine { get;}

		MLineDissociateData LMData { get;}

		BriskFrequencyData SBrisk { get;}
		BriskFrequencyData MBrisk { get;}

		VisibleStockPriceHighLowLine SHighLow { get;}
		VisibleStockPriceHighLowLine MHighLow { get;}
        VisibleStockPriceHighLowLine LHighLow { get;}
        VisibleStockPriceHighLowLine NearHighLow { get;}

		VisiblePriceMoveAverageCollection PriceAves { get;}
		VisibleVolumeMoveAverage VolumeAve { get;}

        #endregion

        #region メソッド

        ///<exception cref="ArgumentException">引数の値が範囲外</exception>
        double GetGeneralFluctuation(int index);

        VisibleMLineData[] GetMLines();


		#endregion
	}
}

/*
 * Builds one DratanorChartConfig by combining two sources reached through a
 * DratanorAppConfigManagerBase. Colors, font, smoothing and scale split count come from the user's
 * AppConfig. Analysis thresholds and step lines come from the data config returned by
 * ConfigManager.GetDataConfig(). Each call to CreateChartConfig returns a new object, so results
 * never share state with each other.
 */
using System;
using System.Drawing;

using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.Chart;

using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// Builds a DratanorChartConfig from the user's app config plus the data config from the config
	/// manager.
	/// </summary>
	public class ChartConfigFactory
	{
		public ChartConfigFactory()
		{ }

		/// <summary>
		/// Throws ArgumentNullException when appConfigMng is null. Every sub-chart is created with
		/// its leading flag set to true, except the active-buy line, whose visibility follows the
		/// data config.
		/// </summary>
		public DratanorChartConfig CreateChartConfig(DratanorAppConfigManagerBase appConfigMng)
		{
			if (appConfigMng == null)
			{
				throw new ArgumentNullException("appConfig");
			}

			DratanorChartConfig chartConfig = new DratanorChartConfig();

			// The data config is fetched once here and then used for the active-buy line, the
			// analyzed chart and the step lines below.
			DratanorDataConfigBase dataConfig = appConfigMng.ConfigManager.GetDataConfig();
			DratanorAppConfig appConfig = appConfigMng.AppConfig;
			//条件設定
			chartConfig.BackColor = appConfig.ChartBackColor;
			chartConfig.UserColor = appConfig.UserColor;
			chartConfig.EnableSmoothing = appConfig.UseSmoothingMode;
			chartConfig.ScaleLineSplitCount = appConfig.ScaleSplitCount;

			// ActiveBuyLine
			chartConfig.ActiveBuyChart = new DratanorActiveBuyLineConfig(
				dataConfig.ActiveBuyLine.Visible,
				dataConfig.ActiveBuyLine.Level1,
				dataConfig.ActiveBuyLine.Level2,
				dataConfig.ActiveBuyLine.Level3,
				dataConfig.ActiveBuyLine.Level4
				);

			//条件設定
			chartConfig.AnalizedChart = new jp.co.lordario.Dratanor.Chart.DratanorAnalizedChartConfig(
				true,
				appConfig.ChartForeColor,
				appConfig.BuyColor,
				appConfig.SelColor,
				dataConfig.BalanceBuy1,
				dataConfig.BalanceBuy2,
				dataConfig.DefectBuyLine,
				dataConfig.SuddenRiseBuyLine);

			//タイトル部とフォントの設定
			Font f = new System.Drawing.Font(appConfig.FontName, appConfig.FontSize);
			//銘柄設定

			chartConfig.BrandChartConfig = new BrandInfoChartConfig(
				true,
				appConfig.FontName,
				(int)appConfig.FontSize,
				appConfig.TitleForeColor,
				appConfig.TitleGradColor1,
				appConfig.TitleGradColor2);

			// The candle, positive/negative and volume charts each take only a visibility flag and
			// the chart foreground color.
			chartConfig.CandleChart = new StockChartConfig(
				true,
				appConfig.ChartForeColor);
			// The month, year and side price scales get identical settings and share the single
			// Font f. A change to the font or border color in the app config therefore affects all
			// three.
			chartConfig.MonthChart = new ScaleChartConfig(
				true,
				true,
				appConfig.ChartBorderColor,
				appConfig.ChartBorderColor,
				appConfig.ChartForeColor,
				f);
			chartConfig.YearChart = new ScaleChartConfig(
				true,
				true,
				appConfig.ChartBorderColor,
				appConfig.ChartBorderColor,
				appConfig.ChartForeColor,
				f);
			chartConfig.PosiNegaChart = new StockChartConfig(
				true,
				appConfig.ChartForeColor);
			chartConfig.SidePriceScale = new ScaleChartConfig(
				true,
				true,
				appConfig.ChartBorderColor,
				appConfig.ChartBorderColor,
				appConfig.ChartForeColor,
				f);

			chartConfig.VolumeChart = new StockChartConfig(
				true,
				appConfig.ChartForeColor);

			// ステップ線
			chartConfig.BuyStepLineChartConfig = dataConfig.BuyStepLine;
			// Buy and sell step line settings pass straight through from the data config, with
			// nothing from the app config applied.
			chartConfig.SelStepLineChartConfig = dataConfig.SelStepLine;

			return chartConfig;
		}
	}
}

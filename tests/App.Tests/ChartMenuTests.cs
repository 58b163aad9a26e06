using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.UI;
using Xunit;

namespace App.Tests
{
	/// <summary>The chart's right-click menu (J6), the 機能 and 表示 menus and the bottom button bar.</summary>
	[Collection("App")]
	public class ChartMenuTests
	{
		readonly AppFixture _app;

		public ChartMenuTests(AppFixture app)
		{
			_app = app;
		}

		static void Click(ToolStripItemCollection items, params string[] path)
		{
			foreach(ToolStripItem item in items)
				if(item.Text == path[0])
				{
					if(path.Length == 1)
						item.PerformClick();
					else
						Click(((ToolStripMenuItem)item).DropDownItems, Array.FindAll(path, s => s != path[0]));
					return;
				}
			throw new ArgumentException(path[0]);
		}

		static void Menu(MainChartDialogControler mcdc, params string[] path)
		{
			Click(mcdc.MainForm.MainMenuStrip.Items, path);
		}

		static MainChartDialogControler Open(AppFixture app, string brandID)
		{
			MainChartDialogControler mcdc = app.OpenMainWindow(null);
			mcdc.View.BrandTextBox.SelectedBrand = mcdc.View.BrandTextBox.FindByID(brandID);
			return mcdc;
		}

		static int[] Pixels(DratanorChartBox chart)
		{
			Bitmap image = (Bitmap)chart.Image;
			int[] pixels = new int[image.Width * image.Height];
			for(int i = 0; i < pixels.Length; i++)
				pixels[i] = image.GetPixel(i % image.Width, i / image.Width).ToArgb();
			return pixels;
		}

		/// <summary>OK, and Yes to the message box that it may show (a timer does not tick inside its own tick).</summary>
		static void Ok(Form f)
		{
			Timer yes = new Timer();
			yes.Interval = 50;
			yes.Tick += delegate
			{
				foreach(Form box in Application.OpenForms)
					if(box.Modal && box.Visible && box != f)
					{
						box.DialogResult = DialogResult.Yes;
						yes.Dispose();
						return;
					}
			};
			yes.Start();
			f.AcceptButton.PerformClick();
			yes.Dispose();
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		[Fact]
		public void StepTradeLineIsSetDrawnEditedSavedOnExitAndDeleted()
		{
			// 表示のオン(システム設定の「ステップ・トレード・ライン」)
			FactoryUtil.AppConfigManager.ConfigManager.GetDataConfig().StepLineChartVisible = true;
			Action<Form> act = null;
			using(Answering forms = new Answering(f => act(f)))
			{
				MainChartDialogControler mcdc = Open(_app, "7203A");
				DratanorChartBox chart = mcdc.View.MainChart;
				Brand brand = mcdc.Model.SelectedBrand;
				// the step-line file is shared by the runs: start without a line on the brand
				IStepTradeLineConfigManager lines = FactoryUtil.AppConfigManager.StepLineConfigManager;
				lines.Delete(lines.GetConfig(brand, true));
				mcdc.Model.DrawChart();
				int[] none = Pixels(chart);
				chart.PerformMouseDown(new MouseEventArgs(MouseButtons.Right, 1, chart.Width / 2, chart.Height / 2, 0));
				IStockRecord day = mcdc.GetStockRecordAtMousePoint();
				act = f =>
				{
					Find<PercentageUpDown>(f, "WithdrawUpDown").Value = 0.1;
					Find<PercentageUpDown>(f, "StepUpDown").Value = 0.05;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインをこの日から引く");
				StepLineConfig line = lines.GetConfig(brand, false).BuyConfig;
				Assert.Equal(new[] { "7203 | トヨタ (東証一部) ステップ・トレード・ライン設定" }, forms.Texts);
				Assert.Equal(day.MarketDate, line.GoDate);
				Assert.Equal(day.ClosePrice, line.GoPoint);
				Assert.NotEqual(none, Pixels(chart));

				double edited = Math.Round(day.ClosePrice * 1.01);
				act = f =>
				{
					Find<NumericUpDown>(f, "GoPriceDownUp").Value = (decimal)edited;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインの設定...");
				Assert.Equal(edited, line.GoPoint);
				Menu(mcdc, "機能(&F)", "終了(&X)");
				BrandStepLineConfigCollection saved = new StepLineConfigXmlReader().Read(Util.StepLineConfigFileName);
				Assert.Equal(edited, saved.Find(c => c.BrandID == "7203A").BuyConfig.GoPoint);

				mcdc = Open(_app, "7203A");
				chart = mcdc.View.MainChart;
				int[] drawn = Pixels(chart);
				act = f =>
				{
					Find<CheckBox>(f, "UseCheckBox").Checked = false;
					Ok(f);
				};
				Click(chart.ContextMenuStrip.Items, "ステップ・トレード・ライン", "買いラインの設定...");
				Assert.Null(lines.GetConfig(brand, false));
				Assert.NotEqual(drawn, Pixels(chart));
				Menu(mcdc, "機能(&F)", "終了(&X)");
				Assert.Null(new StepLineConfigXmlReader().Read(Util.StepLineConfigFileName).Find(c => c.BrandID == "7203A"));
			}
		}
	}
}

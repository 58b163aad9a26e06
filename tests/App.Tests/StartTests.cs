using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Forms;
using Xunit;

namespace App.Tests
{
	[Collection("App")]
	public class StartTests
	{
		readonly AppFixture _app;

		public StartTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void MainWindowOpensWithTheStartUpBrandsChart()
		{
			List<string> progress = new List<string>();
			using(Answering boxes = new Answering(DialogResult.OK))
			{
				MainChartDialogControler mcdc = _app.OpenMainWindow((s, m) => progress.Add(m));
				Application.DoEvents();
				Assert.Empty(boxes.Texts);
				Assert.Equal("1001A", mcdc.Model.SelectedBrand.BrandID);
				Assert.NotNull(mcdc.View.MainChart.DratanorData);
				Assert.Contains("分析条件を読み込んでいます...", progress);
				mcdc.MainForm.Close();
			}
		}
	}
}

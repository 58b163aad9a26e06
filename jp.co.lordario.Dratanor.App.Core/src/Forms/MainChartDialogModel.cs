/*
 * Carries out the main chart window's actions for its controller. It reads the current brand, data
 * type, analyzer and dates from the controller's view, loads analyzed data through one
 * DratanorDataFactory, and draws the main chart, the lower index chart and the detail panel in
 * that order. The same data and span are shared from the main chart to the other two. Its other
 * methods open settings, extraction, validation, data-sheet, market-list and web dialogs. Most
 * catch any exception and report it through MessageBoxService, so a failing action leaves the
 * window open.
 */
using System;
using System.Diagnostics;
using System.Web.Services;
using System.Windows.Forms;
using System.Configuration;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.App.Core.Print;
using jp.co.lordario.Dratanor.App.Core.Validator;
using jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	public class MainChartDialogModel
	{
		
		/// <summary>
		/// Created once in Init and kept for the model's lifetime; ApplyNewSystemSetting clears its
		/// cache so that later draws fetch fresh data.
		/// </summary>
		private DratanorDataFactory _dratanorFac;

        private MainChartDialogControler _controler;
        /// <summary>
        /// Read only through BrowserDialog, which creates a new dialog when none exists or the
        /// previous one has been disposed, for example after the user closed it.
        /// </summary>
        private WebBrowserDialog _broswerDialog;
        

        public MainChartDialogModel(MainChartDialogControler controler)
		{
            if (controler == null) { throw new ArgumentNullException("controler"); }
            _controler = controler;

            // Init must run before any drawing, because DrawChart and the dialog methods read the
            // factory through DratanorDataFactory.
            Init();
        }

        private void Init()
        {
            _dratanorFac = new DratanorDataFactory(FactoryUtil.StockDataFactory, FactoryUtil.AppConfigManager.ConfigManager, FactoryUtil.DratanorExtractedDataManager);

        }

        /// <summary>
        /// Must run after the main chart has received its data, because the detail panel takes the
        /// same data object and is then cleared.
        /// </summary>
        private void DrawDetailInfo()
        {
            Controler.View.DetailPanel.DratanorData = Controler.View.MainChart.DratanorData;
            Controler.View.DetailPanel.Clear();
        }

        private MainChartDialogControler Controler
        {
            get
            {
                return _controler;
            }
        }

        public DratanorDataFactory DratanorDataFactory
        {
            get
            {
                return _dratanorFac;
            }
        }

        public DratanorAppConfig AppConfig
        {
            get
            {
                return FactoryUtil.AppConfigManager.AppConfig;
            }
        }

        public DratanorAppConfigManagerBase AppConfigManager
        {
            get
            {
                return FactoryUtil.AppConfigManager;
            }
        }

        public Brand SelectedBrand
        {
            get
            {
                return Controler.View.BrandTextBox.SelectedBrand;
            }
            set
            {
                Controler.View.BrandTextBox.SelectedBrand = value;
            }
        }

        public StockDataType SelectedDataType
        {
            get
            {
                return Controler.View.DataTypeList.SelectedDataType;
            }
        }

        /// <summary>
        /// Null is ignored. An analyzer not present in the condition list is rejected with
        /// ArgumentException rather than silently selected.
        /// </summary>
        public DratanorAnalyzerItem SelectedAnalyzer
        {
            get
            {
                return Controler.View.ConditionList.SelectedItem;
            }
            set
            {
                if (value == null) { return; }
                if (Controler.View.ConditionList.Items.IndexOf(value) < 0)
                {
                    throw new ArgumentException("指定された分析条件がリスト内に見つかりません。");
                }
                Controler.View.ConditionList.SelectedItem = value;
            }
        }

        private WebBrowserDialog BrowserDialog
        {
            get
            {
                if (_broswerDialog == null || _broswerDialog.IsDisposed)
                {
                    _broswerDialog = new WebBrowserDialog();
                }
                return _broswerDialog;
            }
        }

#pragma warning disable 0169
        public void SaveConfigData()
        {
            // プログラム設定等をconfigファイルに保存
            try
            {
                // This cast assumes the index chart's builder is a DratanorIndexChartBuilder. Any
                // other builder throws here, and the settings below are then left unsaved.
                AppConfig.DefaultIndexChart = ((DratanorIndexChartBuilder)Controler.View.IndexChart.Builder).ChartType;
                AppConfig.ChartSpanListIndex = Controler.View.ChartSpanList.SelectedIndex;
                AppConfig.IndexChartVisible = Controler.View.IndexChart.Visible;

                Controler.View.DetailPanel.UpdateConfig(AppConfig);

                // Written only after every value and the detail panel's settings are in AppConfig.
                // Any failure shows a short notice first and then the error itself.
                AppConfigManager.SaveAppConfig();
            }
            catch (Exception err)
            {
                MessageBoxService.ShowInfomationMessage(Controler.View, "設定情報を保存できませんでした。");
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }
#pragma warning restore 0169

        /// <summary>メインチャートと下部チャートを更新する。</summary>
        public void DrawChart()
        {
            try
            {
                // With no brand selected it returns before changing the cursor, so nothing needs
                // restoring.
                if (SelectedBrand == null) { return; }
                
                Controler.SetCusor(Cursors.WaitCursor);

                // Data is keyed by brand, data type, the market date list's last date and the
                // analyzer, and the span below is built from the data this call returns.
                Controler.View.MainChart.DratanorData = DratanorDataFactory.GetDratanorData(SelectedBrand, SelectedDataType, Controler.View.MarketDateList.LastDate,SelectedAnalyzer);
                Controler.View.MainChart.Span =  new ChartSpan(Controler.View.MainChart.DratanorData.StockData, Controler.View.MarketDateList.SelectedDate, Controler.View.ChartSpanList.SelectedSpan,0);
                Controler.View.MainChart.Draw();

                // The index chart and the detail panel read the main chart's data and span, so
                // they must follow the main chart's update.
                DrawIndexChart();

                DrawDetailInfo();

                Controler.SetCusor(Cursors.Default);
            }
            catch (Exception err)
            {
                // Restores the cursor here because the reset in the try block is skipped when a
                // step throws.
                Controler.SetCusor(Cursors.Default);
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        /// <summary>下部チャートのみ更新する。</summary>
        public void DrawIndexChart()
        {
            // Reuses the main chart's current data and span, so it shows stale data unless
            // DrawChart has already run. The chart type comes from the index chart's context menu,
            // which must be a DratanorIndexChartSelectMenu.
            Controler.IndexChartBuilder.DratanorData = Controler.View.MainChart.DratanorData;
            Controler.IndexChartBuilder.Span = Controler.View.MainChart.Span;
            Controler.IndexChartBuilder.ChartType = ((DratanorIndexChartSelectMenu)Controler.View.IndexChart.ContextMenu).SelectedChart;
#pragma warning disable 0612
            Controler.View.IndexChart.Draw();
#pragma warning restore 0612
        }

        /// <summary>ストップ線等の設定ダイアログを表示する。</summary>
        /// <param name="policy">設定対象とする売買種別</param>
        /// <param name="isNew">新規に線を描画する場合はTrueを指定する</param>
        public void ShowStepLineSettingDialog(StepTradeLinePolicy policy, bool isNew)
        {
            try
            {
                IStockRecord record = Controler.GetStockRecordAtMousePoint();

                BrandStepLineConfig brandConfig = AppConfigManager.StepLineConfigManager.GetConfig(SelectedBrand, true);
                // Buy selects the buy settings; any other policy selects the sell settings.
                StepLineConfig config = (policy == StepTradeLinePolicy.Buy) ? brandConfig.BuyConfig : brandConfig.SelConfig;
				
                // A new line is seeded from the record under the mouse, taking its market date and
                // closing price, and switched on.
                if (isNew)
                {
                    config.GoDate = record.MarketDate;
                    config.GoPoint = record.ClosePrice;
                    config.Use = true;
                }
               
                using (jp.co.lordario.Stock.UI.StepTradeLineSettingDialog dlg = new jp.co.lordario.Stock.UI.StepTradeLineSettingDialog())
                {
                    StockData data = FactoryUtil.StockDataFactory.CreateStockData(SelectedBrand, SelectedDataType, Controler.View.MarketDateList.GetDateSpan());

                    dlg.StartPosition = FormStartPosition.CenterParent;
                    // The chart is redrawn each time a setting changes while the dialog is open,
                    // not only after it closes.
                    dlg.SettingChanged += new EventHandler(Controler.ChartRedrawChanceEvent);
                    dlg.SetViewData(brandConfig, data, policy);
                    dlg.ShowDialog(Controler.View);

                    // Deletion removes the whole stored configuration for the brand, covering both
                    // the buy and the sell settings.
                    if (dlg.Deleted)
                    {
                        AppConfigManager.StepLineConfigManager.Delete(brandConfig);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        /// <summary>最新の気配情報をポップアップで表示する。</summary>
        public void ShowCurrentQuote()
        {
            try
            {
                QuoteMessageBox msg = new QuoteMessageBox(Controler.View);
                msg.Show(SelectedBrand);
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        /// <summary>
        /// The index chart receives the same config object as the main chart. The cache is cleared
        /// before DrawChart so that the redraw reloads its data under the new settings.
        /// </summary>
        public void ApplyNewSystemSetting()
        {
            Controler.View.MainChart.Config = new ChartConfigFactory().CreateChartConfig(AppConfigManager);
            Controler.View.MainChart.Builder.MainChartType = AppConfig.DefaultMainChartType;
            Controler.View.IndexChart.Config = Controler.View.MainChart.Config;

            Controler.InitControlColor();
            DratanorDataFactory.ClearCache();

            Controler.View.MainChart.ToolTipVisible = AppConfig.PricePickerVisible;

            DrawChart();
        }

        public void ShowExtractedExecuteDialog()
        {
            int cnt = 0;
            // Counts analyzers that are not read-only. With none, the user gets a notice and the
            // extraction dialog never opens.
            foreach (DratanorAnalyzerItem item in DratanorDataFactory.ConfigManager.GetAnalyzers())
            {
                if (!item.ReadOnly) { cnt++; }
            }
            if (cnt == 0)
            {
                MessageBox.Show(Controler.View, "ユーザー独自の分析条件が設定されていないため、この処理は実行できません。", "無効", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The question defaults to No (Button2), so pressing Enter cancels.
            if (MessageBox.Show(Controler.View, "この機能は独自の分析条件による抽出を実行する場合のみ使用してください。\r\nそれ以外の場合はこの機能を使用する必要はありません。\r\n処理を続行しますか?",
                            "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) { return; }

            using (ExtractedDataBuilderDialog dlg = new ExtractedDataBuilderDialog())
            {
                {
                    // Cache files are turned off only when the local factory supports them. The
                    // finally block turns them back on even if the dialog throws.
                    IStockDataFactory local = FactoryUtil.GetLocalStockDataFactory();
                    StockDataFactoryWithLocalCache fac = local as StockDataFactoryWithLocalCache;
                    if(fac != null)
                    {
                        fac.UseCacheFile = false;
                    }
                    try
                    {
                        dlg.SetFactories(local, DratanorDataFactory);
                        dlg.ShowDialog(Controler.View);
                    }
                    finally
                    {
                        if (fac != null) { fac.UseCacheFile = true; }
                    }
                }
            }
        }

        /// <summary>
        /// Has the EventHandler signature so the extracted-list control can call it (see
        /// ShowExtractedBrandListView).
        /// </summary>
        public void ShowExtractedExecuteDialog(object sender, EventArgs e)
        {
            ShowExtractedExecuteDialog();
        }


        public void ShowDratanorValidatorDialog()
        {
            try
            {
                using (ValidateMainDialog dlg = new ValidateMainDialog())
                {
                    // The dialog is shown only if it reports itself Enabled, but the main form is
                    // reactivated either way.
                    if (dlg.Enabled)
                    {
                        dlg.ShowDialog(Controler.View);
                    }
                }
                Controler.MainForm.Activate();
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void PrintChart()
        {
            try
            {
                ChartPrinter printer = new ChartPrinter();
                printer.Print(Controler.View.ChartPanel);
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void ShowAnalysisConditionDialog()
        {
            try
            {
                ConditionDialogHelper helper = new ConditionDialogHelper();
                // Opens the user analyzer type for the current selection. The callback redraws the
                // chart with freshly loaded data when conditions change.
                helper.ShowDialog(Controler.View, Controler.Model.SelectedAnalyzer, EnumAnalysisType.Usr,new EventHandler(Controler.ChartRedrawChanceEventWithNewData));
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void ShowSystemSettingDialog()
        {
            try
            {
                using (SystemSettingDialog dlg = new SystemSettingDialog(AppConfigManager, SystemSettingType.Base))
                {
                    // Each apply in the dialog runs ApplyNewSystemSetting at once, so one dialog
                    // session can redraw several times.
                    dlg.SettingValueApplied += new EventHandler(this.SystemSettingValue_Changed);
                    dlg.ShowDialog();
                }
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void DeleteLocalCacheFiles()
        {
            try
            {
                StockDataFactoryWithLocalCache localFac = FactoryUtil.StockDataFactory as StockDataFactoryWithLocalCache;
                // When the factory has no local cache nothing happens and no message is shown.
                if (localFac != null)
                {
                    localFac.DeleteCacheFiles();
                    MessageBoxService.ShowInfomationMessage(Controler.View, "ローカルキャッシュファイルを削除しました。");
                }
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void ShowDataSheetDialog()
        {
            // The data sheet ends at the last date of the market date list's span and starts on
            // the brand currently in the main window.
            using (DataSheetDialog dlg = new DataSheetDialog(FactoryUtil.StockDataFactory, DratanorDataFactory, Controler.View.MarketDateList.GetDateSpan().End))
            {
                dlg.SelectedBrand = Controler.View.BrandTextBox.SelectedBrand;
                dlg.ShowDialog(Controler.View);
            }
        }

        /// <summary>市場別一覧ヘルパを表示する。</summary>
        public void ShowMarketBrandListView()
        {
            try
            {
                jp.co.lordario.Stock.UI.FavoriteBrandControls.BrandListViewControl ctrl = BrandListViewControlFactory.Default.GetMarketBrandListViewControl(
                    Controler.BrandList_SelectedBrandChanged);
                // The factory returns the control it keeps. If that control is already displayed
                // nothing changes, and the finally block only resets the cursor.
                if (Controler.View.HelperContainer.HelperControl == ctrl) { return; }

                // Only an empty list asks for a market. Cancelling returns without switching the
                // helper panel.
                if (ctrl.BrandList == null || ctrl.BrandList.Count == 0)
                {
                    Market market = null;
                    using (MarketSelectDialog dlg = new MarketSelectDialog())
                    {
                        dlg.MarketDictionary = FactoryUtil.StockDataFactory.CreateMarketDictionary();
                        dlg.StartPosition = FormStartPosition.CenterParent;
                        if (dlg.ShowDialog(Controler.View) != DialogResult.OK) { return; }
                        market = dlg.SelectedMarket;
                    }
                    // The wait cursor covers loading the chosen market. The finally block restores
                    // it on every exit, including return and exceptions.
                    Controler.SetCusor(Cursors.WaitCursor);
                    ctrl.SelectedMarket = market;
                }
                Controler.View.HelperContainer.Title = "市場別銘柄一覧";
                Controler.View.HelperContainer.HelperControl = ctrl;
            }
            finally
            {
                Controler.SetCusor(Cursors.Default);
            }
        }

        public void ShowExtractedBrandListView()
        {
            ExtractedBrandListViewControl ctrl = BrandListViewControlFactory.Default.GetExtractedBrandListViewControl(this.DratanorDataFactory, new EventHandler(this.ShowExtractedExecuteDialog), new SelectedBrandRowChangeEventHandler(this.ExtractedListView_SelectedItemChanged));
            // Same check as the market list: an already displayed control is not set again.
            if (Controler.View.HelperContainer.HelperControl == ctrl) { return; }
            Controler.View.HelperContainer.Title = "抽出銘柄一覧";
            Controler.View.HelperContainer.HelperControl = ctrl;
        }

        /// <summary>ヘルプページを表示する。</summary>
        public void ShowHelp()
        {
            // The help address is read from the helpFileUrl application setting.
            ShowInternalWebBrowser(ConfigurationManager.AppSettings["helpFileUrl"],
                  "急騰予知 ヘルプ");
        }

        public void ShowWebBrowser(string url)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo();
                // The URL is passed to Process.Start as the file name, so an external program
                // opens it rather than this window.
                info.FileName = url;
                Process.Start(info);
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }

        public void ShowInternalWebBrowser(string url, string title)
        {
            try
            {
                // UseNewWindowAtWeb chooses between the reused browser dialog and a web tab in the
                // main form.
                if (AppConfig.UseNewWindowAtWeb)
                {
                    BrowserDialog.Text = title;
                    BrowserDialog.Url = url;
                    BrowserDialog.Show();
                    BrowserDialog.Activate();
                }
                else
                {
                    Controler.TabControler.ShowCommonWeb(url, title);
                    Controler.MainForm.Activate();
                }
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }
        public void ShowBrandInfoWebSite(FinanceWebSiteType ft, CompanyInfoType ct)
        {
            try
            {
                if (AppConfig.UseNewWindowAtWeb)
                {
                    // In new-window mode the brand page URL comes from the company info web
                    // service, built from the brand code and the two type values. Tab mode passes
                    // the same types to the tab controller without the brand check.
                    using (jp.co.lordario.Dratanor.App.Core.ws.CompanyInfoService.CompanyInfoService service = new CompanyInfoService())
                    {
                        Brand brand = Controler.Model.SelectedBrand;
                        if (brand == null) { return; }
                        string url = service.GetUrl(brand.Code, ft, ct);
                        ShowInternalWebBrowser(url, brand.ToString());
                    }
                }
                else
                {
                    Controler.TabControler.ShowBrandInfoTab(ft, ct);
                }
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }
        }


        public void ShowMailMagazineWeb()
        {
            ShowInternalWebBrowser(new MailMagazinePageUrlBuilder().Build(), "お知らせ");
        }

        public void CheckUpgrade(bool silentMode)
        {
            try
            {
                new UpgradeChecker(Controler.View, silentMode).Execute();
            }
            catch (Exception err)
            {
                // Silent mode suppresses error messages, so a background check fails without
                // notice.
                if (!silentMode) { MessageBoxService.ShowErrorMessage(Controler.View, err); }
            }
        }



        private void SystemSettingValue_Changed(object sender, EventArgs e)
        {
            ApplyNewSystemSetting();
        }

        private void ExtractedListView_SelectedItemChanged(object sender, string brandID, DratanorAnalyzerItem analyzer)
        {
            try
            {
                // The brand is looked up by its ID through the brand text box. The analyzer is
                // assigned only when it differs, and the setter throws if it is missing from the
                // list; that error is shown below.
                Brand brand = Controler.View.BrandTextBox.FindByID(brandID);
                
                this.SelectedBrand = brand;
                if (SelectedAnalyzer != analyzer)
                {
                    SelectedAnalyzer = analyzer;
                } 
            }
            catch (Exception err)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, err);
            }

        }

    }
}

/*
 * Hosts the main stock chart view in the main form's chart tab and ties its controls, menus and
 * tray icon to a model that does the drawing and config saving. The constructor only builds and
 * docks the view; Init, reached through Start, creates the model, menus, chart builders and
 * handlers, then selects the start-up span and brand. After that, brand, data type, date, span and
 * condition changes all end in Model.DrawChart, and the date list and scroll bar are kept on the
 * same index. Closing the main form saves the config through the model. Shared state is the last
 * mouse-down X, a resize-pending flag and the restart flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.Menus;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Data;
using jp.co.lordario.Stock.Data;
using jp.co.lordario.Stock.UI;

namespace jp.co.lordario.Dratanor.App.Core.Forms 
{
	/// <summary>
	/// Most handlers call Model, which is null until Init runs, so events that reach them before
	/// Start would fail.
	/// </summary>
	public class MainChartDialogControler
	{
		MainChartControl _view;
		MainChartDialogModel _model;
		DratanorIndexChartBuilder _indexChartBuilder;
		/// <summary>
		/// Set by the first Resize and cleared on the next idle pass, so a burst of resize events
		/// produces one layout update.
		/// </summary>
		bool _isResizing = false;
		/// <summary>
		/// True after Restart and false after Exit; both set it before closing the view, so code
		/// that reads RestartFlag after closing can tell the two apart.
		/// </summary>
		bool _restartFlag = false;
		/// <summary>
		/// X position of the last mouse-down on the main chart, later used to find the record under
		/// that point.
		/// </summary>
		int _mouseDownX;
		/// <summary>
		/// Created on first access of HandLinetToolbarControler and reused afterward.
		/// </summary>
		HandLineToolBarControler _handLineToolBarControler;
		MainChartForm _mainForm;
		TabControler _tabControler;

		/// <summary>
		/// Raised with a progress message before each stage of Init and set to null at its end, so
		/// subscribers hear only start-up progress.
		/// </summary>
		public event NotifyMessageEventHandler InitProcessChanged;


		/// <summary>
		/// Only the view, the tab controller and the Load hook are set up here; everything else
		/// waits for Init.
		/// </summary>
		public MainChartDialogControler(MainChartForm mainForm)
		{
			_view = new MainChartControl();
			_view.Dock = DockStyle.Fill;

			_mainForm = mainForm;
			_tabControler = new TabControler(mainForm.Tab,_view);

			_mainForm.ChartTab.Controls.Add(_view);

			View.Load += new EventHandler(View_Load);


		}

		private void Init() 
		{
			if(InitProcessChanged != null) InitProcessChanged(this,"設定情報を読み込んでいます...");
			// The model is created first because the menus built next receive this controller and
			// the handlers call Model.
			_model = new MainChartDialogModel(this);

			View.MarketDateList.EnableChangeSpan = true;

			if(InitProcessChanged != null) InitProcessChanged(this,"コントロールを初期化しています...");
			
			InitMainMenu();

			View.DetailPanel = new DetailDataInfoPanel(FactoryUtil.AppConfigManager.AppConfig);
			View.DetailPanel.Dock = DockStyle.Fill;
			View.RightPanel.Controls.Add(View.DetailPanel);

			View.HelperContainer = new HelperControlContainer();
			View.HelperContainer.Visible = false;
			// The helper container takes half the right panel height; RightPanel_SizeChanged keeps
			// that ratio.
			View.HelperContainer.Height = View.RightPanel.Height / 2;
			View.RightPanel.Controls.Add(View.HelperContainer);

			View.RightPanel.SizeChanged += new EventHandler(RightPanel_SizeChanged);

			View.DataTypeList.DataSource = new StockDataType[]{StockDataType.Day, StockDataType.Week, StockDataType.Month};

			View.BrandTextBox.BrandDictionary = FactoryUtil.StockDataFactory.CreateBrandDictionary();
			View.BrandTextBox.UseSelectDialog = true;
			View.BrandTextBox.UseHistory = true;

			if(InitProcessChanged != null) InitProcessChanged(this,"立会日一覧を取得中...");
			// Fills the date list and sizes the scroll bar for a span built from today and 365
			// days.
			SetMarketDateList(new DateSpan(DateTime.Today,new TimeSpan(365,0,0,0)));


			// Index 5 selects 180 as an interim span; the value is replaced from config later in
			// Init.
			View.ChartSpanList.SetSpanList(new int [] {30,60,90,120,150,180,210,240,270,300});
			View.ChartSpanList.SelectedIndex = 5;
			// From here on any span change redraws the chart.
			View.ChartSpanList.SelectedIndexChanged += new EventHandler(ChartRedrawChanceEvent);

			if(InitProcessChanged != null) InitProcessChanged(this,"チャート設定情報を読み込んでいます...");
			DratanorChartConfig chartConfig = new ChartConfigFactory().CreateChartConfig(FactoryUtil.AppConfigManager);
			
			View.MainChart.Builder = new DratanorChartBuilder(chartConfig, FactoryUtil.AppConfigManager.StepLineConfigManager);
			View.MainChart.ChartSize = new DratanorChartSize();

			View.MainChart.ToolTipVisible = FactoryUtil.AppConfigManager.AppConfig.PricePickerVisible;

			View.MainChart.MainChartType = FactoryUtil.AppConfigManager.AppConfig.DefaultMainChartType;
			
			_indexChartBuilder = new DratanorIndexChartBuilder(chartConfig);
			_indexChartBuilder.ChartSize = new DratanorIndexChartSize();

			View.IndexChart.Builder = _indexChartBuilder;

			// Mouse moves over the index chart update the detail panel the same way main chart
			// moves do.
			View.IndexChart.MouseMoveOnChart += new MouseMoveOnChartEventHandler(MouseMoveOnChart);
			View.ManualLineCheckBox.Visible = false;

			DratanorIndexChartSelectMenu menu = new DratanorIndexChartSelectMenu();
			menu.SelectedChart = FactoryUtil.AppConfigManager.AppConfig.DefaultIndexChart;
			menu.SelectedMenuChanged += new EventHandler(IndexChartRedrawEvent);
			View.IndexChart.ContextMenu = menu;

			if(InitProcessChanged != null) InitProcessChanged(this,"分析条件を読み込んでいます...");
			SetConditionList();

			AddViewEventHandlers();

			// Painting is switched on only after both builders, the chart size and the
			// config-driven chart type are in place.
			View.MainChart.AutoPaint = View.IndexChart.AutoPaint = true;

			InitControlColor();

			View.RightPanel.Visible = FactoryUtil.AppConfigManager.AppConfig.DetailBarVisible;
			View.DetailPanel.Visible = FactoryUtil.AppConfigManager.AppConfig.DetailBarVisible;
			View.IndexChart.Visible = FactoryUtil.AppConfigManager.AppConfig.IndexChartVisible;
			InitChartContextMenu();

			// Runs after the span handler is attached, so a config index other than 5 triggers a
			// redraw.
			View.ChartSpanList.SelectedIndex = FactoryUtil.AppConfigManager.AppConfig.ChartSpanListIndex;
			// Selecting the brand fires SelectedBrandChanged, which draws the first chart.
			SetStartUpBrand(FactoryUtil.AppConfigManager.AppConfig.StartUpBrandID);

			SetMouseEnterEventForHintMessage();

			// Drops all progress subscribers so they are released once start-up is done.
			InitProcessChanged = null;
		}

		/// <summary>
		/// Brand, data type and condition changes all route to Model.DrawChart; date and span
		/// changes also resync the date list or scroll bar first.
		/// </summary>
		private void AddViewEventHandlers() 
		{
			//銘柄やデータタイプの変更時
			View.BrandTextBox.OnException += new BrandTextBox.ExceptionEventHandler(BrandText_OnException);
			View.BrandTextBox.NotifyHasNoMoreBrandException += new BrandTextBox.HasNoMoreBrandExceptionEventHandler(BrandTextBox_NotifyHasNoMoreBrandException);
			View.BrandTextBox.SelectedBrandChanged   += new BrandTextBox.BrandChangedEventHandler(this.SelectedBrandChanged);

			View.DataTypeList.SelectedIndexChanged   += new EventHandler(ChartRedrawChanceEvent);
			View.MarketDateList.SelectedIndexChanged += new EventHandler(MarketDateList_SelectedIndexChanged);
			View.MarketDateList.SelectedSpanChanged+=new DateSpanChangeEventHandler(MarketDateList_SelectedSpanChanged);
			View.ConditionList.SelectedIndexChanged  += new EventHandler(ChartRedrawChanceEvent);
			View.Resize                              += new EventHandler(View_Resize);
			View.ChartScrollBar.Scroll               += new ScrollEventHandler(ChartScrollBar_Scroll);
			//このダイアログが閉じられるとき
			MainForm.Closing                         += new CancelEventHandler(View_Closing);

			View.ManualLineCheckBox.CheckedChanged += new EventHandler(ManualLineCheckBox_CheckedChanged);
			View.MainChart.MouseMoveOnChart += new MouseMoveOnChartEventHandler(MouseMoveOnChart);

			View.MainChart.MouseDown += new MouseEventHandler(MainChart_MouseDown);

			// Clicking a balloon tip and clicking the icon itself share one handler that acts on
			// the icon's Tag.
			MainForm.NotifyIcon.BalloonTipClicked +=new EventHandler(NotifyBalloonClick);
			MainForm.NotifyIcon.Click +=new EventHandler(NotifyBalloonClick);
		}

		private void InitMainMenu() 
		{
			InitMenus();
		}

		/// <summary>
		/// Menus appear on the strip in the order they are added; each gets this controller to call
		/// back into.
		/// </summary>
		private void InitMenus() 
		{
			FunctionMenu functionMenu = new FunctionMenu(this);
			MainForm.MainMenuStrip.Items.Add(functionMenu);

			ViewMenu viewMenu = new ViewMenu(this);
			MainForm.MainMenuStrip.Items.Add(viewMenu);

			ExtractedMenu extractMenu = new ExtractedMenu(this);
			MainForm.MainMenuStrip.Items.Add(extractMenu);

			FavoriteMenu favoriteMenu = new FavoriteMenu(this);
			MainForm.MainMenuStrip.Items.Add(favoriteMenu);

			SettingMenu settingMenu = new SettingMenu(this);
			MainForm.MainMenuStrip.Items.Add(settingMenu);

			WebLinkMenu webMenu = new WebLinkMenu(this);
			MainForm.MainMenuStrip.Items.Add(webMenu);

			HelpMenu helpMenu = new HelpMenu(this);
			MainForm.MainMenuStrip.Items.Add(helpMenu);

			View.BottomMenuPanel = new BottomMenuPanel(this);
			View.BottomMenuPanel.Dock = DockStyle.Bottom;
			View.Controls.Add(View.BottomMenuPanel);

			//分析条件のコンテキストメニュー設定
			View.ConditionList.ContextMenu = new ContextMenu(new MenuItem[]{new MenuItem("分析条件設定",new EventHandler(ConditionSetting_Click))});

			//トレイ用メニューのセット
			MainForm.NotifyIcon.ContextMenu = new ContextMenu();

			// The tray exit item goes through Exit, which clears RestartFlag before closing.
			MainForm.NotifyIcon.ContextMenu.MenuItems.Add(
				"終了(&X)",
				new EventHandler(delegate(object sender, EventArgs e){Exit();})
				);
		}


		/// <summary>
		/// Replaces the date list contents and sizes the scroll bar so each scroll position maps to
		/// one list index.
		/// </summary>
		private void SetMarketDateList(DateSpan span) 
		{
			System.Windows.Forms.ComboBox combo = View.MarketDateList;
			// The index handler is detached while the list is refilled, so reloading does not
			// redraw the chart or move the scroll bar mid-update; removing a new delegate works
			// because delegates with the same target and method compare equal.
			combo.SelectedIndexChanged -= new EventHandler(MarketDateList_SelectedIndexChanged);
			combo.BeginUpdate();

			View.MarketDateList.SetDateList(FactoryUtil.StockDataFactory.GetValidMarketDays(span, StockDataType.Day));

			combo.EndUpdate();
			combo.SelectedIndexChanged += new EventHandler(MarketDateList_SelectedIndexChanged);

			ScrollBar scrollBar = View.ChartScrollBar;
			scrollBar.SuspendLayout();
			scrollBar.Minimum = 0;
			// A WinForms scroll bar's Value can reach only Maximum - LargeChange + 1, so adding
			// LargeChange-1 makes the last reachable value Count-1; with 245 dates and LargeChange
			// 10, Maximum is 253 and the highest Value is 244, the last index.
			scrollBar.Maximum = combo.Items.Count-1 + scrollBar.LargeChange-1;
			// Requires the selected index to lie between 0 and Count-1; a -1 from an empty list is
			// outside the range.
			scrollBar.Value = View.MarketDateList.SelectedIndex;
			scrollBar.ResumeLayout();
		}


		private void SetConditionList()
		{
			//分析条件のコンテクストメニューを作成するかどうか
			View.ConditionList.VisibleEditableItem = true;
			// Analyzers come from the config manager; selecting one redraws through
			// ChartRedrawChanceEvent.
			View.ConditionList.Analyzers = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
		}

		/// <summary>
		/// チャート右クリック時に表示するコンテキストメニューの作成
		/// </summary>
		private void InitChartContextMenu()
		{
			ChartContextMenus menu = new ChartContextMenus(this);
			// The context menu follows brand changes so its items act on the current brand.
			View.BrandTextBox.SelectedBrandChanged += new BrandTextBox.BrandChangedEventHandler(menu.SelectedBrandChanged);

			menu.MainChart = FactoryUtil.AppConfigManager.AppConfig.DefaultMainChartType;

			View.MainChart.ContextMenuStrip = menu;
		}
		
		/// <summary>
		/// Public so colors can be reapplied after settings change; it uses DetailPanel and
		/// BottomMenuPanel, so it needs Init to have created both.
		/// </summary>
		public void InitControlColor()
		{
			DratanorAppConfig config = FactoryUtil.AppConfigManager.AppConfig;
			
			View.ChartSplitter.BackColor = 
				View.RightPanelSplitter.BackColor = 
			    config.ChartBorderColor;

			View.DetailPanel.UseCommonLook = false;
			View.DetailPanel.GradColor1 = config.TitleGradColor1;
			View.DetailPanel.GradColor2 = config.TitleGradColor2;
			View.DetailPanel.TitleForeColor = config.TitleForeColor;
			View.DetailPanel.GradientMode = LinearGradientMode.Vertical;
			View.DetailPanel.DetailForeColor = config.ChartForeColor;
			View.DetailPanel.DetailBackColor = config.ChartBackColor;
			View.DetailPanel.HighColor = config.BuyColor;
			View.DetailPanel.LowColor = config.SelColor;
			View.DetailPanel.BackColor = config.ChartBackColor;
			// A new Font is built from the configured name and size on every call.
			View.DetailPanel.Font = new Font(config.FontName, config.FontSize);
			View.DetailPanel.UseCommonLook = true;

			View.BottomMenuPanel.BackColor1 = config.TitleGradColor1;
			View.BottomMenuPanel.BackColor2 = config.TitleGradColor2;
			View.BottomMenuPanel.ForeColor = config.TitleForeColor;
			View.BottomMenuPanel.Refresh();
		}
		
		private void SetStartUpBrand(string brandID) 
		{
			try 
			{
				View.BrandTextBox.SelectedBrand = View.BrandTextBox.FindByID(brandID);
			}
			catch (BrandNotFoundException)
			{
				// Only a missing brand falls back to the default; any other exception from the
				// lookup propagates out of Init.
				View.BrandTextBox.SelectedBrand = View.BrandTextBox.GetDefaultBrand();
			}
		}

		private void SetMouseEnterEventForHintMessage() 
		{
			View.BrandTextBox.MouseEnter += new EventHandler(Control_MouseEnter);
			View.DataTypeList.MouseEnter += new EventHandler(Control_MouseEnter);
			View.MarketDateList.MouseEnter += new EventHandler(Control_MouseEnter);
			View.ChartSpanList.MouseEnter += new EventHandler(Control_MouseEnter);
			View.ConditionList.MouseEnter += new EventHandler(Control_MouseEnter);
			View.IndexChart.MouseEnter += new EventHandler(Control_MouseEnter);
			View.MainChart.MouseEnter += new EventHandler(Control_MouseEnter);
			
			View.BrandTextBox.MouseLeave += new EventHandler(Control_MouseLeave);
			View.DataTypeList.MouseLeave += new EventHandler(Control_MouseLeave);
			View.MarketDateList.MouseLeave += new EventHandler(Control_MouseLeave);
			View.ChartSpanList.MouseLeave += new EventHandler(Control_MouseLeave);
			View.ConditionList.MouseLeave += new EventHandler(Control_MouseLeave);
			View.IndexChart.MouseLeave += new EventHandler(Control_MouseLeave);
			View.MainChart.MouseLeave += new EventHandler(Control_MouseLeave);
			
		}

		/// <summary>
		/// Picks a hint by comparing sender with each control by reference; an unmatched sender
		/// leaves the hint label unchanged.
		/// </summary>
		private void ShowStatusMessageOnMouseEnter(object sender) 
		{
			string message = null;

			// Besides the hint, the brand box takes focus and selects its text so a typed code
			// replaces the old one.
			if(sender == View.BrandTextBox) 
			{
				message = "銘柄コードを入力してエンターキーを押します。 またはキーボードの↑↓キーを押します。";
				View.BrandTextBox.Focus();
				View.BrandTextBox.SelectAll();
			}
			else if(sender == View.DataTypeList) 
			{
				message = "日足･週足･月足チャートを切り替えます。";
			}
			else if(sender == View.MarketDateList) 
			{
				message = "チャートの最終日を変更します。";
			}
			else if(sender == View.ChartSpanList) 
			{
				message = "チャートの表示期間を変更します。";
			}
			else if(sender == View.ConditionList) 
			{
				message = "チャートに適用する分析条件を指定します。";
			}
			else if(sender == View.IndexChart) 
			{
				message = "右クリックで指標を変更できます。";
			}
			else if(sender == View.MainChart) 
			{
				message = "右クリックで各種表示の設定変更ができます。";
			}

			if(message != null) MainForm.HintLabel.Text = message;
		}





		#region プロパティ

		public MainChartForm MainForm
		{
			get { return _mainForm; }
		}


		/// <summary>
		/// このControlerの表示要素
		/// </summary>
		public MainChartControl View 
		{
			get { return _view; }
		}

		public MainChartDialogModel Model 
		{
			get { return _model; }
		}

		/// <summary>
		/// 再起動するかどうか
		/// </summary>
		public bool RestartFlag 
		{
			get { return _restartFlag; }
			set { _restartFlag = value; }
		}
		#endregion


		public DratanorIndexChartBuilder IndexChartBuilder
		{
			get { return _indexChartBuilder; }
		}
		/// <summary>
		/// On first access, creates a transparent drawing surface over the main chart and a toolbar
		/// controller for it; later accesses return the same instance.
		/// </summary>
		HandLineToolBarControler HandLinetToolbarControler 
		{
			get 
			{
				if(_handLineToolBarControler == null) 
				{
					ManualLinePixtureBox ptb = new ManualLinePixtureBox();

					ptb.Dock = DockStyle.Fill;
					ptb.BackColor = Color.Transparent;
					View.ChartPanel.Controls.Add(ptb);
					// Index 0 puts the surface at the front of the panel's z-order before it is
					// reparented onto the main chart.
					View.ChartPanel.Controls.SetChildIndex(ptb,0);
					ptb.Parent = View.MainChart;
					ptb.LineWidth = 1f;
					ptb.LineColor = View.MainChart.Config.CandleChart.LineColor;
					ptb.Smoothing = true;

					//ロウソクチャートのツールチップを見えないように
					View.MainChart.ToolTipControler.Parent = ptb;

					// The toolbar controller also follows brand changes through the subscription
					// below.
					_handLineToolBarControler = new HandLineToolBarControler(View.TopPanel, ptb);

					View.BrandTextBox.SelectedBrandChanged += new BrandTextBox.BrandChangedEventHandler(_handLineToolBarControler.SelectedBrand_Changed);
				}
				return _handLineToolBarControler;
			}
		}

		public TabControler TabControler 
		{
			get { return _tabControler; }
		}
		


		public void SetCusor(Cursor c)
		{
			View.Cursor = c;
		}

		/// <summary>
		/// チャートの表示を開始します
		/// </summary>
		public void Start()
		{
				// Calling this more than once would add the menus and handlers a second time.
				Init();
		}

		/// <summary>
		/// チャートを再起動します
		/// </summary>
		public void Restart()
		{
			// The flag must be set before closing, because closing is where RestartFlag is read.
			RestartFlag = true;
			View.Close();
			
		}

		/// <summary>
		/// チャートを終了します
		/// </summary>
		public void Exit()
		{
			RestartFlag = false;
			View.Close();
		}


		/// <summary>
		/// Uses the X of the last mouse-down, so a context menu opened by right-click gets the
		/// record under that click; any exception yields null.
		/// </summary>
		public IStockRecord GetStockRecordAtMousePoint() {

			try {
				return View.MainChart.GetStockRecordAtMousePoint(_mouseDownX);
			}catch {
				return null;
			}
		}


		#region View event handlers

		/// <summary>
		/// The chart panel is sized first, then background work starts, then the brand box takes
		/// focus for typing.
		/// </summary>
		private void View_Load(object sender, System.EventArgs e)
		{
			ResetChartPanelSize();

			//背景処理の作成と実行をkickする
			new BackgroundUtil(this).Execute();

			View.BrandTextBox.Focus();
		}

		//分析条件設定メニュークリック時
		private void ConditionSetting_Click(object sender, System.EventArgs e)
		{
			Model.ShowAnalysisConditionDialog();
		}


		private void RightPanel_SizeChanged(object sender, EventArgs e)
		{
			View.HelperContainer.Height = View.RightPanel.Height / 2;
		}




		public void ChartRedrawChanceEvent(object sender, EventArgs e)
		{
			Model.DrawChart();
		}




		void MouseMoveOnChart(object sender, ChartMouseMoveEventArgs e) 
		{
			View.DetailPanel.Draw(e.DataIndex);
		}

		private void IndexChartRedrawEvent(object sender, EventArgs e)
		{
			// Skips drawing until the index builder holds data, that is, until a chart has been
			// drawn once.
			if(_indexChartBuilder.DratanorData != null) 
				Model.DrawIndexChart();
		}

		/// <summary>
		/// The list is refilled for the new span before the redraw, so the chart uses a date from
		/// the new list.
		/// </summary>
		private void MarketDateList_SelectedSpanChanged(object sender, DateSpan span)
		{
			//日付リストを、スパンする変更する
			SetMarketDateList(span);

			//チャート更新
			Model.DrawChart();


		}

		void MainChart_MouseDown(object sender, MouseEventArgs e)
		{
			// Recorded on every button, so GetStockRecordAtMousePoint works for right-clicks too.
			_mouseDownX = e.X;
		}
		
		private void MarketDateList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A scroll sets the list index, which lands here: the bar takes the same value and the
			// chart is redrawn once per scroll step.
			View.ChartScrollBar.Value = View.MarketDateList.SelectedIndex;
			//チャート更新
			Model.DrawChart();
		}

		#endregion

		#region Control event handlers
		void Control_MouseLeave(object sender, EventArgs e)
		{
			//メッセージを消す
			MainForm.HintLabel.Text = string.Empty;
		}

		void Control_MouseEnter(object sender, EventArgs e)
		{
			ShowStatusMessageOnMouseEnter(sender);
		}

		/// <summary>
		/// Flags are tested with bitwise AND; if both are set, only the "no earlier brand" case is
		/// handled.
		/// </summary>
		void BrandTextBox_NotifyHasNoMoreBrandException(object sender, BrandAttribute att)
		{

			//これ以上前の銘柄はありません
			if((att&BrandAttribute.NoMoreBrandBefore) != 0) 
			{
				// At the start of the list only a notice is shown; at the end the user may wrap
				// around to the default brand.
				MessageBoxService.ShowInfomationMessage(View,
					"これ以上前の銘柄はありません。");
			}
			//これ以上後の銘柄はありません
			else if((att&BrandAttribute.NoMoreBrandAfter) != 0) 
			{
				//最初の銘柄に戻りますか
				if(MessageBoxService.ShowYesNoMessage(View,
					"これ以降の銘柄はありません。最初の銘柄に戻りますか?") == DialogResult.Yes) {
					View.BrandTextBox.SelectedBrand = View.BrandTextBox.GetDefaultBrand();
				}
			}
		}

		private void ChartScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Works because SetMarketDateList maps scroll values 0..Count-1 onto list indexes.
			View.MarketDateList.SelectedIndex = e.NewValue;
		}

		private void View_Resize(object sender, EventArgs e)
		{
		
			// Only the first Resize before an idle pass subscribes to Idle; later ones are ignored
			// until that pass runs.
			if(!_isResizing) 
			{
				_isResizing = true;
				Application.Idle += new EventHandler(Application_Idle);
			}
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			// Unsubscribes first, so the layout update runs once per burst of resizes.
			_isResizing = false;
			Application.Idle -= new EventHandler(Application_Idle);

			ResetChartPanelSize();
		}


		#endregion

		void ResetChartPanelSize() 
		{
			// The index chart gets 35% of the chart panel height, e.g. 600 px gives 210; a hidden
			// index chart is left unchanged.
			if(View.IndexChart.Visible)
				View.IndexChart.Height = (int)(View.ChartPanel.Height * 0.35);
		}

		void SelectedBrandChanged(object sender, Brand brand)
		{
			Model.DrawChart();
		}

		//メニューで最新のデータの銘柄を選択したときのイベント
		public void ChartRedrawChanceEventWithNewData(object sender, EventArgs e)
		{
			//ファクトリークリア
			Model.DratanorDataFactory.ClearCache();
			// The cache is cleared first so the redraw loads data from the factory rather than
			// reusing cached data.
			Model.DrawChart();
		}

		//特別設定情報が変更されたら
		void SystemSetting_Changed(object sender, EventArgs e)
		{
			Model.ApplyNewSystemSetting();
		}

		void View_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

			// Shows a small borderless wait window while the model saves config, then disposes it.
			TabControler.ShowChartTab();
			using(Form frm = new Form()) 
			{
				frm.Width = 240;
				frm.Height = 50;
				frm.StartPosition = FormStartPosition.CenterScreen;
				frm.FormBorderStyle = FormBorderStyle.None;

				Label label = new Label();
				label.Dock = DockStyle.Fill;
				label.TextAlign = ContentAlignment.MiddleCenter;
				label.Text = "設定を保存しています...\r\nしばらくお待ちください...";
				
				frm.ShowInTaskbar = false;
				frm.Controls.Add(label);

				// Refresh paints the label right away, since the blocking save below runs before
				// the message loop could paint it.
				frm.Show();
				frm.Refresh();
				
				// The close is never cancelled here; this only saves before the form goes away.
				Model.SaveConfigData();
			}

		}

		void StockDataFactory_CacheCleared(object sender, EventArgs e)
		{
			// Reloads dates for the year ending today before redrawing, so the chart picks from
			// the rebuilt list.
			SetMarketDateList(new DateSpan(DateTime.Today.AddYears(-1), DateTime.Today));
			Model.DrawChart();
		}

		void MainChart_MouseMoveOnChart(object sender, ChartMouseMoveEventArgs e)
		{
			View.DetailPanel.Draw(e.DataIndex);
		}

		//リストコントロールやほかのものから選択された銘柄銘柄コードが選ばれた場合に呼ばれる
		//リストコントロール、
		public void SelectedBrandRowChanged(object sender, string brandID)
		{

			//なにも選択されていないとき
			if(brandID == null || brandID.Length == 0) return;
			// Unlike SetStartUpBrand, a failed lookup shows an error and keeps the current brand
			// instead of falling back to the default.
			try 
			{
				View.BrandTextBox.SelectedBrand = View.BrandTextBox.FindByID(brandID);
			}
			catch(Exception ex) 
			{
				MessageBoxService.ShowErrorMessage(View,ex);
			}
		}

		public void BrandList_SelectedBrandChanged(object sender, Brand brand) 
		{
			// Assigning the brand box's selection reuses the same path as typing a code in it.
			View.BrandTextBox.SelectedBrand = brand;
		}

		void BrandText_OnException(object sender, Exception ex)
		{
			MessageBoxService.ShowErrorMessage(View,ex);
		}

		void NotifyBalloonClick(object sender, EventArgs e)
		{
			NotifyIcon icon = sender as NotifyIcon;
			if(icon == null) return;

			// Only a NotifyMessageType tag triggers an action; a data update restarts the chart,
			// and other tags do nothing.
			if(icon.Tag is NotifyMessageType) 
			{
				switch((NotifyMessageType)icon.Tag) 
				{
					case NotifyMessageType.MailMagazine:
						Model.ShowMailMagazineWeb();
						break;
					case NotifyMessageType.DataUpdated:
						Restart();
						break;
				}
			}

			// Hidden after any click from a NotifyIcon, whether or not its tag led to an action.
			MainForm.NotifyIcon.Visible = false;
		}

		void ManualLineCheckBox_CheckedChanged(object sender, EventArgs e)
		{
		}
	}
}

/*
 * Builds the fixed layout of the main stock chart screen and hands its child controls out through
 * read-only properties, so the hosting code wires data and events to them directly.
 * InitializeComponent creates three areas: a top bar of pickers and a user-line check box, a right
 * panel behind a splitter, and a chart panel holding the price chart, scroll bar, a second
 * splitter and the index chart. The detail, bottom-menu and helper-container fields are not
 * created by InitializeComponent. They stay null until a caller assigns them through the matching
 * properties, which ignore null. Close closes the hosting form, if there is one.
 */
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor.Chart;
using jp.co.lordario.Dratanor.Controls;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>
	/// DRATANOR アプリケーション用の標準的な株価チャートを表示するユーザーコントロールを提供します。
	/// </summary>
	public class MainChartControl : System.Windows.Forms.UserControl
	{
		#region フィールド定義
		/// <summary>
		/// コンポーネントを格納する
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ボトムパネル
		/// </summary>
		private jp.co.lordario.Dratanor.App.Core.Controls.BottomMenuPanel _pnlBottom;
		
		/// <summary>
		/// 右下詳細パネル
		/// </summary>
		private jp.co.lordario.Dratanor.App.Core.Controls.DetailDataInfoPanel pnlDetail;
		
		/// <summary>
		/// 条件コンボボックス
		/// </summary>
		private jp.co.lordario.Dratanor.Controls.AnalyzerComboBox cmbAnalyzers;
		
		/// <summary>
		/// 株価チャート
		/// </summary>
		private jp.co.lordario.Dratanor.Controls.DratanorChartBox _chart;

		/// <summary>
		/// 指標チャート
		/// </summary>
		private jp.co.lordario.Dratanor.Controls.DratanorChartBox _indexChart;

		/// <summary>
		/// 期間コンボボックス
		/// </summary>
		private jp.co.lordario.Stock.UI.ChartSpanComboBox_v2 cmbSpan;

		/// <summary>
		/// 上部パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlTop;

		/// <summary>
		/// ユーザーラインを表示ボックス
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1;

		/// <summary>
		/// データ種別コンボボックス
		/// </summary>
		private jp.co.lordario.Stock.UI.StockDataTypeComboBox cmbDataType;

		/// <summary>
		/// 銘柄テキストボックス
		/// </summary>
		private jp.co.lordario.Stock.UI.BrandTextBox txtBrand;

		/// <summary>
		/// 日付コンボボックス
		/// </summary>
		private jp.co.lordario.Stock.UI.MarketDateComboBox cmbDate;

		/// <summary>
		/// チャートコンテナー
		/// </summary>
		private System.Windows.Forms.Panel pnlChart;

		/// <summary>
		/// スクロールバー
		/// </summary>
		private System.Windows.Forms.HScrollBar scChart;

		/// <summary>
		/// スプリッター(下)
		/// </summary>
		private System.Windows.Forms.Splitter splitterBottom;

		/// <summary>
		/// パネル(右)
		/// </summary>
		private System.Windows.Forms.Panel pnlRight;

		/// <summary>
		/// スプリッター(右)を提供します
		/// </summary>
		private System.Windows.Forms.Splitter splitterRight;

		/// <summary>
		/// ヘルパーコントロールコンテナー
		/// </summary>
		private jp.co.lordario.Dratanor.App.Core.Controls.HelperControlContainer _helperContainer;
		#endregion

		/// <summary>
		/// MainChartControl クラスのデフォルトのインスタンスを初期化します。
		/// </summary>
		public MainChartControl()
		{
			// Creates and lays out every child control; until it returns, each getter backed by a
			// designer field would return null, so no property access may be placed ahead of it.
			InitializeComponent();
		}

		#region ComponentDesigner の生成したコード
		/// <summary>
		/// 使用しているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when reached through Dispose() and false from the finalizer; the
			// component container is released only in the first case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs on both paths so the base UserControl can dispose its child controls and window
			// handle.
			base.Dispose( disposing );
		}
		#endregion

		#region パブリック・プロパティ
		/// <summary>
		/// 銘柄を入力するテキストボックスを取得します。
		/// </summary>
		public jp.co.lordario.Stock.UI.BrandTextBox BrandTextBox
		{
			get { return txtBrand; }
		}

		/// <summary>
		/// 日足、週足と言ったデータ期間の種別を示す文字を表示するコンボボックスを取得します。
		/// </summary>
		public jp.co.lordario.Stock.UI.StockDataTypeComboBox DataTypeList
		{
			get { return cmbDataType; }
		}

		/// <summary>
		/// 銘柄の市場が提供している日付の一覧を表示するコンボボックスを取得します。
		/// </summary>
		public jp.co.lordario.Stock.UI.MarketDateComboBox MarketDateList
		{
			// Starts disabled, with EnableChangeSpan off, and lists up to 30 entries in its
			// drop-down.
			get { return cmbDate; }
		}

		/// <summary>
		/// チャートに表示するデータの表示レンジを選択するコンボボックスを取得します。
		/// </summary>
		public jp.co.lordario.Stock.UI.ChartSpanComboBox_v2 ChartSpanList
		{
			get{ return cmbSpan; }
		}

		/// <summary>
		/// 銘柄検索の条件となる条件式を選択するコンボボックスを取得します。
		/// </summary>
		public jp.co.lordario.Dratanor.Controls.AnalyzerComboBox ConditionList
		{
			get { return cmbAnalyzers; }
		}

		/// <summary>
		/// 株価情報を表示するチャートコントロール領域を取得します。 チャートに表示する情報は <see cref="jp.co.lordario.Dratanor.Chart.IDratanorChartBuilder" /> オブジェクトによって作成されます。
		/// </summary>
		public jp.co.lordario.Dratanor.Controls.DratanorChartBox MainChart
		{
			// Starts with Builder null, Enabled false and AutoPaint off; docked Fill, it gets
			// whatever height the bottom-docked scroll bar, splitter and index chart leave.
			get { return _chart; }
		}

		/// <summary>
		/// 指標情報を表示するチャートコントロール領域を取得します。 チャートに表示する情報は <see cref="jp.co.lordario.Dratanor.Chart.IDratanorChartBuilder" /> オブジェクトによって作成されます。
		/// </summary>
		public jp.co.lordario.Dratanor.Controls.DratanorChartBox IndexChart
		{
			// Starts with the same settings as MainChart but docked Bottom at 136 pixels; dragging
			// ChartSplitter changes that height.
			get { return _indexChart; }
		}

		/// <summary>
		/// 詳細情報を表示するユーザーコントロールが格納するパネル( <see cref="System.Windows.Forms.Panel" /> )を取得します。
		/// </summary>
		public System.Windows.Forms.Panel RightPanel
		{
			get{ return pnlRight; }
		}
		
		/// <summary>
		/// 詳細情報を表示するユーザーコントロールを取得または設定します。
		/// </summary>
		public jp.co.lordario.Dratanor.App.Core.Controls.DetailDataInfoPanel DetailPanel
		{
			// A null value is ignored and the previous panel stays; the setter only stores the
			// reference and adds it to no container.
			set{ if(value != null){ pnlDetail = value; } }
			get{ return pnlDetail; }
		}

		/// <summary>
		/// チャートを表示するパネルを取得します。
		/// 指標チャートと株価チャートが同時に表示される親パネルです。
		/// </summary>
		public System.Windows.Forms.Panel ChartPanel
		{
			// WinForms docks the last-added child first, so in the 658x600 panel the index chart
			// takes y 464-600, the splitter 461-464, the scroll bar 444-461, and the main chart
			// fills 0-444; changing the Controls.Add order in InitializeComponent reorders these
			// bands.
			get{ return pnlChart; }
		}

		/// <summary>
		/// ボトムパネルに表示する、ボタンやメニューを配置するユーザーコントロールを取得または設定します。
		/// </summary>
		public jp.co.lordario.Dratanor.App.Core.Controls.BottomMenuPanel BottomMenuPanel
		{
			// Same null-ignoring rule as DetailPanel; the field starts null.
			set{ if(value != null){ _pnlBottom = value; } }
			get{ return _pnlBottom; }
		}

		/// <summary>
		/// ヘルパーコントロールを格納するコンテナを取得または設定します。
		/// </summary>
		public jp.co.lordario.Dratanor.App.Core.Controls.HelperControlContainer HelperContainer
		{
			set{ if(value != null){ _helperContainer = value; } }
			get{ return _helperContainer; }
		}

		/// <summary>
		/// チャートを横にスクロールするスクロールバーを取得します。
		/// </summary>
		public System.Windows.Forms.ScrollBar ChartScrollBar
		{
			get{ return this.scChart; }
		}

		/// <summary>
		/// メインチャートと指標チャート間をドラッグして、チャートの領域を調整するスプリッターを取得します。
		/// </summary>
		public System.Windows.Forms.Splitter ChartSplitter
		{
			get{ return this.splitterBottom; }
		}

		/// <summary>
		/// 右パネルとメインチャート間をドラッグして、右パネルの領域を調整するスプリッターを取得します。
		/// </summary>
		public System.Windows.Forms.Splitter RightPanelSplitter
		{
			// MinSize keeps the right panel at least 180 pixels wide and MinExtra leaves at least
			// 200 to the chart panel; at the designed 856 width the splitter sits at x 658 and the
			// 195-wide right panel at 661.
			get{ return this.splitterRight; }
		}

		/// <summary>
		/// ユーザー・ラインの表示を制御するチェックボックスを取得します。
		/// </summary>
		public System.Windows.Forms.CheckBox ManualLineCheckBox
		{
			get{ return this.checkBox1; }
		}

		/// <summary>
		/// 上部パネルを取得します。
		/// 上部パネルには銘柄を検索するテキストボックスなどがあります。
		/// </summary>
		public System.Windows.Forms.Panel TopPanel
		{
			// Docked Top at 32 pixels, so the right and chart panels start at y 32; its pickers
			// sit at fixed x positions and do not move when the control is resized.
			get{ return this.pnlTop; }
		}
		#endregion

		#region InitializeComponent()
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.cmbAnalyzers = new jp.co.lordario.Dratanor.Controls.AnalyzerComboBox();
			this._chart = new jp.co.lordario.Dratanor.Controls.DratanorChartBox();
			this._indexChart = new jp.co.lordario.Dratanor.Controls.DratanorChartBox();
			this.cmbSpan = new jp.co.lordario.Stock.UI.ChartSpanComboBox_v2();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.cmbDataType = new jp.co.lordario.Stock.UI.StockDataTypeComboBox();
			this.txtBrand = new jp.co.lordario.Stock.UI.BrandTextBox();
			this.cmbDate = new jp.co.lordario.Stock.UI.MarketDateComboBox();
			this.pnlChart = new System.Windows.Forms.Panel();
			this.scChart = new System.Windows.Forms.HScrollBar();
			this.splitterBottom = new System.Windows.Forms.Splitter();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.splitterRight = new System.Windows.Forms.Splitter();
			this.pnlTop.SuspendLayout();
			this.pnlChart.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbAnalyzers
			// 
			this.cmbAnalyzers.Analyzers = null;
			this.cmbAnalyzers.DisplayMember = "Name";
			this.cmbAnalyzers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAnalyzers.ItemHeight = 12;
			this.cmbAnalyzers.Location = new System.Drawing.Point(488, 8);
			this.cmbAnalyzers.Name = "cmbAnalyzers";
			this.cmbAnalyzers.SelectedItem = null;
			this.cmbAnalyzers.Size = new System.Drawing.Size(144, 20);
			this.cmbAnalyzers.TabIndex = 7;
			this.cmbAnalyzers.VisibleEditableItem = false;
			// 
			// _chart
			// 
			this._chart.AutoPaint = false;
			this._chart.BackColor = System.Drawing.Color.White;
			this._chart.Builder = null;
			this._chart.Cursor = System.Windows.Forms.Cursors.Cross;
			this._chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this._chart.Enabled = false;
			this._chart.ForeColor = System.Drawing.Color.Silver;
			this._chart.Location = new System.Drawing.Point(0, 0);
			this._chart.Name = "_chart";
			this._chart.Size = new System.Drawing.Size(658, 444);
			this._chart.TabIndex = 3;
			this._chart.TabStop = false;
			this._chart.ToolTipTextFormat = "###,###";
			this._chart.ToolTipVisible = true;
			// 
			// _indexChart
			// 
			this._indexChart.AutoPaint = false;
			this._indexChart.BackColor = System.Drawing.Color.White;
			this._indexChart.Builder = null;
			this._indexChart.Cursor = System.Windows.Forms.Cursors.Cross;
			this._indexChart.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._indexChart.Enabled = false;
			this._indexChart.ForeColor = System.Drawing.Color.Silver;
			this._indexChart.Location = new System.Drawing.Point(0, 464);
			this._indexChart.Name = "_indexChart";
			this._indexChart.Size = new System.Drawing.Size(658, 136);
			this._indexChart.TabIndex = 4;
			this._indexChart.TabStop = false;
			this._indexChart.ToolTipTextFormat = "###,###";
			this._indexChart.ToolTipVisible = true;
			// 
			// cmbSpan
			// 
			this.cmbSpan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSpan.ItemHeight = 12;
			this.cmbSpan.Location = new System.Drawing.Point(424, 8);
			this.cmbSpan.Name = "cmbSpan";
			this.cmbSpan.Size = new System.Drawing.Size(64, 20);
			this.cmbSpan.TabIndex = 5;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.checkBox1);
			this.pnlTop.Controls.Add(this.cmbAnalyzers);
			this.pnlTop.Controls.Add(this.cmbDataType);
			this.pnlTop.Controls.Add(this.txtBrand);
			this.pnlTop.Controls.Add(this.cmbDate);
			this.pnlTop.Controls.Add(this.cmbSpan);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(856, 32);
			this.pnlTop.TabIndex = 18;
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox1.Location = new System.Drawing.Point(640, 5);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 8;
			this.checkBox1.Text = "ユーザー・ライン";
			// 
			// cmbDataType
			// 
			this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDataType.ItemHeight = 12;
			this.cmbDataType.Location = new System.Drawing.Point(200, 8);
			this.cmbDataType.Name = "cmbDataType";
			this.cmbDataType.SelectedDataType = null;
			this.cmbDataType.Size = new System.Drawing.Size(104, 20);
			this.cmbDataType.TabIndex = 1;
			// 
			// txtBrand
			// 
			this.txtBrand.BrandDictionary = null;
			this.txtBrand.Location = new System.Drawing.Point(8, 8);
			this.txtBrand.Name = "txtBrand";
			this.txtBrand.SelectedBrand = null;
			this.txtBrand.Size = new System.Drawing.Size(192, 19);
			this.txtBrand.TabIndex = 0;
			this.txtBrand.Text = "";
			this.txtBrand.UseHistory = false;
			this.txtBrand.UseSelectDialog = true;
			// 
			// cmbDate
			// 
			this.cmbDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDate.EnableChangeSpan = false;
			this.cmbDate.Enabled = false;
			this.cmbDate.ItemHeight = 12;
			this.cmbDate.Location = new System.Drawing.Point(304, 8);
			this.cmbDate.MaxDropDownItems = 30;
			this.cmbDate.Name = "cmbDate";
			this.cmbDate.Size = new System.Drawing.Size(121, 20);
			this.cmbDate.TabIndex = 2;
			// 
			// pnlChart
			// 
			this.pnlChart.Controls.Add(this._chart);
			this.pnlChart.Controls.Add(this.scChart);
			this.pnlChart.Controls.Add(this.splitterBottom);
			this.pnlChart.Controls.Add(this._indexChart);
			this.pnlChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlChart.ForeColor = System.Drawing.Color.Silver;
			this.pnlChart.Location = new System.Drawing.Point(0, 32);
			this.pnlChart.Name = "pnlChart";
			this.pnlChart.Size = new System.Drawing.Size(658, 600);
			this.pnlChart.TabIndex = 19;
			// 
			// scChart
			// 
			this.scChart.Cursor = System.Windows.Forms.Cursors.Hand;
			this.scChart.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.scChart.ForeColor = System.Drawing.Color.Silver;
			this.scChart.LargeChange = 20;
			this.scChart.Location = new System.Drawing.Point(0, 444);
			this.scChart.Name = "scChart";
			this.scChart.Size = new System.Drawing.Size(658, 17);
			this.scChart.TabIndex = 5;
			// 
			// splitterBottom
			// 
			this.splitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterBottom.Location = new System.Drawing.Point(0, 461);
			this.splitterBottom.Name = "splitterBottom";
			this.splitterBottom.Size = new System.Drawing.Size(658, 3);
			this.splitterBottom.TabIndex = 2;
			this.splitterBottom.TabStop = false;
			// 
			// pnlRight
			// 
			this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRight.Location = new System.Drawing.Point(661, 32);
			this.pnlRight.Name = "pnlRight";
			this.pnlRight.Size = new System.Drawing.Size(195, 600);
			this.pnlRight.TabIndex = 21;
			// 
			// splitterRight
			// 
			this.splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterRight.Location = new System.Drawing.Point(658, 32);
			this.splitterRight.MinExtra = 200;
			this.splitterRight.MinSize = 180;
			this.splitterRight.Name = "splitterRight";
			this.splitterRight.Size = new System.Drawing.Size(3, 600);
			this.splitterRight.TabIndex = 17;
			this.splitterRight.TabStop = false;
			// 
			// MainChartControl
			// 
			this.Controls.Add(this.pnlChart);
			this.Controls.Add(this.splitterRight);
			this.Controls.Add(this.pnlRight);
			this.Controls.Add(this.pnlTop);
			this.Name = "MainChartControl";
			this.Size = new System.Drawing.Size(856, 632);
			this.pnlTop.ResumeLayout(false);
			this.pnlChart.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region パブリック・メソッド
		/// <summary>
		/// フォームを閉じます。
		/// 親フォームの Close() メソッドを呼び出すことによって実装されています。
		/// </summary>
		public void Close()
		{
			// ParentForm is null when the control is not hosted in a form, and then nothing
			// happens.
			System.Windows.Forms.Form parentForm = this.ParentForm;
			if(parentForm != null){ parentForm.Close(); }
		}
		#endregion
	}
}

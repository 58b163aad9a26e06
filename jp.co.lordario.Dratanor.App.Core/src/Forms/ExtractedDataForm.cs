using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using jp.co.lordario;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.App.Core.Print;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// ExtractedDataForm の概要の説明です。
	/// </summary>
	public class ExtractedDataForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgData;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private jp.co.lordario.Stock.UI.MarketDateComboBox cmbDate1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblClosePrice;
		private System.Windows.Forms.Label lblBeforeRate;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.Label lblGFluc;
		private System.Windows.Forms.Label lblMDays;
		private System.Windows.Forms.Label lblMRnF;
		private System.Windows.Forms.Label lblLDiss;
		private System.Windows.Forms.Label lblSBrisk;
		private System.Windows.Forms.Label lblMBrisk;
		private System.Windows.Forms.Label lblMDiss;
		private System.Windows.Forms.GroupBox gbDetail;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mItemPrint;
		private System.Windows.Forms.MenuItem mItemClose;
		private DratanorExtractedDataSet _ds = null;
		private System.Windows.Forms.DataGridTableStyle tblStyle;
		private jp.co.lordario.Dratanor.Controls.AnalyzerComboBox cmbAnalyzers;
		private System.Windows.Forms.MenuItem miOpen;

		public event SelectedBrandRowChangeEventHandler SelectedRowChanged;
		private IDratanorDataFactory _fac;

		/// <summary>
		/// This constructor runs only the designer setup. It leaves _fac null and skips Init.
		/// </summary>
		public ExtractedDataForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}


		/// <summary>
		/// The factory is required. Init loads the dates, strategies and the first data set through
		/// it.
		/// </summary>
		public ExtractedDataForm(IDratanorDataFactory fac)
			: this()
		{
			if(fac == null)
				throw new ArgumentNullException("fac");
			_fac = fac;
			this.Init();
		}

		/// <summary>
		/// 使われているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void Init()
		{
			this.SetDateList();
			this.SetAnalysisNameList();

			// Handlers are attached only after both lists are filled, so filling them does not
			// trigger a reload before Init's own load below.
			this.cmbDate1.SelectedIndexChanged += new EventHandler(cmbDate_SelectedIndexChanged);
			this.cmbAnalyzers.SelectedIndexChanged += new EventHandler(cmbAnalysis_SelectedIndexChanged);
			this.dgData.Paint += new PaintEventHandler(dgData_Paint);
			this.dgData.DoubleClick += new EventHandler(dgData_DoubleClick);

			// With no dates, nothing is loaded and _ds stays null. Later handlers must allow for
			// that.
			if(this.cmbDate1.Items.Count > 0)
			{
				this.SetExtractedData();
				this.ShowDataSheet();
			}
		}

		private void SetDateList()
		{
			DateTime[] dates = _fac.ExtractedDataManager.GetDateList(100);
			// An empty date list leaves the combo box untouched.
			if(dates.Length  == 0)
				return;
			cmbDate1.SetDateList(dates);
		}

		private DateSpan GetSelectedDataSpan()
		{
			// The span starts and ends on the same selected market date, so only one day is
			// loaded.
			return new DateSpan(cmbDate1.SelectedDate, cmbDate1.SelectedDate);
		}
		
		private void SetExtractedData()
		{
			// The previous data set is disposed before it is replaced, since it is owned only by
			// this form.
			if(_ds != null)
			{
				_ds.Dispose();
			}

			_ds = _fac.ExtractedDataManager.GetExtractedDataSet(GetSelectedDataSpan());
		}

		private void SetExtractedData(string fileName)
		{
			// The file is read first, so a file that cannot be read leaves the old data set in use.
			DratanorExtractedDataSet ds = new DratanorExtractedDataSet();
			ds.ReadXml(fileName);
			if(_ds != null)
			{
				_ds.Dispose();
			}
			_ds = ds;
		}

		private void ShowDataSheet()
		{
			// A null or empty result only shows an information message. The grid and labels keep
			// whatever they were bound to before.
			if(_ds == null || _ds.ExtractData.Count == 0)
			{
				MessageBoxService.ShowInfomationMessage(
					this, 
					string.Format("{0:yyyy/MM/dd} に{1} の条件に合格した銘柄は" +
					"ありません。", cmbDate1.SelectedDate, cmbAnalyzers.SelectedItem));
				return;
			}

			this.SetDetailLabelDataBind();

			this.dgData.DataSource = _ds.ExtractData;
			

			_ds.ExtractData.DefaultView.RowFilter = string.Format("AnalysisName='{0}'", 
				cmbAnalyzers.SelectedItem.Name);
			_ds.ExtractData.DefaultView.Sort = "BrandID ASC";
			// Binding Tag to BrandID makes dgData.Tag follow the current row of ExtractData. The
			// double-click handler reads the brand from it.
			this.dgData.DataBindings.Clear();
			this.dgData.DataBindings.Add("Tag", _ds.ExtractData, "BrandID");
		}
		
		/**********************************************************************/
		#region ﾃﾞｨﾃｰﾙ表示なのでﾊﾟﾈﾙ表示部更新
		/// <summary>
		/// 抽出データを詳細表示のラベルにバインドします。
		/// </summary>
		private void SetDetailLabelDataBind()
		{
			// Each reload brings a new data set. A second "Text" binding on the same label would
			// throw, so the old bindings must go first.
			this.lblClosePrice.DataBindings.Clear();
			this.lblBeforeRate.DataBindings.Clear();
			this.lblVolume.DataBindings.Clear();
			this.lblGFluc.DataBindings.Clear();
			this.lblMDays.DataBindings.Clear();
			this.lblMRnF.DataBindings.Clear();
			this.lblMDiss.DataBindings.Clear();
			this.lblLDiss.DataBindings.Clear();
			this.lblSBrisk.DataBindings.Clear();
			this.lblMBrisk.DataBindings.Clear();

			this.lblClosePrice.DataBindings.Add("Text", this._ds.ExtractData, "ClosePrice");
			this.lblBeforeRate.DataBindings.Add("Text", this._ds.ExtractData, "BeforeRate");
			this.lblVolume.DataBindings.Add("Text", this._ds.ExtractData, "Volume");
			this.lblGFluc.DataBindings.Add("Text", this._ds.ExtractData, "GFluc");
			this.lblMDays.DataBindings.Add("Text", this._ds.ExtractData, "MLineDays");
			this.lblMRnF.DataBindings.Add("Text", this._ds.ExtractData, "MRnF");
			this.lblMDiss.DataBindings.Add("Text", this._ds.ExtractData, "MDiss");
			this.lblLDiss.DataBindings.Add("Text", this._ds.ExtractData, "LDiss");
			this.lblSBrisk.DataBindings.Add("Text", this._ds.ExtractData, "SBrisk");
			this.lblMBrisk.DataBindings.Add("Text", this._ds.ExtractData, "MBrisk");

			// Index 0 is valid only because every binding was cleared above and exactly one "Text"
			// binding was added per label. Handlers attach to the new binding objects, so they
			// never stack across reloads.
			this.lblClosePrice.DataBindings[0].Format += new ConvertEventHandler(StockPriceLabelFormat);
			this.lblVolume.DataBindings[0].Format += new ConvertEventHandler(StockPriceLabelFormat);
			this.lblBeforeRate.DataBindings[0].Format += new ConvertEventHandler(PercentLabelFormat);
			this.lblGFluc.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
			this.lblMRnF.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
			this.lblMDiss.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
			this.lblLDiss.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
			this.lblSBrisk.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
			this.lblMBrisk.DataBindings[0].Format += new ConvertEventHandler(IndexDataLabelFormat);
		}
		#endregion

		#region 分析名表示のセット

		private void SetAnalysisNameList()
		{
			this.cmbAnalyzers.VisibleEditableItem = true;
			this.cmbAnalyzers.Analyzers = _fac.ConfigManager.GetAnalyzers();
		}
		#endregion

		#region 印刷のためのメソッド

		private void Print()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				ExtractedDataHtmlWriter htmlwriter = new ExtractedDataHtmlWriter();
				// SelectedItem must be non-null here. Otherwise the exception is reported through
				// the catch below.
				htmlwriter.WriteHtml(this._ds, this.cmbAnalyzers.SelectedItem.Name, true);
			}
			catch(Exception e)
			{
				// The cursor is restored before the message box so that the box does not show a
				// wait cursor. The finally block resets it again on every path.
				this.Cursor = Cursors.Default;
				MessageBoxService.ShowErrorMessage(this, e);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region インポートメソッド
		private void OpenFromFile(string fileName)
		{
			this.SetExtractedData(fileName);
			ShowDataSheet();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.dgData = new System.Windows.Forms.DataGrid();
            this.tblStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.cmbDate1 = new jp.co.lordario.Stock.UI.MarketDateComboBox();
            this.gbDetail = new System.Windows.Forms.GroupBox();
            this.lblClosePrice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblBeforeRate = new System.Windows.Forms.Label();
            this.lblVolume = new System.Windows.Forms.Label();
            this.lblGFluc = new System.Windows.Forms.Label();
            this.lblMDays = new System.Windows.Forms.Label();
            this.lblMRnF = new System.Windows.Forms.Label();
            this.lblMDiss = new System.Windows.Forms.Label();
            this.lblLDiss = new System.Windows.Forms.Label();
            this.lblSBrisk = new System.Windows.Forms.Label();
            this.lblMBrisk = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mItemPrint = new System.Windows.Forms.MenuItem();
            this.mItemClose = new System.Windows.Forms.MenuItem();
            this.cmbAnalyzers = new jp.co.lordario.Dratanor.Controls.AnalyzerComboBox();
            this.miOpen = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.gbDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgData
            // 
            this.dgData.AlternatingBackColor = System.Drawing.Color.LightGray;
            this.dgData.BackColor = System.Drawing.Color.DarkGray;
            this.dgData.BackgroundColor = System.Drawing.Color.White;
            this.dgData.CaptionBackColor = System.Drawing.Color.White;
            this.dgData.CaptionFont = new System.Drawing.Font("Verdana", 10F);
            this.dgData.CaptionForeColor = System.Drawing.Color.Navy;
            this.dgData.CaptionText = "自在戦略 抽出銘柄";
            this.dgData.DataMember = "ExtractData";
            this.dgData.ForeColor = System.Drawing.Color.Black;
            this.dgData.GridLineColor = System.Drawing.Color.Black;
            this.dgData.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.dgData.HeaderBackColor = System.Drawing.Color.Silver;
            this.dgData.HeaderForeColor = System.Drawing.Color.Black;
            this.dgData.LinkColor = System.Drawing.Color.Navy;
            this.dgData.Location = new System.Drawing.Point(8, 32);
            this.dgData.Name = "dgData";
            this.dgData.ParentRowsBackColor = System.Drawing.Color.White;
            this.dgData.ParentRowsForeColor = System.Drawing.Color.Black;
            this.dgData.ParentRowsVisible = false;
            this.dgData.ReadOnly = true;
            this.dgData.SelectionBackColor = System.Drawing.Color.Navy;
            this.dgData.SelectionForeColor = System.Drawing.Color.White;
            this.dgData.Size = new System.Drawing.Size(392, 280);
            this.dgData.TabIndex = 0;
            this.dgData.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.tblStyle});
            // 
            // tblStyle
            // 
            this.tblStyle.AlternatingBackColor = System.Drawing.SystemColors.Info;
            this.tblStyle.DataGrid = this.dgData;
            this.tblStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3,
            this.dataGridTextBoxColumn4});
            this.tblStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.tblStyle.MappingName = "ExtractData";
            this.tblStyle.ReadOnly = true;
            this.tblStyle.RowHeadersVisible = false;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "yyyy/MM/dd";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "日付";
            this.dataGridTextBoxColumn1.MappingName = "MarketDate";
            this.dataGridTextBoxColumn1.Width = 75;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "コード";
            this.dataGridTextBoxColumn2.MappingName = "BrandCode";
            this.dataGridTextBoxColumn2.Width = 60;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "銘柄";
            this.dataGridTextBoxColumn3.MappingName = "BrandName";
            this.dataGridTextBoxColumn3.Width = 90;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "分析結果";
            this.dataGridTextBoxColumn4.MappingName = "AnalysisResultName";
            this.dataGridTextBoxColumn4.Width = 110;
            // 
            // cmbDate1
            // 
            this.cmbDate1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDate1.Enabled = false;
            this.cmbDate1.Location = new System.Drawing.Point(8, 8);
            this.cmbDate1.Name = "cmbDate1";
            this.cmbDate1.Size = new System.Drawing.Size(121, 20);
            this.cmbDate1.TabIndex = 1;
            // 
            // gbDetail
            // 
            this.gbDetail.Controls.Add(this.lblClosePrice);
            this.gbDetail.Controls.Add(this.label1);
            this.gbDetail.Controls.Add(this.label2);
            this.gbDetail.Controls.Add(this.label3);
            this.gbDetail.Controls.Add(this.label4);
            this.gbDetail.Controls.Add(this.label5);
            this.gbDetail.Controls.Add(this.label6);
            this.gbDetail.Controls.Add(this.label7);
            this.gbDetail.Controls.Add(this.label8);
            this.gbDetail.Controls.Add(this.label9);
            this.gbDetail.Controls.Add(this.label10);
            this.gbDetail.Controls.Add(this.lblBeforeRate);
            this.gbDetail.Controls.Add(this.lblVolume);
            this.gbDetail.Controls.Add(this.lblGFluc);
            this.gbDetail.Controls.Add(this.lblMDays);
            this.gbDetail.Controls.Add(this.lblMRnF);
            this.gbDetail.Controls.Add(this.lblMDiss);
            this.gbDetail.Controls.Add(this.lblLDiss);
            this.gbDetail.Controls.Add(this.lblSBrisk);
            this.gbDetail.Controls.Add(this.lblMBrisk);
            this.gbDetail.Location = new System.Drawing.Point(416, 32);
            this.gbDetail.Name = "gbDetail";
            this.gbDetail.Size = new System.Drawing.Size(184, 280);
            this.gbDetail.TabIndex = 3;
            this.gbDetail.TabStop = false;
            this.gbDetail.Text = "詳細";
            // 
            // lblClosePrice
            // 
            this.lblClosePrice.Location = new System.Drawing.Point(88, 24);
            this.lblClosePrice.Name = "lblClosePrice";
            this.lblClosePrice.Size = new System.Drawing.Size(80, 15);
            this.lblClosePrice.TabIndex = 1;
            this.lblClosePrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(48, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "終値";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(35, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "前日比";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(35, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "出来高";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(23, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "総変動率";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(12, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "Mライン日数";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(26, 144);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "M騰落度";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(26, 168);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "M乖離度";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(29, 192);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 15);
            this.label8.TabIndex = 0;
            this.label8.Text = "L乖離度";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(28, 216);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 15);
            this.label9.TabIndex = 0;
            this.label9.Text = "S活性度";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(26, 240);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 15);
            this.label10.TabIndex = 0;
            this.label10.Text = "M活性度";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBeforeRate
            // 
            this.lblBeforeRate.Location = new System.Drawing.Point(88, 48);
            this.lblBeforeRate.Name = "lblBeforeRate";
            this.lblBeforeRate.Size = new System.Drawing.Size(80, 15);
            this.lblBeforeRate.TabIndex = 1;
            this.lblBeforeRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblVolume
            // 
            this.lblVolume.Location = new System.Drawing.Point(88, 72);
            this.lblVolume.Name = "lblVolume";
            this.lblVolume.Size = new System.Drawing.Size(80, 15);
            this.lblVolume.TabIndex = 1;
            this.lblVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGFluc
            // 
            this.lblGFluc.Location = new System.Drawing.Point(88, 96);
            this.lblGFluc.Name = "lblGFluc";
            this.lblGFluc.Size = new System.Drawing.Size(80, 15);
            this.lblGFluc.TabIndex = 1;
            this.lblGFluc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMDays
            // 
            this.lblMDays.Location = new System.Drawing.Point(88, 120);
            this.lblMDays.Name = "lblMDays";
            this.lblMDays.Size = new System.Drawing.Size(80, 15);
            this.lblMDays.TabIndex = 1;
            this.lblMDays.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMRnF
            // 
            this.lblMRnF.Location = new System.Drawing.Point(88, 144);
            this.lblMRnF.Name = "lblMRnF";
            this.lblMRnF.Size = new System.Drawing.Size(80, 15);
            this.lblMRnF.TabIndex = 1;
            this.lblMRnF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMDiss
            // 
            this.lblMDiss.Location = new System.Drawing.Point(88, 168);
            this.lblMDiss.Name = "lblMDiss";
            this.lblMDiss.Size = new System.Drawing.Size(80, 15);
            this.lblMDiss.TabIndex = 1;
            this.lblMDiss.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLDiss
            // 
            this.lblLDiss.Location = new System.Drawing.Point(88, 192);
            this.lblLDiss.Name = "lblLDiss";
            this.lblLDiss.Size = new System.Drawing.Size(80, 15);
            this.lblLDiss.TabIndex = 1;
            this.lblLDiss.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSBrisk
            // 
            this.lblSBrisk.Location = new System.Drawing.Point(88, 216);
            this.lblSBrisk.Name = "lblSBrisk";
            this.lblSBrisk.Size = new System.Drawing.Size(80, 15);
            this.lblSBrisk.TabIndex = 1;
            this.lblSBrisk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMBrisk
            // 
            this.lblMBrisk.Location = new System.Drawing.Point(88, 240);
            this.lblMBrisk.Name = "lblMBrisk";
            this.lblMBrisk.Size = new System.Drawing.Size(80, 15);
            this.lblMBrisk.TabIndex = 1;
            this.lblMBrisk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miOpen,
            this.mItemPrint,
            this.mItemClose});
            this.menuItem1.Text = "機能(&F)";
            // 
            // mItemPrint
            // 
            this.mItemPrint.Index = 1;
            this.mItemPrint.Text = "印刷(&P)";
            this.mItemPrint.Click += new System.EventHandler(this.mItemPrint_Click);
            // 
            // mItemClose
            // 
            this.mItemClose.Index = 2;
            this.mItemClose.Text = "終了(&X)";
            this.mItemClose.Click += new System.EventHandler(this.mItemClose_Click);
            // 
            // cmbAnalyzers
            // 
            this.cmbAnalyzers.Analyzers = null;
            this.cmbAnalyzers.DisplayMember = "Name";
            this.cmbAnalyzers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnalyzers.Location = new System.Drawing.Point(128, 8);
            this.cmbAnalyzers.Name = "cmbAnalyzers";
            this.cmbAnalyzers.SelectedItem = null;
            this.cmbAnalyzers.Size = new System.Drawing.Size(144, 20);
            this.cmbAnalyzers.TabIndex = 4;
            this.cmbAnalyzers.VisibleEditableItem = false;
            // 
            // miOpen
            // 
            this.miOpen.Index = 0;
            this.miOpen.Text = "開く(&O)";
            this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
            // 
            // ExtractedDataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(616, 324);
            this.Controls.Add(this.cmbAnalyzers);
            this.Controls.Add(this.gbDetail);
            this.Controls.Add(this.cmbDate1);
            this.Controls.Add(this.dgData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "ExtractedDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "抽出銘柄一覧";
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.gbDetail.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ
		private void cmbDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				SetExtractedData();
				ShowDataSheet();
			}
			catch(Exception err)
			{
				MessageBoxService.ShowErrorMessage(this, err);
			}
		}

		private void cmbAnalysis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A change of strategy reloads exactly as a change of date does.
			this.cmbDate_SelectedIndexChanged(sender, e);
		}

		private void dgData_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// Any exception here, including when _ds is still null, is swallowed so that
				// painting never raises an error dialog.
				if(_ds.ExtractData.Count == 0)
					return;
				DataGridCell cell = dgData.CurrentCell;
				// Selecting the current row highlights it as a whole row rather than a single
				// cell. A negative row number means there is no current row.
				if(cell.RowNumber >= 0)
					this.dgData.Select(dgData.CurrentCell.RowNumber);
			}
			catch
			{
			}
		}

		private void dgData_DoubleClick(object sender, System.EventArgs e)
		{
			string brandID = dgData.Tag as string;
			// Nothing is raised when no row is bound or no listener is attached.
			if(brandID != null && this.SelectedRowChanged != null)
			{
				this.SelectedRowChanged(this, brandID, cmbAnalyzers.SelectedItem);
			}
		}

		private void StockPriceLabelFormat(object sender, ConvertEventArgs e)
		{
			// Cast to double, then "N" gives current-culture grouping with two decimals, e.g.
			// 1234.5 -> "1,234.50". Volume uses this too, so it also shows two decimals.
			e.Value = ((double)(e.Value)).ToString("N") ;
		}

		private void IndexDataLabelFormat(object sender, ConvertEventArgs e)
		{
			// The stored value is multiplied by 100 and signed, e.g. 0.0123 -> "+1.23" and -0.05
			// -> "-5.00". Zero shows "0.00" with no sign.
			e.Value = ((double)(e.Value) * 100).ToString("+0.00;-0.00;0.00") ;
		}

		private void PercentLabelFormat(object sender, ConvertEventArgs e)
		{
			// The "%" specifier multiplies by 100 itself, so 0.0123 -> "+1.23%". The value must
			// not be pre-scaled here.
			e.Value =((double)(e.Value)).ToString("+0.00%;-0.00%;0.00%") ;
		}
		#endregion


		private void mItemClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mItemPrint_Click(object sender, System.EventArgs e)
		{
			this.Print();
		}

		private void miOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				using(OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.InitialDirectory = Config.Util.UserDataDirectory;
					dialog.Filter = string.Format("急騰予知抽出結果ファイル(*{0})|*{0}", 
						Config.Util.ExtractedFileExtension);
					if(dialog.ShowDialog(this) == DialogResult.OK)
					{
						this.OpenFromFile(dialog.FileName);
					}
				}
			}
			catch(Exception err)
			{
				MessageBoxService.ShowErrorMessage(this, err);
			}
		}
	}
}

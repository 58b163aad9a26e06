/*
 * Shows a brand's price history as a table in a modal dialog. The user picks a brand, a day, week
 * or month series and an analyzer, and each change reloads the whole list through ShowData.
 * ShowData asks the stock factory for the series ending at the date given to the constructor, and
 * for daily series it also asks the analysis factory for a result per row. Rows are listed newest
 * first. The adjustment menu item's check state is passed into every data request, and resizing
 * the list spreads the columns evenly across it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	public class DataSheetDialog : System.Windows.Forms.Form
	{
		private jp.co.lordario.Stock.UI.BrandTextBox txtBrand;
		private jp.co.lordario.Stock.UI.StockDataTypeComboBox cmbDataType;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miFunction;
		private System.Windows.Forms.MenuItem miClose;
		private System.Windows.Forms.MenuItem miOption;
		private System.Windows.Forms.MenuItem miUseAdjustValue;
		/// <summary>
		/// End date of every loaded series, fixed at construction and passed to
		/// DratanorUtil.CalcDateSpan with the selected data type.
		/// </summary>
		private DateTime _lastDate;
		private IDratanorDataFactory _dratanorFac;
		private System.Windows.Forms.ComboBox cmbAnalyzer;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
        private IStockDataFactory _stockFac;

		public DataSheetDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Both factories are required. The lists are filled first and the change handlers attached
        /// last, so setting the data-type DataSource here does not trigger a reload.
        /// </summary>
        public DataSheetDialog(IStockDataFactory stockFac, IDratanorDataFactory dratanorFac, DateTime lastDate):this()
        {
            if (stockFac == null) { throw new ArgumentNullException("stockFac"); }
            if (dratanorFac == null) { throw new ArgumentNullException("dratanorFac"); }

            txtBrand.BrandDictionary = stockFac.CreateBrandDictionary();
            _stockFac = stockFac;
            _dratanorFac = dratanorFac;
            _lastDate = lastDate;

            
            //分析条件リストの設定
            DratanorAnalyzerCollection analyzers = _dratanorFac.ConfigManager.GetAnalyzers();
            
            foreach(DratanorAnalyzerItem item in analyzers)
            {
                cmbAnalyzer.Items.Add(item);
            }
            cmbAnalyzer.DisplayMember = "Name";
            // Needs at least one analyzer, since index 0 on an empty list throws. The analyzer
            // handler wired in InitializeComponent fires here, but ShowData returns at once
            // because no brand has been chosen yet.
            cmbAnalyzer.SelectedIndex = 0;

            //日足、週足、月足設定
            cmbDataType.DataSource = new StockDataType[] { StockDataType.Day, StockDataType.Week, StockDataType.Month };
            
            txtBrand.SelectedBrandChanged += new BrandTextBox.BrandChangedEventHandler(this.txtBrand_SelectedBrandChanged);
            cmbDataType.SelectedIndexChanged += new EventHandler(this.cmbDataType_SelectedIndexChanged);
            this.ListView.SizeChanged += new EventHandler(this.ListView_SizeChanged);
        }

        public Brand SelectedBrand
        {
            get
            {
                return txtBrand.SelectedBrand;
            }
            set
            {
                txtBrand.SelectedBrand = value;
            }
        }

        /// <summary>
        /// Rebuilds the list from the current brand, data type, analyzer and adjustment setting,
        /// and does nothing while no brand is chosen.
        /// </summary>
        private void ShowData()
        {
            if (this.SelectedBrand == null) { return; }

            this.ListView.Items.Clear();

            StockData data = _stockFac.CreateStockData(SelectedBrand, cmbDataType.SelectedDataType, DratanorUtil.CalcDateSpan(_lastDate, cmbDataType.SelectedDataType), true, miUseAdjustValue.Checked);
            
            DratanorDataListViewItem[] items = new DratanorDataListViewItem[data.Count];

            // Only daily series are analyzed; week and month rows carry EnumAnalysisType.None.
            if (data.DataType.DataType == jp.co.lordario.Stock.EnumStockDataType.Day)
            {
                DratanorAnalizedData analyzedData = _dratanorFac.GetDratanorData(data, cmbAnalyzer.SelectedItem as DratanorAnalyzerItem) as DratanorAnalizedData;
                 for (int i = analyzedData.Count - 1; i >= 0; i--)
                {
                    // Reverses the order so the newest record comes first: with 3 records, i = 2
                    // fills slot 0 and i = 0 fills slot 2.
                    items[data.Count - i - 1] = new DratanorDataListViewItem(analyzedData.StockData[i], analyzedData[i]);
                }
            }
            else
            {
                for (int i = data.Count - 1; i >= 0; i--)
                {
                    items[data.Count - i - 1] = new DratanorDataListViewItem(data[i], EnumAnalysisType.None);
                }
            }

            //一括追加
            this.ListView.BeginUpdate();
            // Adding the prepared array in one call between BeginUpdate and EndUpdate repaints the
            // list once rather than once per row.
            ListView.Items.AddRange(items);
            ListView.EndUpdate();
        }

        private void ResetColumnSize()
        {

            //ちょっとずつ小さくして列が消えないように
            double size = ListView.Width;
            // Splits the width minus 20 pixels evenly and rounds down, so the columns together
            // stay narrower than the list. A 632-pixel list with 8 columns gives floor(612 / 8) =
            // 76 pixels each.
            int width = (int)Math.Floor((size - 20) / this.ListView.Columns.Count);


            this.ListView.BeginUpdate();
            
            foreach (System.Windows.Forms.ColumnHeader column in this.ListView.Columns)
            {
                column.Width = width;
                
            }

            this.ListView.EndUpdate();
	        
        }

        private System.Windows.Forms.ListView ListView
        {
            get
            {
                return listView1;
            }
        }
		
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コードマネージド

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataSheetDialog));
            this.txtBrand = new jp.co.lordario.Stock.UI.BrandTextBox();
            this.cmbDataType = new jp.co.lordario.Stock.UI.StockDataTypeComboBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miFunction = new System.Windows.Forms.MenuItem();
            this.miClose = new System.Windows.Forms.MenuItem();
            this.miOption = new System.Windows.Forms.MenuItem();
            this.miUseAdjustValue = new System.Windows.Forms.MenuItem();
            this.cmbAnalyzer = new System.Windows.Forms.ComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // txtBrand
            // 
            this.txtBrand.BrandDictionary = null;
            this.txtBrand.Location = new System.Drawing.Point(8, 8);
            this.txtBrand.Name = "txtBrand";
            this.txtBrand.SelectedBrand = null;
            this.txtBrand.Size = new System.Drawing.Size(184, 19);
            this.txtBrand.TabIndex = 0;
            this.txtBrand.Text = "";
            this.txtBrand.UseHistory = false;
            this.txtBrand.UseSelectDialog = true;
            // 
            // cmbDataType
            // 
            this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataType.Location = new System.Drawing.Point(192, 8);
            this.cmbDataType.Name = "cmbDataType";
            this.cmbDataType.SelectedDataType = null;
            this.cmbDataType.Size = new System.Drawing.Size(121, 20);
            this.cmbDataType.TabIndex = 1;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miFunction,
																					   this.miOption});
            // 
            // miFunction
            // 
            this.miFunction.Index = 0;
            this.miFunction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miClose});
            this.miFunction.Text = "機能(&F)";
            // 
            // miClose
            // 
            this.miClose.Index = 0;
            this.miClose.Text = "終了(&X)";
            this.miClose.Click += new System.EventHandler(this.miClose_Click);
            // 
            // miOption
            // 
            this.miOption.Index = 1;
            this.miOption.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miUseAdjustValue});
            this.miOption.Text = "オプション(&O)";
            // 
            // miUseAdjustValue
            // 
            this.miUseAdjustValue.Checked = true;
            this.miUseAdjustValue.Index = 0;
            this.miUseAdjustValue.Text = "調整係数を使用(&A)";
            this.miUseAdjustValue.Click += new System.EventHandler(this.chkAdjustValue_CheckedChanged);
            // 
            // cmbAnalyzer
            // 
            this.cmbAnalyzer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnalyzer.Location = new System.Drawing.Point(312, 8);
            this.cmbAnalyzer.Name = "cmbAnalyzer";
            this.cmbAnalyzer.Size = new System.Drawing.Size(128, 20);
            this.cmbAnalyzer.TabIndex = 3;
            this.cmbAnalyzer.SelectedIndexChanged += new System.EventHandler(this.cmbDataType_SelectedIndexChanged);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2,
                        this.columnHeader3,
                        this.columnHeader4,
                        this.columnHeader5,
                        this.columnHeader6,
                        this.columnHeader7,
                        this.columnHeader8});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 32);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(632, 416);
            this.listView1.TabIndex = 4;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "日付";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "始値";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "高値";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "安値";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "終値";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "出来高";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "調整係数";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "分析結果";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // DataSheetDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(648, 453);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.cmbAnalyzer);
            this.Controls.Add(this.cmbDataType);
            this.Controls.Add(this.txtBrand);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "DataSheetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "時系列データ";
            this.ResumeLayout(false);

        }
		#endregion

        private void txtBrand_SelectedBrandChanged(object sender, Brand brand)
        {
            ShowData();
        }

        /// <summary>
        /// Also wired to the analyzer combo in InitializeComponent, so changing either the data
        /// type or the analyzer reloads the list.
        /// </summary>
        private void cmbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowData();
        }

        private void chkAdjustValue_CheckedChanged(object sender, EventArgs e)
        {
            // A MenuItem does not toggle its own check mark, so the click flips it before
            // reloading with the new setting.
            this.miUseAdjustValue.Checked = !this.miUseAdjustValue.Checked;
            ShowData();
        }

        private void miClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void ListView_SizeChanged(object sender, EventArgs e)
        {
            this.ResetColumnSize();
        }
		
	}
}

/*
 * Shows the brands picked by stored extraction results as a tree, limited to a date span and to
 * the analyzer chosen in the combo box, with one parent node per analysis result. Setting
 * DratanorDataFactory fills the analyzer list and the stored dates, then loads the data set for
 * the latest date. Later span changes reload the set on a thread-pool thread through LoadDataSet,
 * whose ShowList call marshals back to the UI thread. A saved result file can replace the data
 * set, and its date range then becomes both the target span and the enabled span. Selecting a
 * brand node raises SelectedRowChanged with the brand ID and the current analyzer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.App.Core.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
    public class ExtractedBrandListViewControl : System.Windows.Forms.UserControl
    {
        #region フィールド
        private  Container components;
        private  LinkLabel lnkSpan;
        private  TreeView tvBrands;
        private IDratanorDataFactory _dratanorFac;
        /// <summary>
        /// The span whose results are loaded; SetSpanText writes it to the span link.
        /// </summary>
        private jp.co.lordario.DateSpan _targetSpan;
        /// <summary>
        /// Dates for which extraction results exist, as returned by GetDateList; the code treats
        /// the first as the earliest and the last as the latest.
        /// </summary>
        private DateTime[] _dateList;
        /// <summary>
        /// The range the span dialog lets the user pick from: the first to the last stored date, or
        /// the file's range after a file is opened.
        /// </summary>
        private jp.co.lordario.DateSpan _enableSpan;
        private Panel panel1;
        private LinkLabel linkLabel1;
        private LinkLabel lnkFromFile;
        private LinkLabel lnkPrint;
        private LinkLabel lnkExtract;
        private AnalyzerComboBox cmbAnalyzers;
        /// <summary>
        /// The data set currently shown; it is disposed whenever a new one replaces it.
        /// </summary>
        private DratanorExtractedDataSet _ds;
        #endregion

        #region イベント
        public event SelectedBrandRowChangeEventHandler SelectedRowChanged;
        public event EventHandler DetailDialogShowClick;
        /// <summary>
        /// 抽出ボタンがクリックされた時に発生します。
        /// </summary>
        public event EventHandler ExecuttButtonClick;
        #endregion
        #region コンストラクタ
        public ExtractedBrandListViewControl()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            // Today as both start and end, so the control has a span before any factory is set.
            _targetSpan = new jp.co.lordario.DateSpan(DateTime.Today, DateTime.Today);
            tvBrands.AfterSelect += new TreeViewEventHandler(tvBrands_AfterSelect);
            cmbAnalyzers.SelectedIndexChanged += new EventHandler(cmbAnalyzer_SelectedIndexChanged);
            lnkSpan.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkSpan_LinkClicked);
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// 条件生成機能を持つIzizaiDataFactoryインスタンスを取得または設定します。
        /// </summary>
        public IDratanorDataFactory DratanorDataFactory
        {
            get
            {
                return _dratanorFac;
            }
            set
            {
                // A null factory is ignored, and the previous one stays in place.
                if (value == null)
                {
                    return;
                }
                _dratanorFac = value;
                SetAnalyzerList();
                SetDateSpan();
                // With no stored dates nothing is loaded.
                if (_dateList.Length > 0)
                {
                    SetDataSet();
                    // This redraws at once from the current data set; LoadDataSet redraws again
                    // when the new set has arrived on its worker thread.
                    ShowList();
                }
            }
        }
        #endregion
        /// <summary>
        /// 対象期間を設定するダイアログを表示し、
        /// ユーザーが変更を押した時、
        /// </summary>
        private void SetTargetSpan()
        {
            // Without stored dates there is nothing to choose from, so the dialog is not shown.
            if (_dateList == null || _dateList.Length == 0)
            {
                return;
            }
            using (SpanSelectDialog dlg = new SpanSelectDialog())
            {
                dlg.SelectedSpan = _targetSpan;
                dlg.SetEnableSpan(_enableSpan);
                // If the current span lies outside the stored dates, the dialog opens on the
                // latest stored day instead; for example, with stored days 1 to 10 and a target of
                // day 15, it opens on day 10 to day 10.
                if (dlg.SelectedSpan.End > _enableSpan.End || dlg.SelectedSpan.Start < _enableSpan.Start)
                {
                    dlg.SelectedSpan = new jp.co.lordario.DateSpan(_enableSpan.End, _enableSpan.End);
                }
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Only a changed start or end triggers a reload, so confirming the same span
                    // reloads nothing.
                    if (_targetSpan.Start != dlg.SelectedSpan.Start || _targetSpan.End != dlg.SelectedSpan.End)
                    {
                        _targetSpan = dlg.SelectedSpan;
                        SetDataSet();
                        ShowList();
                    }
                }
            }
            // Runs even when the dialog is cancelled.
            SetSpanText();
        }
        private void SetSpanText()
        {
            lnkSpan.Text = string.Format("{0:yyyy/MM/dd} ～ {1:yyyy/MM/dd}", _targetSpan.Start, _targetSpan.End);
        }

        delegate void SetCursorDelegate(Cursor c);
        /// <summary>
        /// The delegate's BeginInvoke runs LoadDataSet on a thread-pool thread and calls
        /// DataSetLoaded when it ends; this method returns at once.
        /// </summary>
        private void SetDataSet()
        {
            MethodInvoker mi = new MethodInvoker(LoadDataSet);
            mi.BeginInvoke(new AsyncCallback(DataSetLoaded), mi);
        }

        private void LoadDataSet()
        {
            // SetCursor marshals itself to the UI thread, because this method runs on a worker
            // thread.
            SetCursor(Cursors.WaitCursor);
            if (_ds != null)
            {
                _ds.Dispose();
            }
            // Fetches only the rows for _targetSpan; ShowList then marshals itself to the UI
            // thread to redraw.
            _ds = _dratanorFac.ExtractedDataManager.GetExtractedDataSet(_targetSpan);
            ShowList();
        }
        private void DataSetLoaded(IAsyncResult asr)
        {
            // Runs on the worker thread after LoadDataSet ends; EndInvoke rethrows any exception
            // that LoadDataSet raised, so it can be shown here.
            SetCursor(Cursors.Default);
            MethodInvoker mi = asr.AsyncState as MethodInvoker;
            try
            {
                if (mi != null)
                {
                    mi.EndInvoke(asr);
                }
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowErrorMessage(this, ex);
            }
        }
        /// <summary>
        /// On another thread it calls itself again through Invoke, so the Cursor property is only
        /// set on the control's own thread.
        /// </summary>
        private void SetCursor(Cursor c)
        {
            if (InvokeRequired)
            {
                Invoke(new SetCursorDelegate(SetCursor), c);
                return;
            }
            Cursor = c;
        }
        private DratanorExtractedDataSet.ExtractDataRow[] GetRows()
        {
            // Single quotes in the analyzer name are doubled to keep the DataTable.Select filter
            // valid; for example, A'B becomes AnalysisName='A''B'. Rows are sorted by
            // AnalysisResult, so equal results sit next to each other for grouping in ShowList.
            string filter = string.Format("AnalysisName='{0}'",
                (cmbAnalyzers.SelectedItem.Name ?? string.Empty).Replace("'", "''"));
            DataRow[] rows = _ds.ExtractData.Select(filter, "AnalysisResult ASC");
            return (DratanorExtractedDataSet.ExtractDataRow[])rows;
        }
        private void ShowList()
        {
            if (tvBrands.InvokeRequired)
            {
                tvBrands.Invoke(new MethodInvoker(ShowList), null);
                return;
            }
            tvBrands.Nodes.Clear();
            if (_ds == null)
            {
                return;
            }
            // last starts at -1, so the first row opens a new group unless its AnalysisResult is
            // -1.
            int last = -1;
            int count = 0;
            TreeNode tn = null;
            tvBrands.BeginUpdate();
            try
            {
                DataRow[] rows = GetRows();
                foreach (DratanorExtractedDataSet.ExtractDataRow r in rows)
                {
                    // A change of AnalysisResult closes the current group by appending its row
                    // count and starts a new parent node; for example, results 1, 1, 2 give two
                    // nodes, the first labelled with (2件) and the second with (1件).
                    if (last != r.AnalysisResult)
                    {
                        if (tn != null)
                        {
                            tn.Text = string.Format("{0} ({1}件)", tn.Text, count);
                        }
                        count = 0;
                        last = r.AnalysisResult;
                        tn = CreateAnalysisNode((EnumAnalysisType)r.AnalysisResult);
                        tvBrands.Nodes.Add(tn);
                    }
                    tn.Nodes.Add(CreateBrandNode(r));
                    count++;
                }
                // No later change closes the last group, so its count is appended here; tn is
                // non-null whenever a node was added.
                if (tvBrands.Nodes.Count > 0)
                {
                    tn.Text = string.Format("{0} ({1}件)", tn.Text, count);
                }
            }
            catch (Exception exc)
            {
                MessageBoxService.ShowErrorMessage(this, exc);
            }
            finally
            {
                tvBrands.EndUpdate();
            }
        }

        private void ShowList(string fileName)
        {
            // The file is read first, so a file that cannot be read leaves the old data set in use.
            DratanorExtractedDataSet ds = new DratanorExtractedDataSet();
            ds.ReadXml(fileName);
            if (_ds != null)
            {
                _ds.Dispose();
            }
            _ds = ds;
            // An empty file is reported, and the span is left as it was.
            if (_ds.ExtractData.Count == 0)
            {
                MessageBox.Show(this, "指定されたファイルには抽出結果データがありません。");
                return;
            }
            // Sorting by MarketDate puts the earliest date in the first row and the latest in the
            // last; these become both the target span and the enabled span.
            DataRow[] rows = _ds.ExtractData.Select("", "MarketDate ASC");
            DateTime start = ((DratanorExtractedDataSet.ExtractDataRow)rows[0]).MarketDate;
            DateTime end = ((DratanorExtractedDataSet.ExtractDataRow)rows[rows.Length - 1]).MarketDate;
            _targetSpan = new jp.co.lordario.DateSpan(start, end);
            _enableSpan = _targetSpan;
            ShowList();
            SetSpanText();
        }
        private void ShowExtractExecuteDialog()
        {
            // Handlers run synchronously before the date list is re-read, so any dates stored by
            // the time they return are included in the new enabled span.
            if (ExecuttButtonClick != null)
            {
                ExecuttButtonClick(this, EventArgs.Empty);
            }
            _dateList = _dratanorFac.ExtractedDataManager.GetDateList();
            if (_dateList.Length > 0)
            {
                _enableSpan = new jp.co.lordario.DateSpan(_dateList[0], _dateList[_dateList.Length - 1]);
            }
        }
        private void SetDateSpan()
        {
            if (_dratanorFac == null)
            {
                return;
            }
            _dateList = _dratanorFac.ExtractedDataManager.GetDateList();
            if (_dateList.Length > 0)
            {
                // The default target is built from the latest stored date and a zero TimeSpan,
                // while the enabled span covers every stored date.
                _targetSpan = new jp.co.lordario.DateSpan(_dateList[_dateList.Length - 1], new TimeSpan(0, 0, 0, 0));
                _enableSpan = new jp.co.lordario.DateSpan(_dateList[0], _dateList[_dateList.Length - 1]);
            }
            else
            {
                // With no stored dates, today is both the target and the only enabled day.
                _targetSpan = new jp.co.lordario.DateSpan(DateTime.Today, DateTime.Today);
                _enableSpan = _targetSpan;
            }
            SetSpanText();
        }
        #region UIDesignerコード
        private TreeNode CreateAnalysisNode(EnumAnalysisType atype)
        {
            TreeNode node = new TreeNode(AnalysisConditionName.FromType(atype));
            return node;
        }

        private TreeNode CreateBrandNode(DratanorExtractedDataSet.ExtractDataRow row)
        {
            TreeNode node = new TreeNode();
            node.Text = string.Format("{0} {1}({2})", row.BrandCode, row.BrandName, row.MarketName);
            node.Tag = row.BrandID;
            return node;
        }
        #endregion
        private void SetAnalyzerList()
        {
            cmbAnalyzers.VisibleEditableItem = true;
            cmbAnalyzers.Analyzers = _dratanorFac.ConfigManager.GetAnalyzers();
            if (cmbAnalyzers.Analyzers.Count > 0)
            {
                for (int i = 0; i < cmbAnalyzers.Analyzers.Count; i++)
                {
                    // The first ReadOnly analyzer becomes the selection; if none is ReadOnly, the
                    // combo box keeps its current selection.
                    if (cmbAnalyzers.Analyzers[i].ReadOnly)
                    {
                        cmbAnalyzers.SelectedItem = cmbAnalyzers.Analyzers[i];
                        break;
                    }
                }
            }
        }
        private void Print()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                jp.co.lordario.Dratanor.App.Core.Print.ExtractedDataHtmlWriter writer = new jp.co.lordario.Dratanor.App.Core.Print.ExtractedDataHtmlWriter();
                // Renders the whole data set filtered to the selected analyzer's name, using the
                // built-in stylesheet and the fixed output file.
                writer.WriteHtml(_ds, cmbAnalyzers.SelectedItem.Name, true);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBoxService.ShowErrorMessage(this, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #region dispose
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 自動生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lnkSpan = new System.Windows.Forms.LinkLabel();
            this.tvBrands = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lnkFromFile = new System.Windows.Forms.LinkLabel();
            this.lnkPrint = new System.Windows.Forms.LinkLabel();
            this.lnkExtract = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.cmbAnalyzers = new jp.co.lordario.Dratanor.Controls.AnalyzerComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkSpan
            // 
            this.lnkSpan.Dock = System.Windows.Forms.DockStyle.Top;
            this.lnkSpan.Location = new System.Drawing.Point(0, 0);
            this.lnkSpan.Name = "lnkSpan";
            this.lnkSpan.Size = new System.Drawing.Size(208, 24);
            this.lnkSpan.TabIndex = 0;
            this.lnkSpan.TabStop = true;
            this.lnkSpan.Text = "9999/99/99 - 9999/99/99";
            this.lnkSpan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tvBrands
            // 
            this.tvBrands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBrands.HideSelection = false;
            this.tvBrands.ImageIndex = -1;
            this.tvBrands.Location = new System.Drawing.Point(0, 44);
            this.tvBrands.Name = "tvBrands";
            this.tvBrands.SelectedImageIndex = -1;
            this.tvBrands.Size = new System.Drawing.Size(208, 212);
            this.tvBrands.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lnkExtract);
            this.panel1.Controls.Add(this.lnkFromFile);
            this.panel1.Controls.Add(this.lnkPrint);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 256);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 24);
            this.panel1.TabIndex = 3;
            // 
            // lnkFromFile
            // 
            this.lnkFromFile.Dock = System.Windows.Forms.DockStyle.Right;
            this.lnkFromFile.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkFromFile.Location = new System.Drawing.Point(70, 0);
            this.lnkFromFile.Name = "lnkFromFile";
            this.lnkFromFile.Size = new System.Drawing.Size(32, 22);
            this.lnkFromFile.TabIndex = 1;
            this.lnkFromFile.TabStop = true;
            this.lnkFromFile.Text = "開く";
            this.lnkFromFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkFromFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFromFile_LinkClicked);
            // 
            // lnkPrint
            // 
            this.lnkPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.lnkPrint.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkPrint.Location = new System.Drawing.Point(102, 0);
            this.lnkPrint.Name = "lnkPrint";
            this.lnkPrint.Size = new System.Drawing.Size(40, 22);
            this.lnkPrint.TabIndex = 2;
            this.lnkPrint.TabStop = true;
            this.lnkPrint.Text = "印刷";
            this.lnkPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkPrint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPrint_LinkClicked);
            // 
            // lnkExtract
            // 
            this.lnkExtract.Dock = System.Windows.Forms.DockStyle.Right;
            this.lnkExtract.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkExtract.Location = new System.Drawing.Point(30, 0);
            this.lnkExtract.Name = "lnkExtract";
            this.lnkExtract.Size = new System.Drawing.Size(40, 22);
            this.lnkExtract.TabIndex = 3;
            this.lnkExtract.TabStop = true;
            this.lnkExtract.Text = "抽出";
            this.lnkExtract.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkExtract.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkExtract_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkLabel1.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.linkLabel1.Location = new System.Drawing.Point(142, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(64, 22);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "詳細表示";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // cmbAnalyzers
            // 
            this.cmbAnalyzers.Analyzers = null;
            this.cmbAnalyzers.DisplayMember = "Name";
            this.cmbAnalyzers.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbAnalyzers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnalyzers.Location = new System.Drawing.Point(0, 24);
            this.cmbAnalyzers.Name = "cmbAnalyzers";
            this.cmbAnalyzers.SelectedItem = null;
            this.cmbAnalyzers.Size = new System.Drawing.Size(208, 20);
            this.cmbAnalyzers.TabIndex = 4;
            this.cmbAnalyzers.VisibleEditableItem = false;
            // 
            // ExtractedBrandListViewControl
            // 
            this.Controls.Add(this.tvBrands);
            this.Controls.Add(this.cmbAnalyzers);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lnkSpan);
            this.Name = "ExtractedBrandListViewControl";
            this.Size = new System.Drawing.Size(208, 280);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void tvBrands_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only brand nodes carry a Tag, the BrandID; group nodes have none, so selecting one
            // raises no event.
            string brandID = e.Node.Tag as string;
            if (brandID != null)
            {
                if (SelectedRowChanged != null)
                {
                    SelectedRowChanged(this, e.Node.Tag as string, cmbAnalyzers.SelectedItem);
                }
            }
        }

        private void cmbAnalyzer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowList();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DetailDialogShowClick != null)
            {
                DetailDialogShowClick(sender, e);
            }
        }

        private void lnkSpan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                SetTargetSpan();
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowErrorMessage(this, ex);
            }
        }

        private void lnkFromFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The filter shows only files with the configured extraction result extension,
                // starting in the user data directory.
                dlg.Filter = string.Format("急騰予知抽出結果ファイル(*{0})|*{0}",
                    Config.Util.ExtractedFileExtension);
                dlg.InitialDirectory = Config.Util.UserDataDirectory;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (System.IO.File.Exists(dlg.FileName))
                    {
                        try
                        {
                            ShowList(dlg.FileName);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxService.ShowErrorMessage(this, ex);
                        }
                    }
                }
            }
        }

        private void lnkPrint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Print();
        }

        private void lnkExtract_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ShowExtractExecuteDialog();
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowErrorMessage(this, ex);
            }
        }
    }
}

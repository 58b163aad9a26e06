/*
 * Drives the simultaneous-extraction dialog: it fills the analyzer checkboxes and market list,
 * runs an extraction over the chosen markets and date span, and reports progress and hits back to
 * the form. SetFactories must be called first; it enables the start button only when both
 * factories are set and seeds the span with the last trading day. Execute runs ExecuteInternal on
 * a thread-pool thread through the delegate's BeginInvoke, and every method that touches controls
 * re-invokes itself on the UI thread when InvokeRequired is true. The builder's BrandChanged and
 * OnAnalyze events advance the progress bar and add result lines, and CompleteEvent ends the
 * asynchronous call, shows any exception and restores the controls.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Helper;
using jp.co.lordario.Dratanor.App.Core.Print;


namespace jp.co.lordario.Dratanor.App.Core.Forms {
    /// <summary>
    /// 同時抽出条件ダイアログのモデル
    /// </summary>
    public class ExtractedDataBuilderFormModel {
        /// <summary>
        /// The dialog whose controls this model reads and updates; set once in the constructor and
        /// never null.
        /// </summary>
        private ExtractedDataBuilderDialog _form;
        /// <summary>
        /// Currently selected extraction period; written through Span so the link text follows each
        /// change.
        /// </summary>
        private DateSpan _span;

        /// <summary>同時抽出処理がメモリ上で実行中かどうか</summary>
        private bool _isRunning = false;
        //データファクトリー
        private IStockDataFactory _stockFac;
        private IDratanorDataFactory _dratanorFac;
        /// <summary>
        /// Created anew for each run by CreateBuilderInstance; stays null until the first run,
        /// which Stop checks for.
        /// </summary>
        private DratanorExtractedXmlDataBuilder _builder;
        /// <summary>
        /// Range the span dialog allows: ten years back to the last trading day, set in
        /// SetFactories.
        /// </summary>
        private DateSpan _enableSpan;

        /// <summary>
        /// 新しくインスタンスを初期化します
        /// </summary>
        /// <param name="form">モデルで使うフォーム</param>
        public ExtractedDataBuilderFormModel(ExtractedDataBuilderDialog form) {
            if (form == null) {
                throw new ArgumentNullException("form");
            }
            _form = form;
            // Clicking the period link opens the span selection dialog through SelectSpan.
            form.LinkSpan.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkSpan_LinkClicked);
        }
        private ExtractedDataBuilderDialog Form {
            get { return _form; }
        }
        /* ファクトリーが変わる可能性があるので、都度参照するようにする */
        private IStockDataFactory StockDataFactory {
            get { return _stockFac; }
        }
        private IDratanorDataFactory DratanorDataFactory {
            get { return _dratanorFac; }
        }
        #region 期間リンク関係
        private DateSpan Span {
            get { return _span; }
            set {
                // Assigning the field and then refreshing the link text keeps the displayed period
                // in step with the stored one.
                _span = value;
                UpdateSpanText();
            }
        }
        /// <summary>
        /// 期間を文字列にして表示列に入れる
        /// </summary>
        private void UpdateSpanText() {
            // Checks the link label itself, but marshals through the form; both share the UI
            // thread.
            if (Form.LinkSpan.InvokeRequired) {
                Form.Invoke(new MethodInvoker(UpdateSpanText));
            } else {
                // Example: a span of 2020-01-06 to 2020-01-10 shows as "2020/01/06～2020/01/10".
                Form.LinkSpan.Text = string.Format(
                    "{0:yyyy/MM/dd}～{1:yyyy/MM/dd}", Span.Start, Span.End);
            }
        }
        #endregion

        /// <summary>出力ファイル名を取得する</summary>
        private string GetOutputFileName() {
            return Config.Util.ExtractedDataFileName;
        }
        /// <summary>コントロールの状態を変更する</summary>
        private void BeforeStart() {
            if (Form.InvokeRequired) {
                // Called from the worker thread in ExecuteInternal, so it re-runs itself on the UI
                // thread.
                Form.Invoke(new MethodInvoker(BeforeStart));
            } else {
                Form.ResultListBox.Items.Clear();
                Form.ProgressLabel.Text = string.Empty;
                Form.StartStopButton.Text = "停止";
                IsRunning = true;
                // Locks the period, analyzer, market and condition-edit controls so the settings
                // cannot change mid-run; AfterExecute unlocks them.
                Form.LinkSpan.Enabled =
                    Form.ConditionGroupBox.Enabled =
                    Form.MarketPanel.Enabled =
                    Form.ConditionEditButton.Enabled = false;
            }
        }
        /// <summary>コントロールの状態を元に戻す</summary>
        private void AfterExecute() {
            if (Form.InvokeRequired) {
                Form.Invoke(new MethodInvoker(AfterExecute));
            } else {
                Form.StartStopButton.Text = "抽出開始";
                // Clearing IsRunning also keeps helper_BuildFinished from printing after the run
                // has been stopped.
                IsRunning = false;
                Form.LinkSpan.Enabled =
                    Form.ConditionGroupBox.Enabled =
                    Form.MarketPanel.Enabled =
                    Form.ConditionEditButton.Enabled = true;
            }
        }
        /// <summary>選択されている市場を取得する</summary>
        /// <returns>選択されている市場の配列</returns>
        private Market[] GetSelectedMarkets() {
            MarketCollection mc = Form.MarketPanel.GetSelectedMarkets();
            // Copies the panel's collection into an array; with nothing selected the array has
            // length zero, which ExecuteInternal rejects.
            Market[] markets = new Market[mc.Count];
            if (mc.Count > 0) {
                for (int i = 0; i < mc.Count; i++) {
                    markets[i] = mc[i];
                }
            }
            return markets;
        }
        /// <summary>銘柄リスト用の進捗情報を設定する</summary>
        /// <param name="percent">プログレスバーの位置(％)</param>
        /// <param name="msg">処理の詳細</param>
        private void SetProgressInfo(int percent, string msg) {
            if (Form.InvokeRequired) {
                Form.Invoke(new SetProgressInfoDelegate(SetProgressInfo), percent, msg);
            } else {
                Form.ProBar.Value = percent;
                // A null msg moves the bar but keeps the current label text, as the BrandChanged
                // handler does not rely on.
                if (msg != null) {
                    Form.ProgressLabel.Text = msg;
                }
            }
        }
        /// <summary>抽出された銘柄一覧に追加する</summary>
        /// <param name="s">追加する銘柄情報</param>
        private void SetAppliedBrandText(string s) {
            if (Form.ResultListBox.InvokeRequired) {
                Form.ResultListBox.Invoke(
                    new SetListItemDelegate(SetAppliedBrandText), s);
            } else {
                if (s != null) {
                    // Adding and selecting the new item keeps the latest hit in view at the bottom
                    // of the list.
                    Form.ResultListBox.SelectedIndex = Form.ResultListBox.Items.Add(s);
                }
            }
        }
        /// <summary>
        /// 銘柄リスト用の進捗情報を再設定する
        /// </summary>
        private void ResetProgressInfo(int min, int max, string msg) {
            if (Form.InvokeRequired) {
                Form.Invoke(
                    new ResetProgressInfoDelegate(ResetProgressInfo),
                    min, max, msg);
            } else {
                // Minimum and Maximum are set from the brand count so that each BrandChanged step
                // of one reaches Maximum after the last brand.
                Form.ProBar.Minimum = min;
                Form.ProBar.Maximum = max;
                Form.ProgressLabel.Text = msg;
            }
        }
        /// <summary>
        /// デフォルトのファイル名で、builderを新しくする
        /// </summary>
        private void CreateBuilderInstance() {
            // Swaps the configured file name's extension for Config.Util.ExtractedFileExtension;
            // the run path instead calls the overload below with the name unchanged.
            CreateBuilderInstance(System.IO.Path.ChangeExtension(Config.Util.ExtractedDataFileName, Config.Util.ExtractedFileExtension));
        }
        /// <summary>ファイル名を指定して、builderを新しくする</summary>
        private void CreateBuilderInstance(string fileName) {
            // The builder reads the analyzers checked at this moment, so it must be created after
            // the checkboxes reflect the user's choice.
            _builder = new DratanorExtractedXmlDataBuilder(DratanorDataFactory.ConfigManager.GetDataConfig(),
                GetSelectedAnalyzers(), fileName);
            // Both handlers are raised from the worker thread, so they go through the
            // Invoke-marshalling setters.
            _builder.BrandChanged += new BrandChangeEventHandler(_builder_BrandChanged);
            _builder.OnAnalyze += new AnalyzeEventHandler(_builder_OnAnalyze);
        }
        /// <summary>チェックされている解析を使って、探す</summary>
        private DratanorAnalyzerCollection GetSelectedAnalyzers() {
            DratanorAnalyzerCollection selectedAnalyzers = new DratanorAnalyzerCollection();
            // Loads daily default stock data over the span widened by DratanorUtil.CalcDateSpan;
            // this one object is attached to every selected analyzer as its Nikkei reference
            // series.
            IDratanorStockData data = new DratanorStockData(
                StockDataFactory.GetDefaultStockData(
                DratanorUtil.CalcDateSpan(Span, StockDataType.Day), StockDataType.Day)
                , DratanorDataFactory.ConfigManager.GetDataConfig());
            // Casts every child of the group box to CheckBox; SetAnalyzerList puts only checkboxes
            // there, each tagged with its analyzer item.
            foreach (CheckBox c in Form.ConditionGroupBox.Controls) {
                if (c.Checked == true)
                {
                    DratanorAnalyzerItem m = c.Tag as DratanorAnalyzerItem;
                    m.NormalAnalyzer.Nikkei = data;
                    selectedAnalyzers.Add(m);
                }
            }
            return selectedAnalyzers;
        }
        /// <summary>
        /// 同時抽出処理
        /// </summary>
        private void ExecuteInternal() {
            string fileName = GetOutputFileName();
            // A null name ends the run before any control is locked, so nothing needs restoring.
            if (fileName == null) {
                return;
            }
            try {
                BeforeStart();
                Market[] markets = GetSelectedMarkets();
                if (markets.Length == 0) {
                    // Thrown inside try, so AfterExecute still re-enables the controls; CompleteEvent
                    // shows the message through EndInvoke.
                    throw new InvalidOperationException("市場が選択されていません。");
                }
                SetProgressInfo(0, "銘柄一覧を取得しています...");
                // Brands of all selected markets are fetched in one call and sorted if not
                // already, which fixes the order they are processed and listed in.
                BrandCollection bc = StockDataFactory.CreateBrandDictionary().GetBrandCollection(markets);
                if (!bc.Sorted)
                {
                    bc.Sorted = true;
                }

                ResetProgressInfo(0, bc.Count, string.Empty);
                // Built only now so the builder sees the current file name and checked analyzers;
                // Stop can cancel it from here on.
                CreateBuilderInstance(fileName);

                ExtractHelper helper = new ExtractHelper(
                    new DratanorExtractedXmlDataManager(fileName), _builder);
                helper.BuildFinished += new EventHandler(helper_BuildFinished);
                helper.ExecuteExtract(bc, Span, _stockFac);
                // Moves the bar to bc.Count, its Maximum, and shows the completion text.
                SetProgressInfo(bc.Count, "完了!");
            } finally {
                // Runs on success and on any exception, so the controls are never left locked by a
                // failed run.
                AfterExecute();
            }
        }
        /// <summary>チェックされていれば印刷プレビューをする</summary>
        private void ShowPrintView() {
            if (Form.PrintCheckBox.Checked) {
                try {
                    ExtractedDataHtmlWriter writer = new ExtractedDataHtmlWriter();
                    // Writes one HTML report per analyzer used in the run, all from the builder's
                    // single DataSet.
                    foreach (DratanorAnalyzerItem a in _builder.Analyzers) {
                        writer.WriteHtml(_builder.DataSet, a.Name, true);
                    }
                } catch (Exception ex) {
                    // Report errors are shown here and not rethrown, so a failed preview does not
                    // fail the extraction.
                    MessageBoxService.ShowErrorMessage(Form, ex);
                }
            }
        }
        /// <summary>市場リストを取得する</summary>
        private void SetMarketList() {
            // Market list comes from the stock factory set in SetFactories.
            MarketCollection mc = StockDataFactory.CreateMarketDictionary().GetMarketCollection();
            Form.MarketPanel.SetMarketList(mc);
        }
        /// <summary>解析リストを取得する</summary>
        private void SetAnalyzerList() {
            DratanorAnalyzerCollection zac = _dratanorFac.ConfigManager.GetAnalyzers();
            // Old checkboxes are removed first, so calling this again after editing conditions
            // rebuilds the list rather than duplicating it.
            Form.ConditionGroupBox.Controls.Clear();
            foreach (DratanorAnalyzerItem za in zac) {
                // Read-only analyzers get no checkbox and can never be chosen for extraction.
                if (za.ReadOnly == false) {
                    CheckBox chk = new CheckBox();
                    chk.Text = za.Name;
                    // Initial check state comes from each analyzer's saved UseAtExtract flag;
                    // chk_CheckedChanged writes changes back.
                    chk.Checked = za.UseAtExtract;
                    chk.Tag = za;
                    chk.Dock = DockStyle.Top;
                    chk.Tag = za;
                    chk.FlatStyle = FlatStyle.System;
                    chk.CheckedChanged += new EventHandler(chk_CheckedChanged);
                    Form.ConditionGroupBox.Controls.Add(chk);
                    // Each new box is moved to index 0; with top docking the highest index docks
                    // first, so the boxes appear top to bottom in collection order.
                    Form.ConditionGroupBox.Controls.SetChildIndex(chk, 0);
                }
            }
        }
        /// <summary>メインスレッドのコントロール状態を元に戻す</summary>
        private void CompleteEvent(IAsyncResult asr) {
            // EndInvoke rethrows any exception from ExecuteInternal; its message is shown on the form.
            MethodInvoker invoker = asr.AsyncState as MethodInvoker;
            if (invoker != null) {
                try {
                    invoker.EndInvoke(asr);
                } catch (Exception ex) {
                    ShowErrorMessage(ex);
                }
            }
            // Runs even after an error, restoring controls already restored by ExecuteInternal's
            // finally block.
            AfterExecute();
        }
        /// <summary>エラーメッセージを表示する</summary>
        private void ShowErrorMessage(Exception ex) {
            if (Form.InvokeRequired) {
                Form.Invoke(new ShowErrorMessageDelegate(ShowErrorMessage), ex);
            } else {
                MessageBoxService.ShowErrorMessage(Form, ex);
            }
        }

        /* 銘柄が変わったら進捗を進める */
        private void _builder_BrandChanged(object sender, Brand brand)
        {
            // Adds one step per brand; with Minimum 0 and Maximum equal to the brand count, 3
            // brands move the bar 0, 1, 2, 3.
            SetProgressInfo(Form.ProBar.Value + 1, brand.ToString());
        }
        /// <summary>解析結果が出たら出力して、左に書く</summary>
        private void _builder_OnAnalyze(object sender, IDratanorStockData zd,
            int targetIndex, EnumAnalysisType result, string conditionName) {
            // Only results with the BreakThrough or BreakDown flag bit set are listed; other
            // analysis outcomes are ignored.
            if ((result & EnumAnalysisType.BreakThrough)>0
                ||(result & EnumAnalysisType.BreakDown) > 0) {

                // Placeholders {3} and {2} are swapped on purpose in order: the line reads date,
                // brand, a tab, the type's display name, then the condition name in parentheses.
                SetAppliedBrandText(string.Format("{0:yyyy/MM/dd}  {1}\t{3} ({2})",
                    zd.StockData[targetIndex].MarketDate, zd.StockData.Brand,
                    conditionName, 
                    AnalysisConditionName.FromType(result)
                    ));
            }
        }
        /// <summary>終わったら印刷を呼ぶ</summary>
        private void helper_BuildFinished(object sender, EventArgs e) {
            // Printing is skipped once IsRunning is false, as it is after Stop.
            if (IsRunning) {
                ShowPrintView();
            }
        }
        /// <summary>チェック状態を解析の抽出使用設定に反映する</summary>
        private void chk_CheckedChanged(object sender, EventArgs e) {
            CheckBox chk = sender as CheckBox;
            if (chk == null) {
                return;
            }
            DratanorAnalyzerItem za = chk.Tag as DratanorAnalyzerItem;
            if (za == null) {
                return;
            }
            // Writing the flag straight into the analyzer item lets the next builder, and a
            // rebuilt list, pick up the new choice.
            za.UseAtExtract = chk.Checked;
        }
        /// <summary>期間選択を開く</summary>
        private void LinkSpan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectSpan();
        }
        #region pub funcs
        /// <summary>動いているかどうかを取得・設定する</summary>
        public bool IsRunning {
            get { return _isRunning; }
            set { _isRunning = value; }
        }
        /// <summary>同時抽出を実行する</summary>
        public void Execute() {
            MethodInvoker invoker = new MethodInvoker(ExecuteInternal);
            // Returns at once; the extraction runs on a thread-pool thread and CompleteEvent is
            // called when it ends.
            invoker.BeginInvoke(new AsyncCallback(CompleteEvent), invoker);
        }
        /// <summary>同時抽出を止める</summary>
        public void Stop() {
            /* ビルダーがインスタンス化されるのは、開始してから。 この行は大丈夫 */
            if (_builder != null) {
                // Only a run that has reached CreateBuilderInstance has a builder to cancel.
                _builder.Cancel();
            }
            AfterExecute();
            // Resets the bar and clears the label on the calling thread's behalf through
            // SetProgressInfo's marshalling.
            SetProgressInfo(0, string.Empty);
        }
        /// <summary>フォームのファクトリーを決める</summary>
        public void SetFactories(IStockDataFactory stockFac, IDratanorDataFactory dratanorFac) {
            _stockFac = stockFac;
            _dratanorFac = dratanorFac;
            // Start is possible only with both factories; with either one null the lists and span
            // are left as they were.
            Form.StartStopButton.Enabled = (_stockFac != null && _dratanorFac != null);
            if (Form.StartStopButton.Enabled) {
                SetAnalyzerList();
                SetMarketList();
                // The last available daily date sets both ends of the default span, so the first
                // run covers a single day.
                DateTime d = StockDataFactory.GetLastDate(StockDataType.Day);
                Span = new DateSpan(d, d);
                // The span dialog will offer dates from ten years before the last date up to the
                // last date.
                _enableSpan = new DateSpan(d.AddYears(-10), d); // 10年前から
                UpdateSpanText();
            }
        }
        /// <summary>期間の選択肢を出す</summary>
        public void SelectSpan() 
        {
            // Disposed when the block ends, whether or not the user confirms.
            using (SpanSelectDialog spanDialog = new SpanSelectDialog()) 
            {
                spanDialog.SelectedSpan = Span;
                spanDialog.SetEnableSpan(_enableSpan);
                // Only OK changes the period; cancelling keeps the current span.
                if (spanDialog.ShowDialog(Form) == DialogResult.OK) 
                {
                    Span = spanDialog.SelectedSpan;
                    UpdateSpanText();
                }
            }
        }
        /// <summary>条件の編集ダイアログを出す</summary>
        public void ShowConditionDialog() {
            try {
                DratanorAnalyzerItem za;
                // Uses the analyzer at index 1 when there is more than one, otherwise index 0; an
                // empty list throws and the catch below reports it.
                if (FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers().Count > 1)
                {
                    za = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers()[1];
                }
                else
                {
                    za = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers()[0];
                }

                new ConditionDialogHelper().ShowDialog(Form, za,
                    EnumAnalysisType.BreakThrough | EnumAnalysisType.NoAction, null);
                // Rebuilds the checkboxes so edits made in the dialog show up at once.
                SetAnalyzerList();
            } catch (Exception ex) {
                MessageBoxService.ShowErrorMessage(Form, ex);
            }
        }
        #endregion

        #region デリゲート

        /// <summary>
        /// Delegate types whose signatures match the UI setters so each can pass itself to
        /// Control.Invoke with its arguments.
        /// </summary>
        private delegate void ResetProgressInfoDelegate(int min, int max, string msg);

        private delegate void SetListItemDelegate(string s);

        private delegate void SetProgressInfoDelegate(int percent, string msg);

        private delegate void ShowErrorMessageDelegate(Exception ex);

        #endregion

    }
}

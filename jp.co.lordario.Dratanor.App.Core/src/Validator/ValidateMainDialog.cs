/*
 * A dialog that checks stored extraction results over a chosen date span. It asks for an
 * extraction result file and loads the file's dates into a SpanLinkHelper. The start button is
 * enabled once the result manager, a stock data factory and a span are all present, and its state
 * is recalculated whenever one of them changes. Running builds a validation data set with
 * KenshouBuilder and advances the progress bar once per builder event. It then writes an XSLT file
 * and an XML document that refers to it, and can open the result in a browser dialog.
 */
namespace jp.co.lordario.Dratanor.App.Core.Validator
{
	using System;
	using jp.co.lordario.Stock;
	using jp.co.lordario.Dratanor.Analysis;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using jp.co.lordario.Dratanor.Controls;
	using jp.co.lordario.Dratanor.App.Core.Config;
	using jp.co.lordario.Dratanor.App.Core.Forms;

	/// <summary>
	/// ValidateMainDialog の概要の説明です。
	/// </summary>
	public class ValidateMainDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.LinkLabel linkSpan;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.ProgressBar proBar;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IExtractedDataManager _exMng;				
		private jp.co.lordario.Stock.IStockDataFactory _stockFac;
		private AnalyzerComboBox cmbAnalyzer;
		private NumericUpDown nudSpan;
		private Label label1;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem mItemOpen;
		private MenuItem mItemClose;
		private Label label2;

		private SpanLinkHelper _spanLink;


		public ValidateMainDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			Init();
		}

		private void Init(){
			// The form stays disabled if the user cancels the file dialog, because the method
			// returns before re-enabling it.
			this.Enabled = false;
			string filepath = SelectFile();
			if(filepath == null ){
				return;
			}
			
			btnStart.Enabled = false;
			// The helper must exist before ExtractedDataManager is set, because that setter
			// assigns a span through it and UpdateButtonEnabledState reads its Avalable flag.
			_spanLink = new SpanLinkHelper(linkSpan);
			_spanLink.AvalabeChanged += new EventHandler(_spanLink_AvalabeChanged);
			// Setting the manager fills the span from the file's dates and throws when the file
			// holds no dates.
			this.ExtractedDataManager = new DratanorExtractedXmlDataManager( filepath );
			this.StockDataFactory = FactoryUtil.GetLocalStockDataFactory();
			cmbAnalyzer.VisibleEditableItem = true;
			cmbAnalyzer.Analyzers = FactoryUtil.AppConfigManager.ConfigManager.GetAnalyzers();
			mItemOpen.Visible = false;
			this.Enabled = true;
		}
		/// <summary>
		/// ファイル選択ダイアログで抽出結果ファイルを選択させる。
		/// </summary>
		/// <returns>選択されたファイルのパス。選択されなかったらnull。</returns>
		private string SelectFile(){
			using(OpenFileDialog dlg = new OpenFileDialog()){
				dlg.Title = "急騰予知抽出結果ファイル選択を選択してください。";
				dlg.RestoreDirectory = true;
				dlg.DefaultExt = Util.ExtractedFileExtension;
				dlg.InitialDirectory = Util.UserDataDirectory;
				dlg.Filter = string.Format("急騰予知抽出結果ファイル(*{0})|*{0}",Util.ExtractedFileExtension);
				// ExtractedDataFileName is already a rooted path under the user data folder, so
				// Path.Combine returns it unchanged; the dialog preselects it only if that file
				// exists.
				string path = System.IO.Path.Combine( jp.co.lordario.Dratanor.App.Core.Config.Util.UserDataDirectory,
					jp.co.lordario.Dratanor.App.Core.Config.Util.ExtractedDataFileName);
				if( System.IO.File.Exists( path ) ){
					dlg.FileName = path;
				}
				if(dlg.ShowDialog(this) == DialogResult.OK ){
					return dlg.FileName;
				}
				return null;
			}
		}
		/// <summary>
		/// 実行ボタンの有効性を更新する。
		/// </summary>
		private void UpdateButtonEnabledState(){
			this.btnStart.Enabled = ExtractedDataManager != null && StockDataFactory != null && _spanLink.Avalable;
		}



		private int KeepSpan{
			get{
				// The spinner allows 0 to 240 days and starts at 180; its decimal value is cast to
				// int.
				return (int)nudSpan.Value;
			}
		}

		private string SelectedConditionName{
			get{
				// Requires an analyzer to be selected in the combo box.
				return cmbAnalyzer.SelectedItem.Name;
			}
		}

		private void Execute(){
			// Both the button and the span link are disabled for the run and re-enabled in
			// finally, whether the run succeeded or failed.
			btnStart.Enabled = linkSpan.Enabled = false;
			try{
				DratanorExtractedDataSet dataSet = ExtractedDataManager.GetExtractedDataSet(_spanLink.Span);
				if(dataSet.ExtractData.Count == 0){
					throw new InvalidOperationException("選択された期間の抽出結果は0件です。");
				}
				proBar.Value = 0;
				// The bar's maximum is the number of extracted records, and builder_OnExecute adds
				// one per builder event.
				proBar.Maximum = dataSet.ExtractData.Count;
				KenshouBuilder builder = new KenshouBuilder(StockDataFactory);
				builder.OnExecute += new EventHandler(builder_OnExecute);
				using( KenshouResultDataSet ds = builder.Build(dataSet,KeepSpan,SelectedConditionName,_spanLink.Span) ){
					ds.EnforceConstraints = false;
					XmlDataDocument doc = new XmlDataDocument(ds);
					// The stylesheet instruction is inserted ahead of the root element and points
					// at the same XSLT path that the next line writes, so the XSLT exists before
					// the XML is saved.
					XmlProcessingInstruction pi = doc.CreateProcessingInstruction("xml-stylesheet","type='text/xsl' href='"+jp.co.lordario.Dratanor.App.Core.Config.Util.ValidatedDataXsltFilePath + "'");
					doc.InsertBefore(pi,doc.DocumentElement);
					System.IO.File.WriteAllText(Util.ValidatedDataXsltFilePath, new jp.co.lordario.Dratanor.App.Core.Helper.TextResourceLoader().GetValidatedDataXsltText());
					doc.Save( jp.co.lordario.Dratanor.App.Core.Config.Util.ValidatedDataXmlFilePath);
					if(MessageBoxService.ShowYesNoMessage(this,"検証が完了しました。検証結果を表示しますか?") == DialogResult.Yes){
						ShowResult();
					}
				}
			}catch(Exception e){
				// Any failure, including an empty result for the span, is reported in a message
				// box and not rethrown.
				MessageBox.Show(this,e.Message);
			}finally{
				btnStart.Enabled = linkSpan.Enabled = true;
			}
		}
		private void ShowResult(){
			WebBrowserDialog dialog = new WebBrowserDialog();
			dialog.Text = "急騰予知 検証結果 ";
			dialog.Show();
			// The dialog is shown non-modally and is given the saved XML file as its address after
			// it appears.
			dialog.Url = jp.co.lordario.Dratanor.App.Core.Config.Util.ValidatedDataXmlFilePath;
		}

		/// <summary>
		/// 抽出データ管理オブジェクトを取得または設定する。
		/// </summary>
		public IExtractedDataManager ExtractedDataManager
		{
			get{
				return _exMng;
			}
			set{
				_exMng = value;
				// A null manager is only stored. A non-null manager enables the link and
				// recalculates the button before the new span is set. It then sets the span from
				// the first and last entries of GetDateList, which raises AvalabeChanged and
				// recalculates the button again.
				if(_exMng != null ){
					linkSpan.Enabled = true;
					UpdateButtonEnabledState();
					DateTime[] list = ExtractedDataManager.GetDateList();
					if(list.Length == 0 ){
						throw new InvalidOperationException
							("ローカル抽出結果データが見つかりません。検証にはローカルに保存された抽出結果データが必要です。先に銘柄抽出を実行してください。");
					}
					_spanLink.Span = new jp.co.lordario.DateSpan( list[0], list[list.Length - 1]);

				}
			}
		}


		/// <summary>
		/// 株式データ生成オブジェクトを取得または設定する。
		/// </summary>
		public jp.co.lordario.Stock.IStockDataFactory StockDataFactory
		{
			get
			{
				return _stockFac;
			}
			set
			{
				_stockFac = value;
				// The button is enabled only if the manager and a span are also in place.
				UpdateButtonEnabledState();
			}
		}

		private void LoadFromFile(){
			try{
				// Any exception from selecting or loading the file is shown as an error message.
				ExtractedDataManager = new DratanorExtractedXmlDataManager( SelectFile() );

			}catch(Exception e){
				MessageBoxService.ShowErrorMessage(this,e);
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナサポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.linkSpan = new System.Windows.Forms.LinkLabel();
			this.btnStart = new System.Windows.Forms.Button();
			this.proBar = new System.Windows.Forms.ProgressBar();
			this.cmbAnalyzer = new jp.co.lordario.Dratanor.Controls.AnalyzerComboBox();
			this.nudSpan = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mItemOpen = new System.Windows.Forms.MenuItem();
			this.mItemClose = new System.Windows.Forms.MenuItem();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudSpan)).BeginInit();
			this.SuspendLayout();
			// 
			// linkSpan
			// 
			this.linkSpan.Location = new System.Drawing.Point(16, 8);
			this.linkSpan.Name = "linkSpan";
			this.linkSpan.Size = new System.Drawing.Size(392, 23);
			this.linkSpan.TabIndex = 0;
			this.linkSpan.TabStop = true;
			this.linkSpan.Text = "期間を選択してください";
			this.linkSpan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnStart
			// 
			this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStart.Location = new System.Drawing.Point(16, 80);
			this.btnStart.Name = "btnStart";
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "実行";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// proBar
			// 
			this.proBar.Location = new System.Drawing.Point(16, 112);
			this.proBar.Name = "proBar";
			this.proBar.Size = new System.Drawing.Size(408, 16);
			this.proBar.TabIndex = 4;
			// 
			// cmbAnalyzer
			// 
			this.cmbAnalyzer.Analyzers = null;
			this.cmbAnalyzer.DisplayMember = "Name";
			this.cmbAnalyzer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAnalyzer.Location = new System.Drawing.Point(16, 40);
			this.cmbAnalyzer.Name = "cmbAnalyzer";
			this.cmbAnalyzer.SelectedItem = null;
			this.cmbAnalyzer.Size = new System.Drawing.Size(160, 20);
			this.cmbAnalyzer.TabIndex = 5;
			this.cmbAnalyzer.VisibleEditableItem = false;
			// 
			// nudSpan
			// 
			this.nudSpan.Location = new System.Drawing.Point(248, 40);
			this.nudSpan.Maximum = new System.Decimal(new int[] {
																	240,
																	0,
																	0,
																	0});
			this.nudSpan.Name = "nudSpan";
			this.nudSpan.Size = new System.Drawing.Size(48, 19);
			this.nudSpan.TabIndex = 6;
			this.nudSpan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudSpan.Value = new System.Decimal(new int[] {
																  180,
																  0,
																  0,
																  0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(296, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "日間を検証対象とする";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
																					  this.mItemOpen,
																					  this.mItemClose});
			this.menuItem1.Text = "ファイル(&F)";
			// 
			// mItemOpen
			// 
			this.mItemOpen.Index = 0;
			this.mItemOpen.Text = "抽出結果ファイルを開く(&O)...";
			this.mItemOpen.Click += new System.EventHandler(this.mItemOpen_Click);
			// 
			// mItemClose
			// 
			this.mItemClose.Index = 1;
			this.mItemClose.Text = "終了(&X)";
			this.mItemClose.Click += new System.EventHandler(this.mItemClose_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "始動日から";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ValidateMainDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(434, 139);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nudSpan);
			this.Controls.Add(this.cmbAnalyzer);
			this.Controls.Add(this.proBar);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.linkSpan);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "ValidateMainDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "急騰予知 抽出結果検証";
			((System.ComponentModel.ISupportInitialize)(this.nudSpan)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _spanLink_AvalabeChanged(object sender, EventArgs e)
		{
			UpdateButtonEnabledState();
		}

		private void builder_OnExecute(object sender, EventArgs e)
		{
			// Advances one step per builder OnExecute event; Execute resets the bar to zero and
			// sets its maximum before building.
			this.proBar.Value ++;
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			Execute();
		}

		private void mItemClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void mItemOpen_Click(object sender, EventArgs e)
		{
			// Reached from mItemOpen, which Init hides once a file has loaded.
			LoadFromFile();
		}






	}
}

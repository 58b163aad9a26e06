/*
 * Shows one tree node per analyzer item, built from the analyzer list and the condition-text
 * reader, and hosts the selected condition's two views in the PreMain and Unqualified tabs. Views
 * are created the first time a condition node is shown and reused afterwards. Apply and OK both
 * push edited conditions back to their analyzers and raise ConditionApplied, while New adds an
 * analyzer made in NewConditionDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.ConditionViews;

namespace jp.co.lordario.Dratanor.Controls.Dialogs
{
	/// <summary>
	/// 分析条件の一覧をツリーで表示し、選択した条件をビューで編集・適用するダイアログです。
	/// </summary>
	public class AnalysisConditionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView tvConditions;
		private System.Windows.Forms.ImageList ilConditions;
		private System.Windows.Forms.TabControl tabViews;
		private System.Windows.Forms.TabPage tpPreMain;
		private System.Windows.Forms.TabPage tpUnqualified;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private ConditionTextXmlReader _textReader;
		private DratanorAnalyzerCollection _analyzers;

		/// <summary>
		/// 編集した条件を適用したときに発生します。
		/// </summary>
		public event EventHandler ConditionApplied;

		public AnalysisConditionDialog()
		{
			InitializeComponent();
			tvConditions.AfterSelect += new TreeViewEventHandler(tvConditions_AfterSelect);
			btnNew.Click += new EventHandler(btnNew_Click);
			btnApply.Click += new EventHandler(btnApply_Click);
			// OK shares the Apply handler; its DialogResult is OK, so a modal dialog also closes
			// after the handler runs.
			btnOK.Click += new EventHandler(btnApply_Click);
		}

		/// <summary>
		/// 条件の表示文言
		/// </summary>
		public ConditionTextXmlReader TextReader
		{
			get { return _textReader; }
			// Setting either property rebuilds the tree from scratch, and the tree stays empty
			// until both TextReader and Analyzers are set.
			set { _textReader = value; BuildTree(); }
		}

		/// <summary>
		/// 編集する分析条件の一覧
		/// </summary>
		public DratanorAnalyzerCollection Analyzers
		{
			get { return _analyzers; }
			set { _analyzers = value; BuildTree(); }
		}

		/// <summary>
		/// 指定した分析条件を選択し、種類が一致する最初の条件を開きます。一致する条件がなければ分析条件を選択します。
		/// </summary>
		public void SetDefaultAnalyzer(DratanorAnalyzerItem item, EnumAnalysisType type)
		{
			foreach (AnalyzerItemNode aNode in tvConditions.Nodes)
			{
				if (aNode.Analyzer != item)
				{
					continue;
				}
				TreeNode selected = aNode;
				foreach (RootConditionNode root in aNode.Nodes)
				{
					foreach (ConditionNode cNode in root.Nodes)
					{
						// The selected == aNode test keeps the first condition whose Type shares a
						// flag with type; later matches are ignored.
						if (selected == aNode && (cNode.Condition.Type & type) != EnumAnalysisType.None)
						{
							selected = cNode;
						}
					}
				}
				aNode.Expand();
				tvConditions.SelectedNode = selected;
				// Called directly as well, because assigning a node that is already selected
				// raises no AfterSelect.
				ShowNode(selected);
				return;
			}
		}

		private void BuildTree()
		{
			tvConditions.Nodes.Clear();
			if (_textReader == null || _analyzers == null)
			{
				return;
			}
			foreach (DratanorAnalyzerItem item in _analyzers)
			{
				AddAnalyzerNode(item);
			}
		}

		private AnalyzerItemNode AddAnalyzerNode(DratanorAnalyzerItem item)
		{
			AnalyzerItemNode node = new AnalyzerItemNode(item, _textReader);
			foreach (TreeNode root in node.Nodes)
			{
				// Index 1 is the image slot that the designer code gives to root condition nodes.
				root.ImageIndex = 1;
				root.SelectedImageIndex = 1;
			}
			tvConditions.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// 条件ノードのビューを右側のタブに表示します。ビューは初めて表示するときに作成します。
		/// </summary>
		private void ShowNode(TreeNode node)
		{
			ConditionNode cNode = node as ConditionNode;
			// Controls.Clear removes the cached view containers without disposing them, so they
			// can be added again later.
			tpPreMain.Controls.Clear();
			tpUnqualified.Controls.Clear();
			if (cNode == null)
			{
				return;
			}
			if (cNode.PreMainView == null)
			{
				// The panels are placed in the tabs and set to fill them before CreateView builds
				// the views inside.
				Panel preMain = new Panel();
				Panel unqualified = new Panel();
				tpPreMain.Controls.Add(preMain);
				tpUnqualified.Controls.Add(unqualified);
				preMain.AutoScroll = unqualified.AutoScroll = true;
				preMain.Dock = unqualified.Dock = DockStyle.Fill;
				cNode.CreateView(preMain, unqualified);
			}
			else
			{
				tpPreMain.Controls.Add(cNode.PreMainView.ViewContainer);
				tpUnqualified.Controls.Add(cNode.UnqualifiedView.ViewContainer);
			}
		}

		private void tvConditions_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowNode(e.Node);
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			foreach (AnalyzerItemNode aNode in tvConditions.Nodes)
			{
				// Only analyzers with edits are updated; ConditionApplied is raised afterwards
				// even when nothing was edited.
				if (aNode.IsConditionEdited)
				{
					aNode.UpdateCondition();
				}
			}
			if (ConditionApplied != null)
			{
				ConditionApplied(this, EventArgs.Empty);
			}
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			using (NewConditionDialog dlg = new NewConditionDialog())
			{
				dlg.Analyzers = _analyzers;
				dlg.StartPosition = FormStartPosition.CenterParent;
				if (dlg.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// The new item is appended and given its own node without BuildTree, so existing
				// nodes keep their views and unsaved edits.
				_analyzers.Add(dlg.NewAnalyzerItem);
				tvConditions.SelectedNode = AddAnalyzerNode(dlg.NewAnalyzerItem);
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.tvConditions = new System.Windows.Forms.TreeView();
			this.ilConditions = new System.Windows.Forms.ImageList();
			this.tabViews = new System.Windows.Forms.TabControl();
			this.tpPreMain = new System.Windows.Forms.TabPage();
			this.tpUnqualified = new System.Windows.Forms.TabPage();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ilConditions (0: 分析条件, 1: 指数・一般条件, 2: 条件。画像は空白)
			// 
			this.ilConditions.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 3; i++)
			{
				this.ilConditions.Images.Add(new Bitmap(16, 16));
			}
			// 
			// tvConditions
			// 
			this.tvConditions.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvConditions.HideSelection = false;
			this.tvConditions.ImageList = this.ilConditions;
			this.tvConditions.Name = "tvConditions";
			this.tvConditions.Width = 240;
			// 
			// tabViews
			// 
			this.tabViews.Controls.Add(this.tpPreMain);
			this.tabViews.Controls.Add(this.tpUnqualified);
			this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabViews.Name = "tabViews";
			this.tpPreMain.Name = "tpPreMain";
			this.tpPreMain.Text = "前提・主要条件";
			this.tpUnqualified.Name = "tpUnqualified";
			this.tpUnqualified.Text = "不合格条件";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnNew);
			this.pnlButtons.Controls.Add(this.btnApply);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Size = new System.Drawing.Size(800, 40);
			this.pnlButtons.Name = "pnlButtons";
			this.btnNew.Location = new System.Drawing.Point(8, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.Text = "新規作成";
			this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnApply.Location = new System.Drawing.Point(552, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.Text = "適用";
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(632, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(712, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "キャンセル";
			// 
			// AnalysisConditionDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Controls.Add(this.tabViews);
			this.Controls.Add(this.tvConditions);
			this.Controls.Add(this.pnlButtons);
			this.MinimizeBox = false;
			this.Name = "AnalysisConditionDialog";
			this.ShowInTaskbar = false;
			this.Text = "分析条件設定";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Creates a new analyzer item by cloning one chosen from a list and giving the clone a new name.
 * The caller sets Analyzers, which binds the list, selects its last item, enables OK and proposes
 * an unused default name. When OK succeeds, NewAnalyzerItem holds the writable clone; otherwise it
 * stays null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.Dialogs
{
	/// <summary>
	/// NewConditionDialog の概要の説明です。
	/// </summary>
	public class NewConditionDialog : System.Windows.Forms.Form
	{
		private const string NEW_NAME = "ユーザー定義";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lbConditions;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtNewName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private DratanorAnalyzerItem _newItem;
		public NewConditionDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// OK stays disabled until Analyzers receives a non-null collection.
			btnOK.Enabled = false;
			btnOK.Click += new EventHandler( btnOK_Click );
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		private string CreateDefaultNewName()
		{
			string newName = "";
			int i = 1;
			// Appends 1, 2, 3 and so on to the base name until the list has no exact match; if
			// suffixes 1 and 2 are already listed, it returns suffix 3.
			newName = NEW_NAME + (i++);
			while( lbConditions.FindStringExact( newName ) >= 0 ) newName = NEW_NAME + (i++);
			return newName;
		}

		private void CreateNewCondition()
		{
			DratanorAnalyzerItem item = lbConditions.SelectedItem as DratanorAnalyzerItem;
			if( item == null ) throw new InvalidOperationException( "分析条件が選択されいません。" );
			// Duplicate names are checked against the bound collection, not the displayed text.
			if( Analyzers.IndexOf( txtNewName.Text ) >= 0 ) throw new InvalidOperationException( "すでに同じ名前の分析条件があります。 別の名前を指定してください。" );
			_newItem = item.Clone() as DratanorAnalyzerItem;
			_newItem.Name = txtNewName.Text;
			// The clone is made writable even when the source item was read-only.
			_newItem.ReadOnly = false;
		}

		public DratanorAnalyzerCollection Analyzers
		{
			get { return lbConditions.DataSource as DratanorAnalyzerCollection; }
			set 
			{
				if( value != null )
				{
					lbConditions.DataSource = value;
					lbConditions.DisplayMember = "Name";
					lbConditions.SelectedIndex = lbConditions.Items.Count - 1;
					btnOK.Enabled = true;
					txtNewName.Text = CreateDefaultNewName();
				}
			}
		}

		public DratanorAnalyzerItem NewAnalyzerItem
		{
			get { return _newItem; }
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lbConditions = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNewName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(191, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "元になる分析条件を選択してください。";
			// 
			// lbConditions
			// 
			this.lbConditions.ItemHeight = 12;
			this.lbConditions.Location = new System.Drawing.Point(8, 48);
			this.lbConditions.Name = "lbConditions";
			this.lbConditions.Size = new System.Drawing.Size(272, 100);
			this.lbConditions.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(216, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "新しい分析条件の名前を入力してください。";
			// 
			// txtNewName
			// 
			this.txtNewName.Location = new System.Drawing.Point(8, 184);
			this.txtNewName.Name = "txtNewName";
			this.txtNewName.Size = new System.Drawing.Size(272, 19);
			this.txtNewName.TabIndex = 2;
			this.txtNewName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(128, 216);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(208, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(272, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "選択された分析条件を元に新しい条件を作成します。";
			// 
			// NewConditionDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(290, 248);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtNewName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbConditions);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewConditionDialog";
			this.ShowInTaskbar = false;
			this.Text = "新規分析条件作成";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if( txtNewName.Text.Length == 0 )
				{
					MessageBox.Show( this, "新しい条件名を入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
					// Setting DialogResult to None keeps the dialog open, since the OK button's
					// own DialogResult would otherwise close it.
					DialogResult = DialogResult.None;
					return;
				}
				CreateNewCondition();
			}
			catch( Exception ex )
			{
				// Errors from CreateNewCondition, such as a missing selection or a duplicate name,
				// also keep the dialog open.
				MessageBox.Show( this, ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				DialogResult = DialogResult.None;
			}
		}
	}
}

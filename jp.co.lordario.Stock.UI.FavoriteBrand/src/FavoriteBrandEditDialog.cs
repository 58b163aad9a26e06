/*
 * A form for editing all groups of a manager in a NamedBrandTreeView docked into the left panel:
 * creating, renaming and deleting groups, and adding and deleting brands. Each button handler runs
 * one action and shows any exception's message in an error box, so the actions signal a missing
 * selection by throwing InvalidOperationException. The new-group, rename, add-brand and
 * delete-brand buttons stay disabled until a non-null Manager is assigned, which also passes the
 * manager to the tree view. BrandDictionary is handed to the search dialog used for adding brands.
 * Edits made through the tree view's selection are followed by RefreshTreeNode so the tree shows
 * the manager's current state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// FavoriteBrandEditDialog の概要の説明です。
	/// </summary>
	public class FavoriteBrandEditDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnNewGroup;
		private System.Windows.Forms.Button btnRenameGroup;
		private System.Windows.Forms.Button btnDeleteGroup;
		private System.Windows.Forms.Button btnAddNewBrand;
		private System.Windows.Forms.Button btnDeleteBrand;
		private System.Windows.Forms.Button btnClose;
		
		/// <summary>
		/// Created in code, not in InitializeComponent. Its SelectedGroup and SelectedBrand are the
		/// targets of every edit below.
		/// </summary>
		private NamedBrandTreeView _treeView;
		private INamedBrandManager _editManager;
		private IBrandDictionary _bDic;

		public FavoriteBrandEditDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Filling panel1 gives the tree the left side of the form, with the buttons on the
			// right.
			_treeView = new NamedBrandTreeView();
			_treeView.Dock = DockStyle.Fill;
			panel1.Controls.Add(_treeView);

			// These buttons are enabled by the Manager setter, since their actions work on the
			// manager or on the tree built from it.
			btnNewGroup.Enabled = false;
			btnDeleteBrand.Enabled = false;
			btnRenameGroup.Enabled = false;
			btnAddNewBrand.Enabled = false;
			// Click handlers are wired here rather than in InitializeComponent.
			btnNewGroup.Click += new EventHandler(btnNewGroup_Click);
			btnDeleteBrand.Click += new EventHandler(btnDeleteBrand_Click);
			btnRenameGroup.Click += new EventHandler(btnRenameGroup_Click);
			btnAddNewBrand.Click += new EventHandler(btnAddNewBrand_Click);
			btnDeleteGroup.Click += new EventHandler(btnDeleteGroup_Click);
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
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

		private void AddNewGroup()
		{
			NamedBrandCollection newGroup =new AppendFavoriGroupHelper(this).CreateNew(Manager);
			if( newGroup != null )
			{
				// Refreshes only when a group was actually created; a cancelled input gives null.
				_treeView.RefreshTreeNode();
			}
		}

		private void DeleteGroup()
		{			
			// With no group selected this throws, and the click handler turns the exception into
			// an error box. Delete acts on whatever the tree view has selected.
			if( _treeView.SelectedGroup== null )
			{
				throw new InvalidOperationException("項目が選択されていません。");
			}
			_treeView.Delete();
		}

		private void DeleteBrand()
		{
			// Same selection check as DeleteGroup, but for a brand node; the tree view's Delete
			// performs the removal.
			if( _treeView.SelectedBrand == null )
			{
				throw new InvalidOperationException("項目が選択されていません。");
			}
			_treeView.Delete();
		}
		
		private void RenameGroup()
		{
			if( _treeView.SelectedGroup == null )
			{
				throw new InvalidOperationException("項目が選択されていません。");
			}
			using( InputDialog d = new InputDialog() )
			{
				d.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				d.Text = "名前の変更";
				d.InputText = _treeView.SelectedGroup.Name;

				while( d.ShowDialog(this) == DialogResult.OK )
				{
					// Keeping the same name ends the rename without any lookup. Any other name is
					// free only when GetBrands returns null; a taken name shows a notice and
					// reopens the dialog.
					if( d.InputText == _treeView.SelectedGroup.Name )
					{
						return;
					}
					if( Manager.GetBrands(d.InputText) == null )
					{
						// Renames the group object itself, then refreshes so the node text matches
						// the new name.
						_treeView.SelectedGroup.Name = d.InputText;
						_treeView.RefreshTreeNode();
						return;
					}
					else
					{
						MessageBox.Show(this, "すでに同じ名前のグループが存在します。別の名前を入力してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		private void AddNewBrand()
		{
			if( _treeView.SelectedGroup == null )
			{
				throw new InvalidOperationException("先に追加先のグループを選択してください。");				
			}
			using( BrandSearchDialog d = new BrandSearchDialog() )
			{
				d.BrandDictionary = _bDic;
				if( d.ShowDialog(this) == DialogResult.OK )
				{
					// Adds the brand only when the search dialog returns OK, then refreshes the
					// tree to show it.
					_treeView.SelectedGroup.Add(d.SelectedBrand);
					_treeView.RefreshTreeNode();
				}
			}

		}
		/// <summary>
		/// 編集する INamedBrandManager
		/// </summary>
		public INamedBrandManager Manager
		{
			get
			{
				return _editManager;
			}
			set
			{
				// A null value is ignored, leaving the previous manager and button states
				// unchanged.
				if( value != null )
				{
					_editManager = value;
					_treeView.Manager = _editManager;
					btnNewGroup.Enabled = true;
					btnDeleteBrand.Enabled = true;
					btnRenameGroup.Enabled = true;
					btnAddNewBrand.Enabled = true;
				}
			}
		}

		/// <summary>
		/// BrandDictionary
		/// </summary>
		public IBrandDictionary BrandDictionary
		{
			get
			{
				return _bDic;
			}
			set
			{
				_bDic = value;
			}
		}
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnNewGroup = new System.Windows.Forms.Button();
			this.btnRenameGroup = new System.Windows.Forms.Button();
			this.btnDeleteGroup = new System.Windows.Forms.Button();
			this.btnAddNewBrand = new System.Windows.Forms.Button();
			this.btnDeleteBrand = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(208, 288);
			this.panel1.TabIndex = 0;
			// 
			// btnNewGroup
			// 
			this.btnNewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNewGroup.Location = new System.Drawing.Point(232, 16);
			this.btnNewGroup.Name = "btnNewGroup";
			this.btnNewGroup.Size = new System.Drawing.Size(128, 23);
			this.btnNewGroup.TabIndex = 1;
			this.btnNewGroup.Text = "新規グループ";
			// 
			// btnRenameGroup
			// 
			this.btnRenameGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRenameGroup.Location = new System.Drawing.Point(232, 40);
			this.btnRenameGroup.Name = "btnRenameGroup";
			this.btnRenameGroup.Size = new System.Drawing.Size(128, 23);
			this.btnRenameGroup.TabIndex = 1;
			this.btnRenameGroup.Text = "グループ名変更";
			// 
			// btnDeleteGroup
			// 
			this.btnDeleteGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteGroup.Location = new System.Drawing.Point(232, 104);
			this.btnDeleteGroup.Name = "btnDeleteGroup";
			this.btnDeleteGroup.Size = new System.Drawing.Size(128, 23);
			this.btnDeleteGroup.TabIndex = 1;
			this.btnDeleteGroup.Text = "グループの削除";
			// 
			// btnAddNewBrand
			// 
			this.btnAddNewBrand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddNewBrand.Location = new System.Drawing.Point(232, 64);
			this.btnAddNewBrand.Name = "btnAddNewBrand";
			this.btnAddNewBrand.Size = new System.Drawing.Size(128, 23);
			this.btnAddNewBrand.TabIndex = 1;
			this.btnAddNewBrand.Text = "銘柄の追加";
			// 
			// btnDeleteBrand
			// 
			this.btnDeleteBrand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteBrand.Location = new System.Drawing.Point(232, 128);
			this.btnDeleteBrand.Name = "btnDeleteBrand";
			this.btnDeleteBrand.Size = new System.Drawing.Size(128, 23);
			this.btnDeleteBrand.TabIndex = 1;
			this.btnDeleteBrand.Text = "銘柄の削除";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(232, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(128, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "閉じる(&C)";
			// 
			// FavoriteBrandEditDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 12F);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(386, 288);
			this.Controls.Add(this.btnNewGroup);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnRenameGroup);
			this.Controls.Add(this.btnDeleteGroup);
			this.Controls.Add(this.btnAddNewBrand);
			this.Controls.Add(this.btnDeleteBrand);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FavoriteBrandEditDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "お気に入り銘柄編集";
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// The handlers below each run one action and report any exception in an error box. The
		/// dialog is never closed, because these buttons have no DialogResult.
		/// </summary>
		private void btnNewGroup_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewGroup();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	
		private void btnDeleteBrand_Click(object sender, EventArgs e)
		{
			try
			{
				DeleteBrand();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		private void btnRenameGroup_Click(object sender, EventArgs e)
		{
			try
			{
				RenameGroup();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnAddNewBrand_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewBrand();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnDeleteGroup_Click(object sender, EventArgs e)
		{
			try
			{
				DeleteGroup();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion


	}
}

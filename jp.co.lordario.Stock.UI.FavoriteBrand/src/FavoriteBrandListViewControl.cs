/*
 * Wraps a NamedBrandTreeView of brand groups with a bottom bar of edit, delete and refresh links.
 * The tree is built in the constructor and gets its data through Manager. Brand selections in the
 * tree are passed on as SelectedBrandChanged, and delete and refresh go straight to the tree. Edit
 * is only raised as EditMenuClick for the host to handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
    public class FavoriteBrandListViewControl : UserControl
    {
        private Container components = null;
        private Panel panel1;
        private LinkLabel lnkEdit;
        private LinkLabel lnkDelete;
        private LinkLabel lnkUpdate;

        private NamedBrandTreeView _treeView;

        public event BrandChangeEventHandler SelectedBrandChanged;
        public event EventHandler EditMenuClick;

        public FavoriteBrandListViewControl()
        {
            InitializeComponent();

            _treeView = new NamedBrandTreeView();
            _treeView.AfterSelect += new TreeViewEventHandler(_treeView_AfterSelect);
            _treeView.Dock = DockStyle.Fill;
            this.Controls.Add(_treeView);
            // Bringing the tree to the front makes it docked last, so it fills the space left
            // above the bottom-docked link panel.
            _treeView.BringToFront();
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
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
        private void Delete()
        {
            _treeView.Delete();
        }
        #region Properties

        public INamedBrandManager Manager
        {
            get
            {
                return _treeView.Manager;
            }
            set
            {
                // Assigning a non-null manager makes the tree rebuild its nodes, while null is
                // ignored by the tree.
                _treeView.Manager = value;
            }
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lnkUpdate = new System.Windows.Forms.LinkLabel();
            this.lnkDelete = new System.Windows.Forms.LinkLabel();
            this.lnkEdit = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lnkUpdate);
            this.panel1.Controls.Add(this.lnkDelete);
            this.panel1.Controls.Add(this.lnkEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 152);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 24);
            this.panel1.TabIndex = 0;
            // 
            // lnkUpdate
            // 
            this.lnkUpdate.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkUpdate.Location = new System.Drawing.Point(88, 5);
            this.lnkUpdate.Name = "lnkUpdate";
            this.lnkUpdate.Size = new System.Drawing.Size(30, 18);
            this.lnkUpdate.TabIndex = 2;
            this.lnkUpdate.TabStop = true;
            this.lnkUpdate.Text = "更新";
            this.lnkUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUpdate_LinkClicked);
            // 
            // lnkDelete
            // 
            this.lnkDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lnkDelete.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkDelete.Location = new System.Drawing.Point(48, 4);
            this.lnkDelete.Name = "lnkDelete";
            this.lnkDelete.Size = new System.Drawing.Size(30, 18);
            this.lnkDelete.TabIndex = 1;
            this.lnkDelete.TabStop = true;
            this.lnkDelete.Text = "削除";
            this.lnkDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDelete_LinkClicked);
            // 
            // lnkEdit
            // 
            this.lnkEdit.LinkColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lnkEdit.Location = new System.Drawing.Point(8, 5);
            this.lnkEdit.Name = "lnkEdit";
            this.lnkEdit.Size = new System.Drawing.Size(30, 18);
            this.lnkEdit.TabIndex = 0;
            this.lnkEdit.TabStop = true;
            this.lnkEdit.Text = "編集";
            this.lnkEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEdit_LinkClicked);
            // 
            // FavoriteBrandListViewControl
            // 
            this.Controls.Add(this.panel1);
            this.Name = "FavoriteBrandListViewControl";
            this.Size = new System.Drawing.Size(200, 176);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void _treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SelectedBrandChanged != null)
            {
                // Only brand nodes are forwarded; group nodes and the empty-group placeholder
                // carry no Brand tag.
                Brand b = e.Node.Tag as Brand;
                if (b != null)
                {
                    SelectedBrandChanged(this, b);
                }
            }
        }
        private void lnkEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (EditMenuClick != null)
            {
                EditMenuClick(this, e);
            }
        }

        private void lnkDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Errors from deletion are shown in a dialog instead of escaping the link click.
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lnkUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Rebuilds all nodes from the manager and reselects the previously selected group only
            // if the manager returns the same collection object.
            _treeView.RefreshTreeNode();
        }
    }
}

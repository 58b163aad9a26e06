/*
 * A modal form that lets the user pick one group from a manager and add a single brand to it.
 * Setting Manager fills the list box and selects the first group, creating one group if the
 * manager has none. Setting Brand shows the brand in the label. OK is enabled only when a group is
 * selected and a brand is set. The OK button's DialogResult closes the form unless AddBrand or the
 * error handler resets DialogResult to None, which keeps the dialog open after a duplicate or a
 * failure. New groups come from AppendFavoriGroupHelper and are appended to the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
    /// <summary>
    /// FavoriteBrandAppendDialog の概要の説明です。
    /// </summary>
    public class FavoriteBrandAppendDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbGroup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblBrand;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNewGroup;
        private System.ComponentModel.Container components;

        private jp.co.lordario.Stock.INamedBrandManager _manager;
        private jp.co.lordario.Stock.Brand _targetBrand;

        public FavoriteBrandAppendDialog()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // Stays disabled until the Manager and Brand setters both run; each of them recomputes
            // it through UpdateButtonEnabled.
            btnOK.Enabled = false;
        }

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

        private void SetGroupList()
        {
            // With no manager the list is left as it is.
            if (Manager == null)
            {
                return;
            }
            lbGroup.Items.Clear();
            string[] names = Manager.GetNames();
                
            if( names.Length == 0 )
            {
                //お気に入り銘柄がない場合は自動的に1つ作る
                Manager.CreateNew("お気に入り1");
                names = Manager.GetNames();
            }
                
            foreach(string name in names)
            {
                lbGroup.Items.Add(name);
            }
            // Selects the first group so OK can be enabled at once. The list is expected to hold
            // at least one name here because an empty manager gets a group created above.
            lbGroup.SelectedIndex = 0;
        }

        private void UpdateButtonEnabled()
        {
            // Example: Manager set with two groups but Brand not yet set gives SelectedIndex 0 and
            // Brand null, so OK stays disabled.
            btnOK.Enabled = lbGroup.SelectedIndex >= 0  &&  Brand != null;
        }
        private void AddNewGroup()
        {
            NamedBrandCollection newgroup = new AppendFavoriGroupHelper(this).CreateNew(Manager);
            if( newgroup != null )
            {
                // Only the name is appended; the selection does not move, so OK still targets the
                // previously selected group.
                lbGroup.Items.Add(newgroup.Name);
            }

        }
        private void AddBrand()
        {
            // lbGroup.Text is the selected group's name, which also serves as its key in the
            // manager.
            NamedBrandCollection bc = Manager.GetBrands(lbGroup.Text);
            if( bc.IndexOf(this.Brand.BrandID) >= 0 )
            {
                MessageBox.Show(this, @"この銘柄はすでに登録されています。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // This runs inside the OK click, so resetting DialogResult cancels the automatic
                // close and lets the user choose another group.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                Manager.GetBrands(lbGroup.Text).Add(this.Brand);
            }
        }

        public jp.co.lordario.Stock.INamedBrandManager Manager
        {
            get
            {
                return _manager;
            }
            set
            {
                // A null value is ignored, so the earlier manager and its list remain.
                if( value == null )
                {
                    return;
                }
                _manager =value;
                // The list must be filled and a group selected before the button state is
                // recomputed, or OK would stay disabled.
                SetGroupList();
                UpdateButtonEnabled();
            }
        }

        /// <summary>
        /// 追加するブランド
        /// </summary>
        public jp.co.lordario.Stock.Brand Brand
        {
            get
            {
                return _targetBrand;
            }
            set
            {
                _targetBrand = value;
                // Shows the brand's ToString in the label, then recomputes the button state
                // because OK needs a brand.
                this.lblBrand.Text = _targetBrand.ToString();
                UpdateButtonEnabled();
            }
        }
        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。 
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbGroup = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblBrand = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNewGroup = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbGroup
            // 
            this.lbGroup.ItemHeight = 12;
            this.lbGroup.Location = new System.Drawing.Point(104, 48);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(200, 148);
            this.lbGroup.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(328, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "追加する銘柄";
            // 
            // lblBrand
            // 
            this.lblBrand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBrand.Location = new System.Drawing.Point(104, 16);
            this.lblBrand.Name = "lblBrand";
            this.lblBrand.Size = new System.Drawing.Size(200, 23);
            this.lblBrand.TabIndex = 3;
            this.lblBrand.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "追加先のグループ";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(328, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "キャンセル";
            // 
            // btnNewGroup
            // 
            this.btnNewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNewGroup.Location = new System.Drawing.Point(328, 72);
            this.btnNewGroup.Name = "btnNewGroup";
            this.btnNewGroup.Size = new System.Drawing.Size(112, 23);
            this.btnNewGroup.TabIndex = 1;
            this.btnNewGroup.Text = "新規グループ";
            this.btnNewGroup.Click += new System.EventHandler(this.btnNewGroup_Click);
            // 
            // FavoriteBrandAppendDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 12F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(458, 214);
            this.Controls.Add(this.lblBrand);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbGroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNewGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FavoriteBrandAppendDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "お気に入り銘柄の追加";
            this.ResumeLayout(false);
        }
        #endregion

        #region イベントハンドラ
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                AddBrand();
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Keeps the dialog open after an error so the user can retry or cancel.
                this.DialogResult = DialogResult.None;
            }
        }
  
        private void btnNewGroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                AddNewGroup();
            }
            catch(Exception ex)
            {
                // Errors here are reported only. This button has no DialogResult, so the dialog
                // stays open either way.
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}

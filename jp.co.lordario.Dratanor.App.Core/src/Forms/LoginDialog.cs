/*
 * Login dialog that collects a user name and password and checks them against a web service.
 * Login() calls the private Login, which rejects blank fields, calls the service with the product
 * version and turns any non-success result into an exception. The exception type picks the
 * outcome: ApplicationException shows the error and keeps the dialog open, while
 * InvalidOperationException shows the error, opens the product home page and closes the dialog
 * with Cancel. A success with a message shows it as information; the UserName and Password
 * properties read and write the two text boxes directly.
 */
namespace jp.co.lordario.Dratanor.App.Core.Forms {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    
    using System.Resources;
    
    
    
    /// <summary>
    /// 認証情報取得ダイアログ
    /// </summary>
    public class LoginDialog : System.Windows.Forms.Form {
        
        private System.Windows.Forms.Label label1;
        
        private System.Windows.Forms.Label label2;
        
        private System.Windows.Forms.Button btnOK;
        
        private System.Windows.Forms.Button btnCancel;
        
        private System.Windows.Forms.TextBox txtUser;
        
        private System.Windows.Forms.TextBox txtPswd;
        
        private System.ComponentModel.Container components;
        
        public LoginDialog() {
            InitializeComponent();
            // Both boxes select their whole text on focus so retyping replaces the old entry.
            txtUser.Enter += new System.EventHandler(TextBox_Focused);
            txtPswd.Enter += new System.EventHandler(TextBox_Focused);
            txtUser.Focus();
        }
        
        /// <summary>
        /// 
        ///                 Clean up any resources being used.
        ///             
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// テキストボックスにフォーカスが移った時すべて選択状態にする
        /// </summary>
        private void TextBox_Focused(object sender, System.EventArgs e) {
            TextBox t = (sender as TextBox);
            if ((t != null)) {
                // Non-TextBox senders are ignored.
                t.SelectAll();
            }
        }
        
        #region 認証処理

        /// <summary>
        /// Returns normally only on success; every failure is reported by throwing, and Login()
        /// decides what to do by the exception type.
        /// </summary>
        private void Login(string user, string pswd) {

            
            if (user == null || user.Length == 0)
            {
                throw new InvalidOperationException("ユーザー名を入力してください。");

            }

            if (pswd == null || pswd.Length == 0)
            {
                throw new InvalidOperationException("パスワードを入力してください。");
            }


            // The service proxy is disposed after the single call by the using block.
            using (jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.UserSettingService r =

                new jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.UserSettingService())
            {
                // The endpoint comes from configuration and is set before the call.
                r.Url = jp.co.lordario.Dratanor.App.Core.Config.Util.XmlWebServiceUrl;
                jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.LoginResultInfo result = 
                    r.Login(user, pswd, Application.ProductVersion);

                if (result.Result != jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.LoginResultType.Success)
                { 
                    // The Other result passes the server message unchanged as
                    // InvalidOperationException; every other failure becomes ApplicationException
                    // with a fixed prefix.
                    if (result.Result == jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting.LoginResultType.Other)
                    {
                        throw new InvalidOperationException(result.Message);

                    } else
                    {
                        throw new ApplicationException("ログインできませんでした。\r\n" + result.Message);
                    }
                    
                } else if (result.Message != null && result.Message.Length > 0)
                { 
                    // A successful login can still carry a notice, shown only when the message is
                    // non-empty.
                    MessageBoxService.ShowInfomationMessage(this, result.Message);
                }
            }
        }

        #endregion
        /// <summary>
        /// ユーザー名
        /// </summary>
        public string UserName {
            get {
                return txtUser.Text;
            }
            set {
                txtUser.Text = value;
            }
        }
        
        /// <summary>
        /// パスワード
        /// </summary>
        public string Password {
            get {
                return txtPswd.Text;
            }
            set {
                txtPswd.Text = value;
            }
        }
        
        #region ログイン処理

        /// <summary>
        /// ログイン処理
        /// </summary>
        public bool Login()
        {
            try
            {
                // Reads the current text box contents, so values set through UserName and Password
                // are used.
                this.Login(txtUser.Text, txtPswd.Text);
                return true;
            }
            catch (ApplicationException aex)
            {
                MessageBoxService.ShowErrorMessage(this, aex);
               
                // The dialog stays open so the user can correct the entry and try again.
                return false;
            }
            catch (InvalidOperationException ioe)
            {
                MessageBoxService.ShowErrorMessage(this, ioe);
                // Opens the page named by the productHomePageUrl app setting before closing the
                // dialog.
                System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["productHomePageUrl"]);
                // Setting Cancel before Close lets the caller treat this path as a cancelled
                // login.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return false;
            }
        }

        #endregion
        #region Windows Form Designer generated code
        
        /// <summary>
        /// 
        ///             Required method for Designer support - do not modify
        ///             the contents of this method with the code editor.
        ///         
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoginDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPswd = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "ユーザー名 :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label2.Location = new System.Drawing.Point(13, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "パスワード :";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(64, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(144, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            // 
            // txtUser
            // 
            this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUser.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtUser.Location = new System.Drawing.Point(80, 14);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(192, 19);
            this.txtUser.TabIndex = 5;
            this.txtUser.Text = "";
            // 
            // txtPswd
            // 
            this.txtPswd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPswd.Location = new System.Drawing.Point(80, 46);
            this.txtPswd.Name = "txtPswd";
            this.txtPswd.PasswordChar = '●';
            this.txtPswd.Size = new System.Drawing.Size(192, 19);
            this.txtPswd.TabIndex = 5;
            this.txtPswd.Text = "";
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(282, 112);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPswd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ログイン";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion	
    }
}

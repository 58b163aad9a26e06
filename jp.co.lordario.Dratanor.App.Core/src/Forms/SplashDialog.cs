/*
 * Borderless splash window centred on the screen that shows the program's version and a progress
 * message supplied during startup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// SplachÁîªÈù¢
	/// </summary>
	public class SplashDialog : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblVersion;
		private System.ComponentModel.Container components = null;
		#endregion

		#region constructor & finalizer
		public SplashDialog()
		{
			InitializeComponent();
			// The version label is set after InitializeComponent because the label does not exist
			// before it.
			SetVersionLabel();
		}

	/// <summary>
		/// Clean up any resources being used.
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
		#endregion

		/// <summary>
		/// ÁîªÈù¢ÁîüÊàê
		/// </summary>
		private void SetVersionLabel()
		{
			FileVersionInfo ver =
				FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
			lblVersion.Text = string.Format("バージョン {0}.{1}", ver.FileMajorPart, ver.FileMinorPart);
		}

		/// <summary>
		/// „É°„ÉÉ„Çª„Éº„Ç∏Ë°®Á§∫
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="msg"> „É°„ÉÉ„Çª„Éº„Ç∏</param>
		public void NotifiedMessage(object sender, string msg)
		{
			// The signature matches an (object, string) event handler, so this can be subscribed
			// to a startup progress event.
			lblMessage.Text = msg;
			// Refresh repaints at once, so the new message appears immediately instead of waiting
			// for the next paint cycle.
			this.Refresh();
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashDialog));
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("MS UI Gothic", 12F);
			this.lblMessage.Location = new System.Drawing.Point(8, 176);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(304, 48);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblVersion.Location = new System.Drawing.Point(16, 136);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(288, 23);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "バージョン X.X";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SplashDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashDialog";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

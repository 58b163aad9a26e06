/*
 * Shows the chart colours, chart font and two on/off options from an app config manager, lets the
 * user edit them, and writes them back. Assigning AppConfigManager stores the manager and fills
 * the controls through SetControlValue. Each colour swatch is a Label whose BackColor holds the
 * colour, and all swatches share ColorLabel_Click, which uses the ColorDialog of the base class.
 * UpdateConfigValue copies the controls back into the app config and into the line settings of the
 * data config, so it needs AppConfigManager to be assigned first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>
	/// チャートの設定用コントロールの基本クラス。
	/// </summary>
	public class BaseChartSettingControl
		: jp.co.lordario.Stock.UI.ChartLineSettingControlBase
	{

		/// <summary>フォント選択ダイアログ</summary>
		private System.Windows.Forms.FontDialog fontDialog1;

		/// <summary>チャート背景色ラベル</summary>
		private System.Windows.Forms.Label label2;
		/// <summary>チャート背景色</summary>
		private System.Windows.Forms.Label lblChartBackColor;
		/// <summary>チャート前景色ラベル</summary>
		private System.Windows.Forms.Label label3;
		/// <summary>チャート前景色</summary>
		private System.Windows.Forms.Label lblChartForeColor;
		/// <summary>チャート境界線色</summary>
		private System.Windows.Forms.Label lblChartBorderColor;
		/// <summary>チャート境界線色ラベル</summary>
		private System.Windows.Forms.Label label6;
		/// <summary>タイトル文字色</summary>
		private System.Windows.Forms.Label lblTitleColor;
		/// <summary>タイトル文字色ラベル</summary>
		private System.Windows.Forms.Label label8;
		/// <summary>チャートタイトル背景色1ラベル</summary>
		private System.Windows.Forms.Label label9;
		/// <summary>タイトル背景色1</summary>
		private System.Windows.Forms.Label lblTitleBackColor1;
		/// <summary>タイトル背景色2</summary>
		private System.Windows.Forms.Label lblTitleBackColor2;
		/// <summary>チャートフォントラベル</summary>
		private System.Windows.Forms.Label label12;
		/// <summary>買いランプ色ラベル</summary>
		private System.Windows.Forms.Label label18;
		/// <summary>チャートフォント</summary>
		private System.Windows.Forms.Button btnFont;
		/// <summary>タイトル背景色2ラベル</summary>
		private System.Windows.Forms.Label label4;
		/// <summary>売りランプ色ラベル</summary>
		private System.Windows.Forms.Label label7;
		
		/// <summary>買いランプ色</summary>
		private System.Windows.Forms.Label lblBuyColor;
		/// <summary>売りランプ色</summary>
		private System.Windows.Forms.Label lblSelColor;
		/// <summary>S活性度色</summary>
		private System.Windows.Forms.Label lblSBriskColor;
		/// <summary>S活性度色ラベル</summary>
		private System.Windows.Forms.Label label5;
		/// <summary>M活性度色</summary>
		private System.Windows.Forms.Label lblMBriskColor;
		/// <summary>M活性度色ラベル</summary>
		private System.Windows.Forms.Label label11;
		/// <summary>L乖離度色</summary>
		private System.Windows.Forms.Label lblLDissColor;
		/// <summary>L乖離度色ラベル</summary>
		private System.Windows.Forms.Label label10;
		/// <summary>M乖離度色</summary>
		private System.Windows.Forms.Label lblMDissColor;
		/// <summary>M乖離度</summary>
		private System.Windows.Forms.Label label14;
		/// <summary>出来高平均</summary>
		private System.Windows.Forms.Label label13;
		/// <summary>出来高平均</summary>
		private System.Windows.Forms.Label lblVolAveColor;
		/// <summary>特殊な文字</summary>
		private System.Windows.Forms.Label lblOtherColor;
		/// <summary>特殊な文字</summary>
		private System.Windows.Forms.Label label15;
		/// <summary>
		/// Mirrors config.UseSmoothingMode; it is read in SetControlValue and written in
		/// UpdateConfigValue.
		/// </summary>
		private CheckBox chkUseSmoothing;
		/// <summary>
		/// Mirrors config.UseNewWindowAtWeb, both when loading and when saving.
		/// </summary>
		private CheckBox UseNewWindow;

		/// <summary>Zizai設定マネージャ</summary>
		private DratanorAppConfigManagerBase _appConfigMng;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public BaseChartSettingControl()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// Copies the config into the controls. It runs on every assignment to AppConfigManager, so
		/// any edits not yet saved are overwritten.
		/// </summary>
		private void SetControlValue()
		{
			// Assigning null to the manager leaves the controls showing their previous values.
			if (this.AppConfigManager == null)
			{
				return;
			}

			// App-level colours and the font come from AppConfig; the line colours come from a
			// separate data config further down.
			DratanorAppConfig config = this.AppConfigManager.AppConfig;

			// チャート設定
			this.lblChartBackColor.BackColor = config.ChartBackColor;
			this.lblChartBorderColor.BackColor = config.ChartBorderColor;
			this.lblChartForeColor.BackColor = config.ChartForeColor;
			this.lblTitleBackColor1.BackColor = config.TitleGradColor1;
			this.lblTitleBackColor2.BackColor = config.TitleGradColor2;
			this.lblTitleColor.BackColor = config.TitleForeColor;
			this.lblBuyColor.BackColor = config.BuyColor;
			this.lblSelColor.BackColor = config.SelColor;
			this.lblOtherColor.BackColor = config.UserColor;
			// The button is drawn in the chosen font and labelled with its name, so it doubles as
			// a preview.
			this.btnFont.Font = new Font(config.FontName, config.FontSize);
			this.btnFont.Text = btnFont.Font.Name;

			// ライン(SL以外) 
			DratanorDataConfigBase cfg = this.AppConfigManager.ConfigManager.GetDataConfig();
			// These five line colours are the same ones UpdateConfigValue writes back to the
			// object returned by GetDataConfig.
			this.lblSBriskColor.BackColor = cfg.SHighLow.LineColor;
			this.lblMBriskColor.BackColor = cfg.MHighLow.LineColor;
			this.lblMDissColor.BackColor = cfg.MLine.LineColor;
			this.lblLDissColor.BackColor = cfg.LLine.LineColor;
			this.lblVolAveColor.BackColor = cfg.VolumeAve.LineColor;

			this.chkUseSmoothing.Checked = config.UseSmoothingMode;

			this.UseNewWindow.Checked = config.UseNewWindowAtWeb;
		}

		/// <summary>
		/// コントロールの値を設定に反映。
		/// </summary>
		public override void UpdateConfigValue()
		{
			// Every value that SetControlValue loads is written back here. A load followed by a
			// save with no edits therefore stores the same colours and flags again.
			DratanorAppConfig config = this.AppConfigManager.AppConfig;

			// データ設定
			DratanorDataConfigBase dataConfig = this.AppConfigManager.ConfigManager.GetDataConfig();

			// チャート設定
			config.BuyColor = this.lblBuyColor.BackColor;
			config.ChartBackColor = this.lblChartBackColor.BackColor;
			config.ChartBorderColor = this.lblChartBorderColor.BackColor;
			config.ChartForeColor = this.lblChartForeColor.BackColor;
			// Only the name and size of the button font are stored, so a style chosen in the font
			// dialog is not written to the config.
			config.FontName = this.btnFont.Font.Name;
			config.FontSize = this.btnFont.Font.Size;
			config.SelColor = this.lblSelColor.BackColor;
			config.TitleForeColor = this.lblTitleColor.BackColor;
			config.TitleGradColor1 = this.lblTitleBackColor1.BackColor;
			config.TitleGradColor2 = this.lblTitleBackColor2.BackColor;
			config.UserColor = this.lblOtherColor.BackColor;
			config.UseSmoothingMode = this.chkUseSmoothing.Checked;
			config.UseNewWindowAtWeb = this.UseNewWindow.Checked;

			// ライン(SL以外) 
			dataConfig.SHighLow.LineColor = this.lblSBriskColor.BackColor;
			// The colours go into the object returned by GetDataConfig, not into AppConfig.
			dataConfig.MHighLow.LineColor = this.lblMBriskColor.BackColor;
			dataConfig.MLine.LineColor = this.lblMDissColor.BackColor;
			dataConfig.LLine.LineColor = this.lblLDissColor.BackColor;
			dataConfig.VolumeAve.LineColor = this.lblVolAveColor.BackColor;

		}

		/// <summary>
		/// 設定マネージャ。
		/// </summary>
		public DratanorAppConfigManagerBase AppConfigManager
		{
			get { return this._appConfigMng; }
			set
			{
				// The field must be stored before SetControlValue runs, because that method reads
				// the manager back through this property.
				this._appConfigMng = value;
				this.SetControlValue();
			}
		}
		/// <summary>
		/// 色のラベルをクリック。
		/// </summary>
		/// <remarks>ダイアログで色を選択。</remarks>
		/// <param name="sender">イベント発行元</param>
		/// <param name="e">イベント引数</param>
		private void ColorLabel_Click(object sender, System.EventArgs e)
		{
			// Every colour swatch shares this handler; a sender that is not a Label is ignored.
			Label lbl = sender as Label;
			if (lbl == null)
			{
				return;
			}
			// ColorDialog comes from the base class; when it is null, clicking a swatch does
			// nothing.
			if (this.ColorDialog == null)
			{
				return;
			}
			// The dialog opens on the swatch's current colour, so pressing OK without a change
			// keeps that colour.
			this.ColorDialog.Color = lbl.BackColor;
			// OKを押された場合のみ色を設定する。
			if (this.ColorDialog.ShowDialog(this) == DialogResult.OK)
				lbl.BackColor = this.ColorDialog.Color;

		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.label2 = new System.Windows.Forms.Label();
			this.lblChartBackColor = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblChartForeColor = new System.Windows.Forms.Label();
			this.lblChartBorderColor = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblTitleColor = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblTitleBackColor1 = new System.Windows.Forms.Label();
			this.lblTitleBackColor2 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.btnFont = new System.Windows.Forms.Button();
			this.lblBuyColor = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblSelColor = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblSBriskColor = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblMBriskColor = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lblLDissColor = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblMDissColor = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.lblVolAveColor = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.lblOtherColor = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.chkUseSmoothing = new System.Windows.Forms.CheckBox();
			this.UseNewWindow = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 12);
			this.label2.TabIndex = 15;
			this.label2.Text = "チャート背景色";
			// 
			// lblChartBackColor
			// 
			this.lblChartBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblChartBackColor.Location = new System.Drawing.Point(96, 28);
			this.lblChartBackColor.Name = "lblChartBackColor";
			this.lblChartBackColor.Size = new System.Drawing.Size(48, 23);
			this.lblChartBackColor.TabIndex = 9;
			this.lblChartBackColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(173, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(76, 12);
			this.label3.TabIndex = 13;
			this.label3.Text = "チャート前景色";
			// 
			// lblChartForeColor
			// 
			this.lblChartForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblChartForeColor.Location = new System.Drawing.Point(256, 28);
			this.lblChartForeColor.Name = "lblChartForeColor";
			this.lblChartForeColor.Size = new System.Drawing.Size(48, 23);
			this.lblChartForeColor.TabIndex = 5;
			this.lblChartForeColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblChartBorderColor
			// 
			this.lblChartBorderColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblChartBorderColor.Location = new System.Drawing.Point(408, 28);
			this.lblChartBorderColor.Name = "lblChartBorderColor";
			this.lblChartBorderColor.Size = new System.Drawing.Size(48, 23);
			this.lblChartBorderColor.TabIndex = 4;
			this.lblChartBorderColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(352, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 12);
			this.label6.TabIndex = 14;
			this.label6.Text = "境界線色";
			// 
			// lblTitleColor
			// 
			this.lblTitleColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTitleColor.Location = new System.Drawing.Point(96, 68);
			this.lblTitleColor.Name = "lblTitleColor";
			this.lblTitleColor.Size = new System.Drawing.Size(48, 23);
			this.lblTitleColor.TabIndex = 6;
			this.lblTitleColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 12);
			this.label8.TabIndex = 10;
			this.label8.Text = "タイトル文字色";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(167, 72);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(82, 12);
			this.label9.TabIndex = 11;
			this.label9.Text = "タイトル背景色1";
			// 
			// lblTitleBackColor1
			// 
			this.lblTitleBackColor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTitleBackColor1.Location = new System.Drawing.Point(256, 68);
			this.lblTitleBackColor1.Name = "lblTitleBackColor1";
			this.lblTitleBackColor1.Size = new System.Drawing.Size(48, 23);
			this.lblTitleBackColor1.TabIndex = 8;
			this.lblTitleBackColor1.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// lblTitleBackColor2
			// 
			this.lblTitleBackColor2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTitleBackColor2.Location = new System.Drawing.Point(408, 68);
			this.lblTitleBackColor2.Name = "lblTitleBackColor2";
			this.lblTitleBackColor2.Size = new System.Drawing.Size(48, 23);
			this.lblTitleBackColor2.TabIndex = 7;
			this.lblTitleBackColor2.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(212, 236);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(38, 12);
			this.label12.TabIndex = 12;
			this.label12.Text = "フォント";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(49, 116);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(45, 12);
			this.label18.TabIndex = 11;
			this.label18.Text = "買い/＋";
			// 
			// btnFont
			// 
			this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFont.Location = new System.Drawing.Point(256, 232);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(144, 23);
			this.btnFont.TabIndex = 18;
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// lblBuyColor
			// 
			this.lblBuyColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBuyColor.Location = new System.Drawing.Point(96, 112);
			this.lblBuyColor.Name = "lblBuyColor";
			this.lblBuyColor.Size = new System.Drawing.Size(48, 23);
			this.lblBuyColor.TabIndex = 19;
			this.lblBuyColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(322, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(82, 12);
			this.label4.TabIndex = 20;
			this.label4.Text = "タイトル背景色2";
			// 
			// lblSelColor
			// 
			this.lblSelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelColor.Location = new System.Drawing.Point(256, 112);
			this.lblSelColor.Name = "lblSelColor";
			this.lblSelColor.Size = new System.Drawing.Size(48, 23);
			this.lblSelColor.TabIndex = 19;
			this.lblSelColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(208, 116);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(43, 12);
			this.label7.TabIndex = 11;
			this.label7.Text = "売り/－";
			// 
			// lblSBriskColor
			// 
			this.lblSBriskColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSBriskColor.Location = new System.Drawing.Point(96, 152);
			this.lblSBriskColor.Name = "lblSBriskColor";
			this.lblSBriskColor.Size = new System.Drawing.Size(48, 23);
			this.lblSBriskColor.TabIndex = 22;
			this.lblSBriskColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(45, 156);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 12);
			this.label5.TabIndex = 21;
			this.label5.Text = "S活性度";
			// 
			// lblMBriskColor
			// 
			this.lblMBriskColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMBriskColor.Location = new System.Drawing.Point(256, 152);
			this.lblMBriskColor.Name = "lblMBriskColor";
			this.lblMBriskColor.Size = new System.Drawing.Size(48, 23);
			this.lblMBriskColor.TabIndex = 24;
			this.lblMBriskColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(200, 156);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(50, 12);
			this.label11.TabIndex = 23;
			this.label11.Text = "M活性度";
			// 
			// lblLDissColor
			// 
			this.lblLDissColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLDissColor.Location = new System.Drawing.Point(256, 192);
			this.lblLDissColor.Name = "lblLDissColor";
			this.lblLDissColor.Size = new System.Drawing.Size(48, 23);
			this.lblLDissColor.TabIndex = 28;
			this.lblLDissColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(203, 196);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(47, 12);
			this.label10.TabIndex = 27;
			this.label10.Text = "L乖離度";
			// 
			// lblMDissColor
			// 
			this.lblMDissColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMDissColor.Location = new System.Drawing.Point(96, 192);
			this.lblMDissColor.Name = "lblMDissColor";
			this.lblMDissColor.Size = new System.Drawing.Size(48, 23);
			this.lblMDissColor.TabIndex = 26;
			this.lblMDissColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(43, 196);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(50, 12);
			this.label14.TabIndex = 25;
			this.label14.Text = "M乖離度";
			// 
			// lblVolAveColor
			// 
			this.lblVolAveColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblVolAveColor.Location = new System.Drawing.Point(408, 112);
			this.lblVolAveColor.Name = "lblVolAveColor";
			this.lblVolAveColor.Size = new System.Drawing.Size(48, 23);
			this.lblVolAveColor.TabIndex = 30;
			this.lblVolAveColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(340, 116);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(65, 12);
			this.label13.TabIndex = 29;
			this.label13.Text = "出来高平均";
			// 
			// lblOtherColor
			// 
			this.lblOtherColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblOtherColor.Location = new System.Drawing.Point(408, 152);
			this.lblOtherColor.Name = "lblOtherColor";
			this.lblOtherColor.Size = new System.Drawing.Size(48, 23);
			this.lblOtherColor.TabIndex = 32;
			this.lblOtherColor.Click += new System.EventHandler(this.ColorLabel_Click);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(341, 156);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(63, 12);
			this.label15.TabIndex = 31;
			this.label15.Text = "特殊な文字";
			// 
			// chkUseSmoothing
			// 
			this.chkUseSmoothing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkUseSmoothing.Location = new System.Drawing.Point(18, 232);
			this.chkUseSmoothing.Name = "chkUseSmoothing";
			this.chkUseSmoothing.Size = new System.Drawing.Size(168, 24);
			this.chkUseSmoothing.TabIndex = 34;
			this.chkUseSmoothing.Text = "チャートの曲線を滑らかにする";
			// 
			// UseNewWindow
			// 
			this.UseNewWindow.AutoSize = true;
			this.UseNewWindow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UseNewWindow.Location = new System.Drawing.Point(18, 262);
			this.UseNewWindow.Name = "UseNewWindow";
			this.UseNewWindow.Size = new System.Drawing.Size(198, 17);
			this.UseNewWindow.TabIndex = 35;
			this.UseNewWindow.Text = "Webページを別ウィンドウで表示する";
			// 
			// BaseChartSettingControl
			// 
			this.Controls.Add(this.UseNewWindow);
			this.Controls.Add(this.chkUseSmoothing);
			this.Controls.Add(this.lblOtherColor);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.lblVolAveColor);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.lblLDissColor);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.lblMDissColor);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.lblMBriskColor);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.lblSBriskColor);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblBuyColor);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnFont);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblChartBackColor);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblChartForeColor);
			this.Controls.Add(this.lblChartBorderColor);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lblTitleColor);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblTitleBackColor1);
			this.Controls.Add(this.lblTitleBackColor2);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.lblSelColor);
			this.Controls.Add(this.label7);
			this.Name = "BaseChartSettingControl";
			this.Size = new System.Drawing.Size(500, 328);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// フォント変更ボタンをクリック。
		/// </summary>
		/// <param name="sender">イベント発行元(使用しない)</param>
		/// <param name="e">イベント引数(使用しない)</param>
		private void btnFont_Click(object sender, System.EventArgs e)
		{
			// フォント
			this.fontDialog1.Font = btnFont.Font;
			// The dialog opens on the current button font; Cancel leaves the button as it was.
			if (this.fontDialog1.ShowDialog(this) == DialogResult.OK)
			{
				btnFont.Font = this.fontDialog1.Font;
				// The text is updated along with the font, because UpdateConfigValue later reads
				// the name and size from btnFont.Font.
				btnFont.Text = btnFont.Font.Name;
			}

		}
	}

}

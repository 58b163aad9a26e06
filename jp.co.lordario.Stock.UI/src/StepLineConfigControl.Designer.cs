using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI
{
    partial class StepLineConfigControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.UseCheckBox = new System.Windows.Forms.CheckBox();
            this.GoPointLabel = new System.Windows.Forms.Label();
            this.GoPriceDownUp = new System.Windows.Forms.NumericUpDown();
            this.MarketDatePicker = new System.Windows.Forms.DateTimePicker();
            this.MarketDateLink = new System.Windows.Forms.LinkLabel();
            this.WithdrawPointLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.StepPointLabel = new System.Windows.Forms.Label();
            this.WithdrawUpDown = new jp.co.lordario.UI.PercentageUpDown();
            this.StepUpDown = new jp.co.lordario.UI.PercentageUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.GoPriceDownUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WithdrawUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // UseCheckBox
            // 
            this.UseCheckBox.AutoSize = true;
            this.UseCheckBox.Location = new System.Drawing.Point(14, 12);
            this.UseCheckBox.Name = "UseCheckBox";
            this.UseCheckBox.Size = new System.Drawing.Size(67, 16);
            this.UseCheckBox.TabIndex = 0;
            this.UseCheckBox.Text = "使用する";
            this.UseCheckBox.UseVisualStyleBackColor = true;
            // 
            // GoPointLabel
            // 
            this.GoPointLabel.AutoSize = true;
            this.GoPointLabel.Location = new System.Drawing.Point(12, 37);
            this.GoPointLabel.Name = "GoPointLabel";
            this.GoPointLabel.Size = new System.Drawing.Size(101, 12);
            this.GoPointLabel.TabIndex = 1;
            this.GoPointLabel.Text = "出動ポイント（株価）";
            // 
            // GoPriceDownUp
            // 
            this.GoPriceDownUp.Location = new System.Drawing.Point(14, 51);
            this.GoPriceDownUp.Maximum = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.GoPriceDownUp.Name = "GoPriceDownUp";
            this.GoPriceDownUp.Size = new System.Drawing.Size(99, 19);
            this.GoPriceDownUp.TabIndex = 2;
            this.GoPriceDownUp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.GoPriceDownUp.ThousandsSeparator = true;
            this.GoPriceDownUp.Value = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            // 
            // MarketDatePicker
            // 
            this.MarketDatePicker.Location = new System.Drawing.Point(138, 51);
            this.MarketDatePicker.Name = "MarketDatePicker";
            this.MarketDatePicker.Size = new System.Drawing.Size(111, 19);
            this.MarketDatePicker.TabIndex = 3;
            // 
            // MarketDateLink
            // 
            this.MarketDateLink.AutoSize = true;
            this.MarketDateLink.Location = new System.Drawing.Point(255, 54);
            this.MarketDateLink.Name = "MarketDateLink";
            this.MarketDateLink.Size = new System.Drawing.Size(102, 12);
            this.MarketDateLink.TabIndex = 4;
            this.MarketDateLink.TabStop = true;
            this.MarketDateLink.Text = "この日の株価を取得";
            // 
            // WithdrawPointLabel
            // 
            this.WithdrawPointLabel.AutoSize = true;
            this.WithdrawPointLabel.Location = new System.Drawing.Point(12, 82);
            this.WithdrawPointLabel.Name = "WithdrawPointLabel";
            this.WithdrawPointLabel.Size = new System.Drawing.Size(65, 12);
            this.WithdrawPointLabel.TabIndex = 5;
            this.WithdrawPointLabel.Text = "撤退ポイント";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(83, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "%";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(115, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "円";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(83, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "%";
            // 
            // StepPointLabel
            // 
            this.StepPointLabel.AutoSize = true;
            this.StepPointLabel.Location = new System.Drawing.Point(12, 129);
            this.StepPointLabel.Name = "StepPointLabel";
            this.StepPointLabel.Size = new System.Drawing.Size(51, 12);
            this.StepPointLabel.TabIndex = 9;
            this.StepPointLabel.Text = "ステップ幅";
            // 
            // WithdrawUpDown
            // 
            this.WithdrawUpDown.DecimalPlaces = 1;
            this.WithdrawUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.WithdrawUpDown.Location = new System.Drawing.Point(14, 97);
            this.WithdrawUpDown.Name = "WithdrawUpDown";
            this.WithdrawUpDown.Size = new System.Drawing.Size(63, 19);
            this.WithdrawUpDown.TabIndex = 12;
            this.WithdrawUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.WithdrawUpDown.Value = 0.0;
            // 
            // StepUpDown
            // 
            this.StepUpDown.DecimalPlaces = 1;
            this.StepUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.StepUpDown.Location = new System.Drawing.Point(14, 144);
            this.StepUpDown.Name = "StepUpDown";
            this.StepUpDown.Size = new System.Drawing.Size(63, 19);
            this.StepUpDown.TabIndex = 13;
            this.StepUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.StepUpDown.Value = 0.0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StepUpDown);
            this.Controls.Add(this.WithdrawUpDown);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.StepPointLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.WithdrawPointLabel);
            this.Controls.Add(this.MarketDateLink);
            this.Controls.Add(this.MarketDatePicker);
            this.Controls.Add(this.GoPriceDownUp);
            this.Controls.Add(this.GoPointLabel);
            this.Controls.Add(this.UseCheckBox);
            this.Name = "StepLineConfigControl";
            this.Size = new System.Drawing.Size(367, 175);
            ((System.ComponentModel.ISupportInitialize)(this.GoPriceDownUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WithdrawUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CheckBox UseCheckBox;
        private Label GoPointLabel;
        private NumericUpDown GoPriceDownUp;
        private DateTimePicker MarketDatePicker;
        private LinkLabel MarketDateLink;
        private Label WithdrawPointLabel;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label StepPointLabel;
        private PercentageUpDown WithdrawUpDown;
        private PercentageUpDown StepUpDown;
    }
}

/*
 * Edits one StepLineConfig through form controls. Setting Config copies its values into the
 * controls, enables them and relabels them for a short or a long policy. Setting StockData enables
 * the date link and, when the go price is zero, fills it with a close price. Clicking the link
 * looks up the trading day nearest the picked date and lets the user choose one of its prices.
 * Callers run VerifyControlValues, which throws with a message on zero inputs, then UpdateConfig,
 * which writes the control values back into the same Config object, so Config must be set first.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI
{
    /// <summary>
    /// ステップライン設定値コントロール
    /// </summary>
    public partial class StepLineConfigControl : UserControl
    {
        /// <summary>
        /// ステップラインの設定値
        /// </summary>
        private StepLineConfig _config;

        public StepLineConfig Config 
        {
            get
            {
                return _config;
            }
            set
            {
                // A null assignment is ignored, keeping the previous config and control values.
                if (value == null)
                {
                    return;
                }

                // Store the config before SetControlValues, since that method reads the values
                // back through this property.
                _config = value;
                SetControlValues();
            }
        }

        /// <summary>
        /// 株価データ
        /// </summary>
        private StockData _stockData;

        /// <summary>
        /// Property Set StockData
        /// </summary>
        public StockData StockData
        {
            get
            {
                return _stockData;
            }
            set
            {
                // Null is ignored, so the link is not enabled by this setter without data to look
                // up.
                if (value == null)
                {
                    return;
                }
                _stockData = value;

                /// この日の株価を取得側のLinkLabelを有効にする
                this.MarketDateLink.Enabled = true;

                /// [出動ポイント（株価）]の値が0なら、選択日付の終値をセットする。
                if (this.GoPriceDownUp.Value == 0)
                {
                    // Passing false takes the close price without a dialog. A zero go price can
                    // appear, for example, after loading a Config whose GoPoint is 0, since the
                    // designer starts the field at 9999999.
                    this.SetSelectedPriceValue(false);
                }
            }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public StepLineConfigControl()
        {
            InitializeComponent();

            // Every control starts disabled until a Config arrives.
            SetControlsEnabled(false);

            /// 「日付からデータを参照するリンクラベルクリックイベント登録
            MarketDateLink.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
            {
                try
                {
                    SetSelectedPriceValue(true);
                }
                catch (Exception ex)
                {
                    // Errors from the lookup or the dialog are shown in a message box instead of
                    // escaping the event handler.
                    MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
        }

        private void SetControlsEnabled(bool enabled)
        {
            foreach (Control control in Controls)
            {
                control.Enabled = enabled;
            }

            // This reads the flag the loop just set, so disabling always clears it, and enabling
            // keeps it off while StockData is null.
            this.MarketDateLink.Enabled = this.MarketDateLink.Enabled && (this.StockData != null);       //「日付から取得」ラベルは、StockDataがnullの場合は使用不可
        }

        /// <summary>
        /// コントロールに設定値をセットする
        /// </summary>
        private void SetControlValues()
        {
            if (this.Config == null)
            {
                return;
            }

            SetControlsEnabled(true);

            UseCheckBox.Checked = this.Config.Use;
            // GoPoint is a double and the up-down holds a decimal, hence the cast; UpdateConfig
            // casts it back.
            GoPriceDownUp.Value = (decimal)this.Config.GoPoint;
            WithdrawUpDown.Value = this.Config.WithdrawPoint;
            StepUpDown.Value = this.Config.Interval;
            MarketDatePicker.Value = this.Config.GoDate;

            // Every policy other than Short gets the buy-side labels. The parent's caption changes
            // only when the control already sits in a container.
            if (this.Config.Policy == StepTradeLinePolicy.Short)
            {
                GoPointLabel.Text = "売り出動ポイント(株価）";
                WithdrawPointLabel.Text = "撤退ポイント（出動ポイントからの値上がり率）";
                StepPointLabel.Text = "ステップ幅（出動ポイントからの下降率）";

                if (this.Parent != null)
                {
                    this.Parent.Text = "売り出動";
                }
            }
            else
            {
                GoPointLabel.Text = "買い出動ポイント(株価）";
                WithdrawPointLabel.Text = "撤退ポイント（出動ポイントからの値下がり率）";
                StepPointLabel.Text = "ステップ幅（出動ポイントからの上降率）";

                if (this.Parent != null)
                {
                    this.Parent.Text = "買い出動";
                }
            }
        }

        /// <summary>
        /// StockData値から出動ポイントの株価を設定する
        /// Condition
        ///     ・StockDataプロパティーにnon nullが、事前にセットされているかを確認すること。
        ///     ・showDialog=true ならば、株価の選択ダイアログを表示する
        /// <param name="showDialog">選択ダイアログ表示の有無</param>
        /// </summary>
        private void SetSelectedPriceValue(bool showDialog)
        {
            /// 設定された日付より大きく、一番近い日付のインデックスを取得
            int index = this.StockData.IndexOf(MarketDatePicker.Value.Date, true);
            // A negative index means no trading date was found on the later side. The fallback
            // searches earlier and moves the picker onto the found date, so the shown date matches
            // the price that is used.
            if (index < 0)
            {
                /// 設定された日付より小さく、一番近い日付のインデックスを取得
                index = this.StockData.IndexOf(MarketDatePicker.Value.Date, false);
                MarketDatePicker.Value = this.StockData[index].MarketDate;
            }

            if (showDialog)
            {
                /// 株価選択ダイアログを表示
                using (var dlg = new StockPriceSelectDialog(this.StockData[index]))
                {
                    // Only OK changes the go price; cancelling leaves the previous value.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        GoPriceDownUp.Value = (decimal)dlg.SelectedValue;       //「出動ポイント（株価）」を選択した株価（始値、高値、安値、終値)値に設定
                    }
                }
            }
            else
            {
                GoPriceDownUp.Value = (decimal)this.StockData[index].ClosePrice;       //「出動ポイント（株価）」を終値に設定
            }
         }
        #region チェック・初期化・コントロール値 更新

        /// <summary>
        /// チェック
        /// </summary>
        public void VerifyControlValues()
        {
            // An unused line is not checked, so it may keep zero values.
            if (!UseCheckBox.Checked)
            {
                return;
            }

            // The minimum is left at the NumericUpDown default of zero, so zero is the one value
            // rejected here.
            if (GoPriceDownUp.Value == 0)
            {
                throw new InvalidOperationException("株価は1円以上を指定してください。");
            }

            if (WithdrawUpDown.Value == 0)
            {
                throw new InvalidOperationException("撤退ポイントは0以外を指定してください。");
            }

            if (StepUpDown.Value == 0)
            {
                throw new InvalidOperationException("ステップ幅は0以外を指定してください。");
            }
        }

        /// <summary>
        /// コントロール値からConfigを更新する
        /// </summary>
        public void UpdateConfig()
        {
            // This writes without validating and throws if Config was never set.
            Config.Use = UseCheckBox.Checked;
            // .Date drops any time of day the picker value carries.
            Config.GoDate = MarketDatePicker.Value.Date;
            Config.GoPoint = (double)GoPriceDownUp.Value;
            Config.WithdrawPoint = WithdrawUpDown.Value;
            Config.Interval = StepUpDown.Value;
        }

        #endregion
    }
}

/*
 * Shows a market drop-down above a brand list and loads the chosen market's brands off the UI
 * thread. Each market change goes through SetBrandList(Market), which starts SetMarket by
 * BeginInvoke. SetMarket disables the combo, shows the wait cursor and binds the brands fetched
 * from the brand dictionary. CompleteBrandListLoading then restores the cursor, reattaches the
 * list's selection handler and re-enables the combo. UI changes made from the worker thread are
 * sent back to the UI thread by Invoke, and the control stays disabled until both dictionaries are
 * set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
    public class BrandListViewControl : UserControl
    {
        private MarketComboBox cmbMarket;
        private BrandListBox lbBrand;
        private Container components=null;

        private IBrandDictionary _bDic;

        /// <summary>
        /// These delegate types let the setters call themselves again on the UI thread through
        /// Invoke, and SetMarketDelegate also runs SetMarket asynchronously.
        /// </summary>
        private delegate void SetCursorDelegate(Cursor c);

        private delegate void SetEnabledDelegate(bool enabled);
        private delegate void SetMarketDelegate(Market mk);
        private delegate void SetBrandListDelegate(BrandCollection brands);

        public event BrandChangeEventHandler SelectedBrandChanged;

        public BrandListViewControl()
        {
            InitializeComponent();

            this.Enabled = false;
            cmbMarket.SelectedIndexChanged += new EventHandler(cmbMarket_SelectedIndexChanged);
            lbBrand.SelectedIndexChanged += new EventHandler(lbBrand_SelectedIndexChanged);
        }
        private void SetCursor(Cursor c)
        {
            if (this.InvokeRequired)
            {
                SetCursorDelegate d = new SetCursorDelegate(SetCursor);
                this.Invoke(d, c);
                return;
            }

            this.Cursor = c;
        }
        private void SetEnabled(bool enabled)
        {
            // Only the market combo is toggled, which blocks a second market change while a load
            // is running.
            if (cmbMarket.InvokeRequired)
            {
                SetEnabledDelegate d = new SetEnabledDelegate(SetEnabled);
                cmbMarket.Invoke(d, enabled);
                return;
            }

            ((Control)cmbMarket).Enabled = enabled;
        }
        private void SetBrandList(BrandCollection brands)
        {
            if (lbBrand.InvokeRequired)
            {
                SetBrandListDelegate d = new SetBrandListDelegate(SetBrandList);
                lbBrand.Invoke(d, brands);
                return;
            }

            // The brand selection handler is detached before binding, so selection changes raised
            // by the new DataSource do not fire SelectedBrandChanged; CompleteBrandListLoading
            // attaches it again.
            lbBrand.SelectedIndexChanged -= new EventHandler(lbBrand_SelectedIndexChanged);
            lbBrand.DataSource = brands;
            // The list is usable only when the collection is non-null and holds at least one
            // brand, so a market with no brands leaves it disabled.
            lbBrand.Enabled = brands != null && brands.Count > 0;
        }
        /// <summary>
        /// Runs on a thread-pool thread through BeginInvoke; the cursor and combo are reset later
        /// by CompleteBrandListLoading, not here.
        /// </summary>
        private void SetMarket(Market mk)
        {
            SetCursor(Cursors.WaitCursor);
            SetEnabled(false);

            BrandCollection bl = _bDic.GetBrandCollection(mk);

            SetBrandList(bl);
        }
        private void CompleteBrandListLoading(IAsyncResult asr)
        {
            try
            {
                // The delegate was passed as the async state, and EndInvoke rethrows any exception
                // raised inside SetMarket, which the catch shows as an error dialog.
                SetMarketDelegate d = asr.AsyncState as SetMarketDelegate;
                if (d != null)
                {
                    d.EndInvoke(asr);
                }
                SetCursor(Cursors.Default);
            }
            catch (Exception e)
            {
                SetCursor(Cursors.Default);
                MessageBox.Show(this, e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs whether or not the load failed, ending the load by restoring brand selection
            // events and the market combo.
            lbBrand.SelectedIndexChanged += new EventHandler(lbBrand_SelectedIndexChanged);
            SetEnabled(true);
        }

        public void SetBrandList(Market mk)
        {
            SetMarketDelegate d = new SetMarketDelegate(SetMarket);
            d.BeginInvoke(mk,new AsyncCallback(CompleteBrandListLoading), d);
        }
        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        public IBrandDictionary BrandDictionary
        {
            get
            {
                return _bDic;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                _bDic = value;

                // The control becomes enabled only when the market dictionary is already set too;
                // a null value is ignored and the old dictionary kept.
                this.Enabled = cmbMarket.MarketDictionary != null;
            }
        }
        public IMarketDictionary MarketDictionary
        {
            get
            {
                return cmbMarket.MarketDictionary;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // The handler is detached while the combo is filled, so selection changes during
                // the assignment do not start a brand load.
                cmbMarket.SelectedIndexChanged -= new EventHandler(cmbMarket_SelectedIndexChanged);

                cmbMarket.MarketDictionary = value;

                this.Enabled = BrandDictionary != null;

                cmbMarket.SelectedIndexChanged += new EventHandler(cmbMarket_SelectedIndexChanged);
            }
        }
        public Market SelectedMarket
        {
            get
            {
                return cmbMarket.SelectedMarket;
            }
            set
            {
                // Finds the market by exact display name, so value must not be null. When that
                // index is already selected, the combo raises no change event, so the handler is
                // called directly to reload the brands.
                int idx = cmbMarket.FindStringExact(value.MarketName);
                if (cmbMarket.SelectedIndex == idx)
                {
                    cmbMarket_SelectedIndexChanged(cmbMarket,EventArgs.Empty);
                    return;
                }

                cmbMarket.SelectedIndex = idx;
            }
        }
        public BrandCollection BrandList
        {
            get
            {
                return lbBrand.DataSource as BrandCollection;
            }
        }
        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbMarket = new jp.co.lordario.Stock.UI.MarketComboBox();
            this.lbBrand = new jp.co.lordario.Stock.UI.BrandListBox();
            this.SuspendLayout();
            // 
            // cmbMarket
            // 
            this.cmbMarket.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbMarket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMarket.FormattingEnabled = true;
            this.cmbMarket.Location = new System.Drawing.Point(0, 0);
            this.cmbMarket.MarketDictionary = null;
            this.cmbMarket.Name = "cmbMarket";
            this.cmbMarket.Size = new System.Drawing.Size(200, 20);
            this.cmbMarket.TabIndex = 3;
            // 
            // lbBrand
            // 
            this.lbBrand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbBrand.Enabled = false;
            this.lbBrand.FormattingEnabled = true;
            this.lbBrand.ItemHeight = 12;
            this.lbBrand.Location = new System.Drawing.Point(0, 20);
            this.lbBrand.Name = "lbBrand";
            this.lbBrand.Size = new System.Drawing.Size(200, 232);
            this.lbBrand.Source = null;
            this.lbBrand.TabIndex = 2;
            // 
            // BrandListViewControl
            // 
            this.Controls.Add(this.lbBrand);
            this.Controls.Add(this.cmbMarket);
            this.Name = "BrandListViewControl";
            this.Size = new System.Drawing.Size(200, 256);
            this.ResumeLayout(false);

        }
        #endregion

        private void cmbMarket_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetBrandList(cmbMarket.SelectedMarket);
        }

        private void lbBrand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedBrandChanged != null)
            {
                SelectedBrandChanged(this, lbBrand.SelectedBrand);
            }
        }
    }
}

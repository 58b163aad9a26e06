/*
 * Wraps a BrandTextBox in a fixed modal dialog whose OK button, and with it the Enter key, works
 * only while a brand is selected; callers set BrandDictionary before showing it and read
 * SelectedBrand afterward, both of which pass straight through to the text box.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
    public partial class BrandSearchDialog : Form
    {
        public BrandSearchDialog()
        {
            InitializeComponent();

            this.OKButton.Enabled = false;
            // Runs on every selection change, so clearing the selection disables OK again.
            this.BrandTextBox.SelectedBrandChanged += (s, b) => {
                this.OKButton.Enabled = this.BrandTextBox.SelectedBrand != null;

                if (this.OKButton.Enabled)
                {
                    this.AcceptButton = this.OKButton;
                }
                else
                {
                    this.AcceptButton = null;
                }
            };
        }

        public IBrandDictionary BrandDictionary
        {
            get { return this.BrandTextBox.BrandDictionary; }
            set { this.BrandTextBox.BrandDictionary = value; }
        }

        public Brand SelectedBrand
        {
            get { return this.BrandTextBox.SelectedBrand; }
        }
    }
}

/*
 * Modal picker that shows a BrandCollection in a BrandListBox and hands back the chosen Brand. OK
 * and Cancel close the form through their DialogResult, and Enter and Esc map to them through
 * AcceptButton and CancelButton. Callers pass the list with SetBrands before ShowDialog and read
 * SelectedBrand after an OK result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 検索で複数の銘柄が見つかったとき、その中から一つを選ぶダイアログです。
	/// </summary>
	public class BrandSelectDialog : Form
	{
		private BrandListBox lstBrand;
		private Button btnOK;
		private Button btnCancel;

		public BrandSelectDialog()
		{
			this.lstBrand = new BrandListBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.lstBrand.Location = new Point(8, 8);
			this.lstBrand.Size = new Size(264, 184);
			// Setting DialogResult on a modal form closes it, so a double-click in the list acts
			// like pressing OK.
			this.lstBrand.DoubleClick += delegate { this.DialogResult = DialogResult.OK; };
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(116, 200);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(197, 200);
			this.btnCancel.Text = "キャンセル";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(280, 232);
			this.Controls.AddRange(new Control[] { this.lstBrand, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Text = "銘柄選択";
		}

		public void SetBrands(BrandCollection brands)
		{
			lstBrand.Source = brands;
		}

		/// <summary>
		/// 選択された銘柄です。何も選択されていないときは例外になります。
		/// </summary>
		public Brand SelectedBrand
		{
			get { return lstBrand.SelectedBrand; }
		}
	}
}

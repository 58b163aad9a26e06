using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 銘柄をメニュー項目にセットするクラス
	/// </summary>
	public class BrandMenuItem : MenuItem
	{
		/// <summary>
		/// Set once in the constructor and never null.
		/// </summary>
		private Brand _brand;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="b">銘柄情報</param>
		public BrandMenuItem (Brand b)
			: base ()
		{
			// The item text comes from Brand.ToString, so a null brand is rejected here.
			if (b == null)
				throw new ArgumentNullException ("b");

			_brand = b;
			this.Text = b.ToString ();
		}
		/// <summary>
		/// 銘柄情報プロパティ
		/// </summary>
		public Brand Brand
		{
			get { return _brand; }
		}
	}
}

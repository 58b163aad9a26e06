/*
 * A list row that keeps the Brand it was built from, so code reading a selected row can get that
 * brand back; the row's first column starts as the brand's ToString() text.
 */
using System;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// BrandListViewItem の概要の説明です。
	/// </summary>
	public class BrandListViewItem : System.Windows.Forms.ListViewItem
	{
		private Brand _brand;
		public BrandListViewItem( Brand b )
		{
			// A row always carries a brand; a null brand throws before any state is set.
			if( b == null )
			{
				throw new ArgumentNullException( "b" );
			}
			_brand = b;
			this.Text = b.ToString();
		}

		public Brand Brand
		{
			get
			{
				return _brand;
			}
		}

	}
}

/*
 * A list box that holds Brand items through DataSource and offers the selection as one Brand or as
 * an array. At runtime it is enabled only while its source has items. The parameterless
 * constructor starts it disabled.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class BrandListBox : ListBox
	{
		public BrandListBox()
			: base()
		{
			if (!DesignMode)
				this.Enabled = false;
		}

		public BrandListBox(BrandCollection brands)
		{
			this.Source = brands;
		}

		public Brand SelectedBrand
		{
			get 
			{
				// Throws instead of returning null when nothing is selected. Callers must check
				// the selection first.
				if(this.SelectedItem == null)
					throw new System.InvalidOperationException("選択されている銘柄はありません。");
				
				return (Brand)this.SelectedItem;
			}
		}

		public Brand[] SelectedBrands
		{
			get
			{
				Brand[] selBrand = new Brand[this.SelectedItems.Count];
				// An empty selection skips CopyTo, so the result is a zero-length array and never
				// null.
				if(selBrand.Length > 0)
					this.SelectedItems.CopyTo(selBrand, 0);

				return selBrand;
			}
		}

		public Brand this[int index]
		{
			get { return this.Items[index] as Brand; }
		}

		public BrandCollection Source
		{
			get { return this.DataSource as BrandCollection; }
			set 
			{ 
				DataSource = value;
				if (!DesignMode)
					this.Enabled = (Items.Count > 0);
			}
		}
	}
}

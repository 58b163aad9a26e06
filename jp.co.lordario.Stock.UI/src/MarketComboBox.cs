/*
 * A drop-down list of markets, sorted by market code and taken from an IMarketDictionary, which
 * also forwards the dictionary's lookup methods to it. Until a dictionary is assigned the list
 * stays empty and the lookups throw InvalidOperationException.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class MarketComboBox : ComboBox, IMarketDictionary
	{
		private IMarketDictionary _dic;


		public MarketComboBox()
			: this(null)
		{
		}

		public MarketComboBox(IMarketDictionary dic)
			: base()
		{
			this.MarketDictionary = dic;

			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		private void SetMarketList()
		{
			MarketCollection col = this._dic.GetMarketCollection();
			// Sorts the collection the dictionary returned in place before binding it.
			col.SortByMarketCode();

			this.DataSource = col;
			this.DisplayMember = "MarketName";

			// Disabled when the dictionary yields no markets; the Enabled property below is
			// get-only, so through this type the state changes only here.
			base.Enabled = (Items.Count > 0);
		}

		private void ThrowInvalidOperationException()
		{
			throw new InvalidOperationException(
				"辞書が割り当てられていないためこの操作はできません。");
		}

		public IMarketDictionary MarketDictionary
		{
			get { return this._dic; }
			set
			{
				// Null is ignored, so once set the dictionary can be replaced but not cleared.
				if (value != null)
				{
					this._dic = value;

					SetMarketList();
				}
			}
		}

		public Market SelectedMarket
		{
			get
			{
				// Null when nothing is selected.
				return (SelectedItem as Market);
			}
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
		}


		#region IMarketDictionary メンバ

		public Market FindByCode(string marketCode)
		{
			if (_dic == null)
			{
				ThrowInvalidOperationException();
			}

			return _dic.FindByCode(marketCode);
		}

		public Market FindByName(string marketName)
		{
			if (_dic == null)
			{
				ThrowInvalidOperationException();
			}

			return _dic.FindByName(marketName);
		}

		public MarketCollection GetMarketCollection()
		{
			if (_dic == null)
			{
				ThrowInvalidOperationException();
			}

			return _dic.GetMarketCollection();
		}

		#endregion
	}
}

/*
 * Provides the data side of the stock board. It creates one tab page per name from the brand
 * manager, builds a board control holding that name's brands for a page, and writes quotes from
 * the quote manager into the rows. Each row is created with "code name" text and seven placeholder
 * sub-items. UpdateQuote requires every quote array to have exactly one fewer element than the
 * row's sub-item count, and writes element i into column i + 1. The nested AutoUpdater class holds
 * an interval that must be at least 1.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// StockBoardDialogModel の概要の説明です。
	/// </summary>
	public class StockBoardDialogModel
	{
		INamedBrandManager _manager;
		IQuoteManager _qmanager;

		public StockBoardDialogModel( INamedBrandManager mng, IQuoteManager qmng )
		{
			// Both managers are required; passing null for either throws an ArgumentException or a
			// subclass of it.
			if( mng == null )
			{
				throw new ArgumentNullException( "mng" );
			}
			
			if( qmng == null )
			{
				throw new ArgumentException( "qmng" );
			}

			_manager = mng;
			_qmanager = qmng;
		}

		#region Properties

		private INamedBrandManager BrandManager
		{
			get
			{
				return _manager;
			}
		}

		private IQuoteManager QuoteManager
		{
			get
			{
				return _qmanager;
			}
		}

		#endregion

		#region Methods

		public TabPage[] CreateEmptyPages()
		{
			// One page per name, in the order GetNames returns them, with the name as the page
			// text; no names yield an empty array.
			string[] names = BrandManager.GetNames();
			TabPage[] array = new TabPage[names.Length];
			if( array.Length > 0 )
			{
				for( int i = 0; i < array.Length; i++ )
				{
					array[i] = new TabPage( names[i] );
				}
			}

			return array;
		}

		public void UpdateQuote( UI.FavoriteBrandControls.BrandBoardListViewControl listView )
		{
			BrandListViewItem item;
			string [] quote ;
            // Rows that are not BrandListViewItem are skipped. A row built by SetBoardViewControl
            // has 8 sub-items (its text plus 7), so GetQuote must return 7 strings. If it returns
            // 6, an ApplicationException is thrown, and rows already processed keep their new
            // values.
            foreach (ListViewItem node in listView.ListView.Items)
            {
                item = node as BrandListViewItem;
                if (item != null)
                {
                    quote = QuoteManager.GetQuote(item.Brand.Code);
                    if (quote.Length != node.SubItems.Count - 1)
                    {
                        throw new ApplicationException(
                            "Quote文字配列の要素数は" + (node.SubItems.Count - 1) +
                            "でなければなりません");
                    }
                    for (int i = 0; i < quote.Length; i++)
                    {
                        // Sub-item 0 is the row's "code name" text and is never overwritten.
                        node.SubItems[i + 1].Text = quote[i];
                    }
                }
            }
		}

		public void SetBoardViewControl( TabPage page )
		{
			if( page == null )
			{
				throw new ArgumentNullException( "page" );
			}

			// Removes the old board so a rebuild replaces it instead of stacking a second one.
			if( page.Controls.Count > 0 )
			{
				page.Controls.Clear();
			}
			// The page text is the key passed to GetBrands, so it must still match a name returned
			// by GetNames.
			BrandCollection brandCollection = BrandManager.GetBrands(page.Text);
			BrandListViewItem[] items = new BrandListViewItem[brandCollection.Count];
			if( items.Length > 0 )
			{
				for( int i = 0; i < items.Length; i++ )
				{
					items[i] = new BrandListViewItem( brandCollection[i] );
					// Replaces the ToString text set by the BrandListViewItem constructor with
					// "code name".
					items[i].Text = string.Format("{0} {1}",brandCollection[i].Code , brandCollection[i].CompanyName ); 
					// Seven placeholders fill the date/time through change columns ("-" for the
					// time, "0" for the six numeric columns), which gives the eight columns
					// UpdateQuote checks against.
					items[i].SubItems.AddRange( new string []{ "-","0","0","0","0","0","0" } );
				}
			}

			BrandBoardListViewControl listview = new BrandBoardListViewControl();
			listview.Dock = DockStyle.Fill;
			listview.AddRange( items );
			// Adding the board raises the page's ControlAdded event, which the controller uses to
			// attach its double-click handler.
			page.Controls.Add( listview );
		}
		#endregion

		#region AutoUpdater

		public class AutoUpdater
		{
			int _interval=5;
			internal AutoUpdater( int interval )
			{
			}

			public int Interval
			{
				get
				{
					return _interval;
				}
				set
				{
					// Values below 1 are rejected; for example, 0 throws
					// ArgumentOutOfRangeException and the interval keeps its old value.
					if( value < 1 )
					{
						throw new ArgumentOutOfRangeException( "interval", value, "parameter requiers at least over 1" );
					}

					_interval = value;
				}
			}

			public void Start()
			{
			}
		}


		#endregion
	}
}

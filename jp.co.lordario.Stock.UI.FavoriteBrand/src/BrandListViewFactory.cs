/*
 * Builds a new board control from a NamedBrandCollection by wrapping each element in a
 * BrandListViewItem and adding all of them in one AddRange call. A null collection throws
 * ArgumentNullException, and an empty one yields an empty control.
 */
using System;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// BrandListViewFact の概要の説明です。
	/// </summary>
	public class BrandListViewFactory
	{
		public BrandListViewFactory()
		{
		}

		public UI.FavoriteBrandControls.BrandBoardListViewControl Create( NamedBrandCollection items )
		{
			if( items == null )
			{
				throw new ArgumentNullException( "items" );
			}
		
			BrandBoardListViewControl listview = new BrandBoardListViewControl();
			if( items.Count > 0 )
			{
				UI.FavoriteBrandControls.BrandListViewItem[] marray = 
					new UI.FavoriteBrandControls.BrandListViewItem[items.Count];
				// Items are copied by index, so the collection order becomes the row order.
				for( int i = 0; i < marray.Length; i++ )
				{
					marray[i] = new UI.FavoriteBrandControls.BrandListViewItem( items[i] );
				}

				listview.AddRange( marray );
			}
			return listview;
		}
	}
}

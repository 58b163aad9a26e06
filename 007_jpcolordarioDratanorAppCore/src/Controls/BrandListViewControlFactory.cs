using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.App.Core;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>
	/// BrandListViewControl ファクトリ
	/// </summary>
	public class BrandListViewControlFactory
	{
		private WeakReference _marketBrands;
		private WeakReference _favoriteBrands;
		private WeakReference _extractedBrands;

		private static BrandListViewControlFactory _defaultInstance;

    	static BrandListViewControlFactory()
		{
			_defaultInstance = new BrandListViewControlFactory();
		}

		private BrandListViewControlFactory(){
			_marketBrands = new WeakReference(null);
			_favoriteBrands = new WeakReference(null);
			_extractedBrands = new WeakReference(null);
		}

		/// <summary>
		/// 唯一のインスタンスを取得する。
		/// </summary>
		public static BrandListViewControlFactory Default
		{
			get
			{
				return _defaultInstance;
			}
		}
		/// <summary>
		/// 市場銘柄を表示する BrandListViewControl を取得する。
		/// </summary>
		public BrandListViewControl GetMarketBrandListViewControl(BrandChangeEventHandler brandChangeEvent){
			if( _marketBrands.Target == null || !_marketBrands.IsAlive ){
				BrandListViewControl listView = new BrandListViewControl();
				listView.BrandDictionary = FactoryUtil.StockDataFactory.CreateBrandDictionary();
				listView.MarketDictionary = FactoryUtil.StockDataFactory.CreateMarketDictionary();
				listView.Dock = DockStyle.Fill;
				listView.SelectedBrandChanged +=  brandChangeEvent;
				_marketBrands.Target = listView;
			}
			return _marketBrands.Target as BrandListViewControl;
		}
		/// <summary>
		/// マイ銘柄 を表示する FavoriteBrandListViewControl を取得する。
		/// </summary>
		public FavoriteBrandListViewControl GetFavoriteBrandListViewControl(INamedBrandManager mng,BrandChangeEventHandler brandChagneEvent,
															EventHandler editEvent){
			if( _favoriteBrands.Target == null || !_favoriteBrands.IsAlive){
				FavoriteBrandListViewControl listView = new FavoriteBrandListViewControl();
				listView.Manager = mng;
				listView.SelectedBrandChanged += brandChagneEvent;
				listView.Dock = DockStyle.Fill;
				listView.EditMenuClick += editEvent;
				_favoriteBrands.Target = listView;
			}
			return _favoriteBrands.Target as FavoriteBrandListViewControl;
		}
		/// <summary>
		/// 抽出銘柄を表示する ExtractedBrandListViewControl を取得する。
		/// </summary>
		public ExtractedBrandListViewControl GetExtractedBrandListViewControl(IDratanorDataFactory dratanorDatafac,
			EventHandler executeEvent, SelectedBrandRowChangeEventHandler brandChangeEvent)
		{
			if( _extractedBrands.Target == null || !_extractedBrands.IsAlive ){
				ExtractedBrandListViewControl listView = new ExtractedBrandListViewControl();
				listView.ExecuttButtonClick += executeEvent;
				listView.DratanorDataFactory = dratanorDatafac;
				listView.SelectedRowChanged += brandChangeEvent;
				listView.Dock = DockStyle.Fill;
				_extractedBrands.Target = listView;
			}
			return _extractedBrands.Target as ExtractedBrandListViewControl;
		}
	}
}

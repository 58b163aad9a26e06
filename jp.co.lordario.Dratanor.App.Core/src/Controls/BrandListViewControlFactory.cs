/*
 * Hands out one shared instance each of the market, favorite and extracted brand list controls
 * through a single factory instance. Each control is held only by a WeakReference. It is reused
 * while something else keeps it alive, and rebuilt with its dictionaries, docking and event
 * handlers once it has been collected. The handlers passed in are attached only when a control is
 * created, so a call that returns a cached control ignores its handler arguments.
 */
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
		/// <summary>
		/// Weak references let a cached control be garbage collected once no form holds it; Target
		/// is null before the first Get call and after collection.
		/// </summary>
		private WeakReference _marketBrands;
		private WeakReference _favoriteBrands;
		private WeakReference _extractedBrands;

		private static BrandListViewControlFactory _defaultInstance;

    	/// <summary>
    	/// The static constructor creates the single instance before Default is first read.
    	/// </summary>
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
			// The cast gives null both when nothing was cached and when the earlier control was
			// collected, and either case builds a fresh control.
			BrandListViewControl listView = _marketBrands.Target as BrandListViewControl;
			if( listView == null ){
				listView = new BrandListViewControl();
				listView.BrandDictionary = FactoryUtil.StockDataFactory.CreateBrandDictionary();
				listView.MarketDictionary = FactoryUtil.StockDataFactory.CreateMarketDictionary();
				listView.Dock = DockStyle.Fill;
				listView.SelectedBrandChanged +=  brandChangeEvent;
				// The control is cached only after full setup, so a later call never gets a
				// half-configured control.
				_marketBrands.Target = listView;
			}
			return listView;
		}
		/// <summary>
		/// マイ銘柄 を表示する FavoriteBrandListViewControl を取得する。
		/// </summary>
		public FavoriteBrandListViewControl GetFavoriteBrandListViewControl(INamedBrandManager mng,BrandChangeEventHandler brandChagneEvent,
															EventHandler editEvent){
			FavoriteBrandListViewControl listView = _favoriteBrands.Target as FavoriteBrandListViewControl;
			if( listView == null ){
				listView = new FavoriteBrandListViewControl();
				listView.Manager = mng;
				listView.SelectedBrandChanged += brandChagneEvent;
				listView.Dock = DockStyle.Fill;
				listView.EditMenuClick += editEvent;
				_favoriteBrands.Target = listView;
			}
			return listView;
		}
		/// <summary>
		/// 抽出銘柄を表示する ExtractedBrandListViewControl を取得する。
		/// </summary>
		public ExtractedBrandListViewControl GetExtractedBrandListViewControl(IDratanorDataFactory dratanorDatafac,
			EventHandler executeEvent, SelectedBrandRowChangeEventHandler brandChangeEvent)
		{
			ExtractedBrandListViewControl listView = _extractedBrands.Target as ExtractedBrandListViewControl;
			if( listView == null ){
				listView = new ExtractedBrandListViewControl();
				listView.ExecuttButtonClick += executeEvent;
				listView.DratanorDataFactory = dratanorDatafac;
				listView.SelectedRowChanged += brandChangeEvent;
				listView.Dock = DockStyle.Fill;
				_extractedBrands.Target = listView;
			}
			return listView;
		}
	}
}

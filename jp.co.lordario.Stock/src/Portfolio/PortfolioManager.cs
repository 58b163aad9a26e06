using System;
using System.Collections.Generic;
using jp.co.lordario.Stock.Portfolio;

namespace jp.co.lordario.Stock.Portfolio
{
	/// <summary>
	/// ポートフォリオデータから銘柄一覧を生成し、データプロバイダを通じて入出力を行います。
	/// </summary>
	/// <remarks>
	/// <para>
	/// このクラスのインスタンスは、初期化時に
	/// IPortfolioDataProviderの実装クラスを指定する必要が有ります。
	/// 実際の入出力はIPortfolioReader、IPortfolioWriterの各実装クラスが担当します。
	/// </para>
	/// </remarks>
	public class PortfolioManager
	{
		IPortfolioDataProvider _dataProvider;
		
		/// <summary>
		/// PortfolioManagerクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="provider">データプロバイダ</param>
		/// <exception cref="System.ArgumentNullException">
		/// providerがnullです。
		/// </exception>
		public PortfolioManager(IPortfolioDataProvider provider)
		{
			// Rejecting null here lets GetItems and Save use DataProvider without checking it.
			if (provider == null)
				throw new ArgumentNullException("provider");
			_dataProvider = provider;
		}

		/// <summary>
		/// 設定されているデータプロバイダからポートフォリオデータを取得します。
		/// </summary>
		/// <returns>
		/// ポートフォリオを表すPortfolioInfoオブジェクトの配列
		/// </returns>
		public PortfolioInfo[] GetItems()
		{
			// The reader is disposed when the using block ends, including when Read throws; the
			// returned array is the only thing that outlives it.
			using (IPortfolioReader reader = DataProvider.GetReader())
			{
				return reader.Read();
			}
		}

		/// <summary>
		/// 現在の一覧を設定されているデータプロバイダに保存します。
		/// </summary>
		/// <param name="items">
		/// 保存するポートフォリオデータが格納されているシーケンス
		/// </param>
		public void Save(IEnumerable<PortfolioInfo> items)
		{
			// The writer is disposed after Write returns or throws, so each call to Save opens and
			// closes its own writer.
			using (IPortfolioWriter writer = DataProvider.GetWriter())
			{
				writer.Write(items);
			}
		}

		/// <summary>
		/// この銘柄管理クラスによって管理されるデータプロバイダを取得します。
		/// </summary>
		protected IPortfolioDataProvider DataProvider
		{
			get { return _dataProvider; }
		}
	}
}

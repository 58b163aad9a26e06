using System;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// IStockRecordの実装クラスへの読込み機能の基礎を提供します。
	/// </summary>
	public abstract class StockRecordReaderBase : IStockRecordReader
	{
		/// <summary>
		/// 株価レコードを1件読み取ります。
		/// </summary>
		public abstract IStockRecord Read();

		/// <summary>
		/// IStockRecordReaderクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="brand">
		/// 読込むデータの元になる<see cref="Brand"/>オブジェクト
		/// </param>
		/// <param name="dataType">
		/// 読込むデータの<see cref="EnumStockDataType"/>値
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brandがnullです。
		/// </exception>
		protected StockRecordReaderBase(Brand brand, EnumStockDataType dataType)
		{
			// Brand is required; the Brand setter skips null, so this check is the only place a
			// null brand is rejected.
			if (brand == null)
				throw new ArgumentNullException("brand");
			this.Brand = brand;
			this.DataType = dataType;
		}

		private Brand _brand;
		///<summary>読込むデータの銘柄</summary>
		public Brand Brand
		{
			get { return _brand; }
			// A null value is skipped, keeping the existing brand instead of clearing it.
			protected set { if (value != null) _brand = value; }
		}

		private EnumStockDataType _dataType;
		///<summary>読込むデータの期間種類</summary>
		public EnumStockDataType DataType
		{
			get { return _dataType; }
			protected set { _dataType = value; }
		}

		#region IDisposable メンバ
		/// <summary>
		/// アクセスしているデータストアのリソースを解放します。
		/// </summary>
		public abstract void Dispose();

		#endregion
	}
}

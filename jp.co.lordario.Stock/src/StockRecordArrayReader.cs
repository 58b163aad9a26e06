using System;
using System.Collections;
using System.Collections.Generic;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 株価レコードが格納されている配列を元にデータを読み取ります。
	/// </summary>
	public class StockRecordArrayReader : StockRecordReaderBase
	{
		IStockRecord[] _items;
		IEnumerator<IStockRecord> _it;

		/// <summary>
		/// StockRecordArrayReaderクラスの新しいインスタンスを
		/// 初期化します。
		/// </summary>
		/// <param name="b">
		/// 元データが対応する銘柄
		/// </param>
		/// <param name="dt">
		/// 元データの期間を表す<see cref="EnumStockDataType"/>のフィールド
		/// </param>
		/// <param name="items">株価データ配列</param>
		public StockRecordArrayReader(Brand b, EnumStockDataType dt, IStockRecord[] items)
			: base(b, dt)
		{
			if (items == null)
				throw new ArgumentNullException("items");
			_items = items;
			// The enumerator is created once, so a reader can be read through a single time only.
			_it = GetEnumerator();
		}

		#region IStockRecordReader メンバ

		/// <summary>
		/// メソッドを呼び出すごとに
		/// 株価データセットの内容を１つ読み取ります。
		/// </summary>
		/// <returns>
		/// 株価データ配列に格納されているレコード
		/// </returns>
		public override IStockRecord Read()
		{
			// When the enumerator is exhausted Read returns null; callers use null as the
			// end-of-data marker.
			if (!_it.MoveNext())
				return null;
			return _it.Current;
		}

		#endregion

		#region IDisposable メンバ

		/// <summary>
		/// アクセスしているデータストアのリソースを解放します。
		/// </summary>
		public override void Dispose()
		{
			if (_it != null)
				_it.Dispose();
		}

		#endregion

		/// <summary>
		/// 配列から株価データを列挙するオブジェクトを生成します。
		/// </summary>
		public IEnumerator<IStockRecord> GetEnumerator()
		{
			// With an empty array the enumerator yields one null item, so Read returns null on the
			// first call either way.
			if (_items.Length == 0)
				yield return null;
			for (int i = 0; i < _items.Length; i++)
			{
				yield return _items[i];
			}
		}
	}
}

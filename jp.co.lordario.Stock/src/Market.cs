using System;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 市場情報を表すクラスです。
	/// </summary>
	[Serializable]
	public class Market
	{

		private string _marketCode;
		private string _marketName;

		/// <summary>
		/// コンストラクタ
		/// <para>市場を表す読み取り専用のインスタンスを生成します。</para>
		/// </summary>
		/// <param name="marketCode">市場コードを指定します。</param>
		/// <param name="marketName">市場名を指定します。</param>
		/// <exception cref="System.ArgumentNullException">市場コードが null。</exception>
		/// <exception cref="System.ArgumentNullException"> または 市場名が null。</exception>
		/// <exception cref="System.ArgumentException">市場コードが空の文字列。</exception>
		/// <exception cref="System.ArgumentException"> または 市場名が空の文字列。</exception>
		public Market(string marketCode, string marketName)
		{
			if (marketCode == null)
				throw new ArgumentNullException("marketCode", "市場コードにnullが設定されています。");
			if (marketName == null)
				throw new ArgumentNullException("marketName", "市場名にnullが設定されています。");
			if (marketCode == "")
				throw new ArgumentException(string.Format("{0}が指定されていません。", "市場コード"), "marketCode");
			if (marketName == "")
				throw new ArgumentException(string.Format("{0}が指定されていません。", "市場名"), "marketName");
			_marketCode = marketCode;
			_marketName = marketName;
		}

		/// <summary>
		/// 市場コードを取得します。
		/// </summary>
		public string MarketCode
		{ get { return _marketCode; } }

		/// <summary>
		/// 市場名を取得します。
		/// </summary>
		public string MarketName
		{ get { return _marketName; } }

		/// <summary>
		/// オブジェクトの内容を表す文字列を生成して返します。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Name comes first, then code, separated by a comma.
			return _marketName + "," + _marketCode;
		}
	}
}

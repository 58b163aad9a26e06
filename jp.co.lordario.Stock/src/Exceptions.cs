using System;

namespace jp.co.lordario.Stock
{
	#region StockException
	/// <summary>
	/// 株価データの操作時にエラーが発生したときに発生する例外です。
	/// </summary>
	[Serializable]
	public class StockException : LordarioException
	{
		/// <summary>
		/// StockExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		public StockException() { }

		/// <summary>
		/// 指定したエラー メッセージを使用して、StockExceptionクラスの
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		public StockException(string message) : base(message) { }

		/// <summary>
		/// 内部のエラー メッセージと原因である内部エラー メッセージを参照して、
		/// StockExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		/// <param name="innerException">
		/// 現在の例外の理由となる例外
		/// </param>
		public StockException(string message, Exception innerException) : base(message, innerException) { }
	}
	#endregion

	#region BrandNotFoundException
	/// <summary>
	/// 株価データの銘柄コードが見つからなかったときに発生する例外です。
	/// </summary>
	[Serializable]
	public class BrandNotFoundException : StockException
	{
		/// <summary>
		/// BrandNotFoundExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		public BrandNotFoundException() { }

		/// <summary>
		/// 指定したエラー メッセージを使用して、
		/// BrandNotFoundExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		public BrandNotFoundException(string message) : base(message) { }

		/// <summary>
		/// 内部のエラー メッセージと原因である内部エラー メッセージを参照して、
		/// BrandNotFoundExceptionクラスの
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		/// <param name="innerException">
		/// 現在の例外の理由となる例外
		/// </param>
		public BrandNotFoundException(string message, Exception innerException) : base(message, innerException) { }
	}
	#endregion

	#region MarketNotFoundException
	/// <summary>
	/// 指定した市場が見つからなかったときに発生する例外です。
	/// </summary>
	[Serializable]
	public class MarketNotFoundException : StockException
	{
		///<summary>MarketNotFoundExceptionクラスの新しいインスタンスを初期化します</summary>
		public MarketNotFoundException() { }

		/// <summary>
		/// 指定したエラー メッセージを使用して、
		/// MarketNotFoundExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		public MarketNotFoundException(string message) : base(message) { }

		/// <summary>
		/// 内部のエラー メッセージと原因である内部エラー メッセージを参照して、
		/// MarketNotFoundExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		/// <param name="innerException">
		/// 現在の例外の理由となる例外
		/// </param>
		public MarketNotFoundException(string message, Exception innerException) : base(message, innerException) { }
	}
	#endregion

	#region InvalidStockDataException
	/// <summary>
	/// 株価データに対する何等かの操作が無効だった場合に発生する例外です。
	/// </summary>
	[Serializable]
	public class InvalidStockDataException : StockException
	{
		/// <summary>
		/// InvalidStockDataExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		public InvalidStockDataException() { }

		/// <summary>
		/// 指定したエラー メッセージを使用して、
		/// InvalidStockDataExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		public InvalidStockDataException(string message) : base(message) { }

		/// <summary>
		/// 内部のエラー メッセージと原因である内部エラー メッセージを参照して、
		/// InvalidStockDataExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		/// <param name="innerException">
		/// 現在の例外の理由となる例外
		/// </param>
		public InvalidStockDataException(string message, Exception innerException) : base(message, innerException) { }
	}
	#endregion

	#region HasNoValidStockDataException
	/// <summary>
	/// 株価データに指定した期間に一つも有効なデータがない場合
	/// 発生する例外です。
	/// </summary>
	[Serializable]
	public class HasNoValidStockDataException : InvalidStockDataException
	{
		///<summary>HasNoValidStockDataExceptionクラスの新しいインスタンスを初期化します。</summary>
		public HasNoValidStockDataException() { }

		/// <summary>
		/// 指定したエラー メッセージを使用して、
		/// HasNoValidStockDataExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		public HasNoValidStockDataException(string message) : base(message) { }

		/// <summary>
		/// 内部のエラー メッセージと原因である内部エラー メッセージを参照して、
		/// HasNoValidStockDataExceptionクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="message">
		/// エラーを説明するメッセージ
		/// </param>
		/// <param name="innerException">
		/// 現在の例外の理由となる例外
		/// </param>
		public HasNoValidStockDataException(string message, Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// エラーメッセージのヘルパクラスです。
	/// </summary>
	[Serializable]
	public class ErrorMessageUtil
	{
		/// <summary>
		/// HasNoValidStockDataExceptionに対するエラーメッセージを作成します
		/// </summary>
		/// <param name="signature"></param>
		/// <param name="span"></param>
		/// <returns></returns>
		public static string CreateHasNoValidStockDataExceptionMessage(string signature, DateSpan span)
		{
			// A null signature gives an empty message rather than an exception.
			if (signature == null)
				return string.Empty;
			// Dates are written as yyyy/MM/dd. For example, "1301 は指定された期間(2005/01/16 -
			// 2005/02/28)に有効なデータがありません。"
			return string.Format("{0} は指定された期間({1:yyyy/MM/dd} - {2:yyyy/MM/dd})に有効なデータがありません。", signature, span.Start, span.End);
		}
	}
	#endregion
}

using System;

namespace jp.co.lordario
{
	/// <summary>
	/// Lordario固有の例外
	/// </summary>
	[Serializable]
	public class LordarioException : Exception
	{
		/// <summary>
		/// 標準コンストラクター
		/// </summary>
		public LordarioException(){}

		/// <summary>
		/// メッセージ付きコンストラクター
		/// </summary>
		/// <param name="message">発生原因に付随する説明</param>
		public LordarioException(string message) : base(message){}

		/// <summary>
		/// 例外と付随する説明付きコンストラクター
		/// </summary>
		/// <param name="message">発生原因に付随する説明</param>
		/// <param name="innerException">この例外が起こった原因となった例外</param>
		public LordarioException(string message, Exception innerException) : base(message, innerException){}
	}
}

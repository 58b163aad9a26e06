/*
 * Supplies the Japanese text encodings used for file reading and writing, looking each up by name
 * on every access.
 */
using System.Text;

namespace jp.co.lordario
{
	/// <summary>
	/// Lordarioが提供するテキストファイルの読み書きに使用されるエンコード形式のEncodingを取得します
	/// </summary>
	public class TextEncodeUtility
	{
		TextEncodeUtility(){}

		/// <summary>Shift_JISのエンコード形式の<see cref="Encoding"/>を返します。</summary>
		public static System.Text.Encoding Shift_JIS
		{
			// No instance is cached, so each get runs a new name lookup.
			get { return System.Text.Encoding.GetEncoding("Shift_JIS"); }
		}

		/// <summary>EucJPのエンコード形式の<see cref="Encoding"/>を返します。</summary>
		public static System.Text.Encoding EucJP
		{
			get { return System.Text.Encoding.GetEncoding("euc-jp"); }
		}
	}
}

/*
 * Reads a connection string from appSettings, using the stockDBConnection key when the given key
 * is null; a key not present yields null.
 */
using System.Configuration;

namespace jp.co.lordario.Stock.Data.SqlServer.Remoting
{
	/// <summary>
	/// リモート用ユーティリティ
	/// </summary>
	public class Util
	{
		private Util()
		{
		}
		/// <summary>
		/// 接続文字列を取得します。
		/// </summary>
		/// <param name="settingKey">キー。nullが指定された場合はstockDBConnectionの値を返します。</param>
		/// <returns></returns>
		public static string GetConnectionString(string settingKey)
		{
			if(settingKey == null)
			{
				return ConfigurationManager.AppSettings["stockDBConnection"];
			}
			return ConfigurationManager.AppSettings[settingKey];
		}
	}
}

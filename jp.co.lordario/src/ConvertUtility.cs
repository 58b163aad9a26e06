/*
 * Turns an eight-character year-month-day string into a DateTime by reading fixed positions, and
 * reports bad input through argument or general exceptions.
 */
using System;

namespace jp.co.lordario
{
	/// <summary>変換に必要なユーティリティ機能を提供します</summary>
	public class ConvertUtility
	{
		ConvertUtility(){}

		/// <summary>
		/// 指定された<paramref name="yyyymmdd"/>文字列からDateTimeを生成します。
		/// </summary>
		/// <param name="yyyymmdd">年月日を表す文字列(yyyymmdd)。yyyyは年、mmは月、ddは日で変換しています。</param>
		/// <returns>指定された<paramref name="yyyymmdd"/>文字列が表す年月日を持つDateTimeインスタンス</returns>
		/// <exception cref="ArgumentNullException">引数が指定されていません</exception>
		/// <exception cref="ArgumentException">読み取り対象の文字列が変換できる形式ではありません</exception>
		public static DateTime YYYYMMDDToDate(System.String yyyymmdd)
		{
			if(yyyymmdd == null)
				throw new ArgumentNullException("yyyymmdd");
			// Only the length is checked here. "2008/1/1" also has eight characters, but "/1" then
			// fails in the numeric conversion below.
			if(yyyymmdd.Length != 8)
				throw new ArgumentException("区切り記号なしの年月日を表す8桁の文字列が必要です。", "yyyymmdd");

			try
			{
				System.Int32 year = System.Convert.ToInt32(yyyymmdd.Substring(0, 4));
				System.Int32 month = System.Convert.ToInt32(yyyymmdd.Substring(4, 2));
				System.Int32 day = System.Convert.ToInt32(yyyymmdd.Substring(6, 2));

				return new DateTime(year, month, day);
			}
			catch(ArgumentOutOfRangeException ex)
			{
				throw new ArgumentException(yyyymmdd + "は日付に変換できません。", "yyyymmdd", ex);
			}
			catch(Exception ex)
			{
				throw new Exception("日付変換で予期せぬエラーが発生しました。", ex);
			}
		}
	}
}

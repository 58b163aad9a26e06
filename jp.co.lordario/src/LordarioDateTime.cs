/*
 * Holds the earliest and latest dates as static fields. MaxValue also carries a time of 23:59:59.
 */
using System;

namespace jp.co.lordario
{
	/// <summary>Lordarioアプリケーションスコープで用いる日付情報を格納します。</summary>
	public class LordarioDateTime
	{
		LordarioDateTime(){}

		/// <summary>提供可能な最小の日付を取得します</summary>
		public static DateTime MinValue = new DateTime(1900, 1, 1);

		/// <summary>提供可能な最大の日付を取得します</summary>
		public static DateTime MaxValue = new DateTime(2999, 12, 31, 23, 59, 59);
	}
}

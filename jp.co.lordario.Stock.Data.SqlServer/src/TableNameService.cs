/*
 * Maps the SQL Server table names used by the data layer to fixed strings and picks the price
 * table for a stock data type. The first letter of each price table name also serves as the data
 * type code StockRecordReader sends, so renaming these tables changes that code.
 */
using System;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// SqlServerの場合のテーブル名を提供する機能を提供します。
	/// </summary>
	public static class TableNameService
	{
		/// <summary>
		/// 銘柄辞書テーブル名を取得します。
		/// </summary>
		public static string BrandDictionaryTableName
		{
			get
			{
                return "BrandDictionary";
			}
		}
		/// <summary>
		/// 銘柄IDテーブル名を取得します。
		/// </summary>
		public static string BrandIDDictionaryTableName
		{
			get
			{
                // DeleteBrand builds its UPDATE statement from this name.
                return "BrandIDDictionary";
            }
		}
		/// <summary>
		/// 日足株価テーブル名を取得します。
		/// </summary>
		public static string DayStockTableName
		{
			get
			{
                return "DayStock";
			}
		}
		/// <summary>
		/// 週足株価テーブル名を取得します。
		/// </summary>
		public static string WeekStockTableName
		{
			get
			{
                return "WeekStock";
			}
		}
		/// <summary>
		/// 月足株価テーブル名を取得します。
		/// </summary>
		public static string MonthStockTableName
		{
			get
			{
                return "MonthStock";
			}
		}
		/// <summary>
		/// 引数で指定した株価データタイプに対応するテーブル名を返します。
		/// </summary>
		/// <param name="dataType">株価データタイプ</param>
		/// <returns><i>dataType</i>に対応するテーブル名。</returns>
		/// <exception cref="ArgumentNullException">
		/// <i>dataType</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>dataType</i>が正しい株価データタイプではありません。
		/// </exception>
		public static string GetStockDataTableName(StockDataType dataType)
		{
			if(dataType == null)
			{
				throw new ArgumentNullException("dataType");
			}
			// Day, Week and Month are checked in turn; any other value falls through to
			// ArgumentException.
			if(dataType.DataType == EnumStockDataType.Day)
			{
				return DayStockTableName;
			}
			if(dataType.DataType == EnumStockDataType.Week)
			{
				return WeekStockTableName;
			}
			if(dataType.DataType == EnumStockDataType.Month)
			{
				return MonthStockTableName;
			}
			throw new System.ArgumentException(dataType.DataType + "は正しい株価データタイプではありません。");
		}
	}
}

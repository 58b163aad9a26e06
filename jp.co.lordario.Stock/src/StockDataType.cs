/*
 * Provides one shared StockDataType object for each of daily, weekly and monthly data, each
 * carrying its EnumStockDataType value and a one-character name. The constructor is private, so
 * instances come only from the Day, Week and Month properties, which create them on first use.
 * Create maps an enum value to the same three objects.
 */
using System;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 株価データの種別を列挙できるクラスです。
	/// </summary>
	[Serializable]
	public class StockDataType
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="enumType"></param>
		/// <exception cref="System.ArgumentException">列挙型の範囲外の値を指定しました。</exception>
		private StockDataType(EnumStockDataType enumType)
		{
			if (enumType == EnumStockDataType.Day)
			{
				// The name is the single character that ToString extends, e.g. Day gives "日足データ".
				_name = "日";
			}
			else if (enumType == EnumStockDataType.Week)
			{
				_name = "週";
			}
			else if (enumType == EnumStockDataType.Month)
			{
				_name = "月";
			}
			else
			{
				// Any enum value outside the three known kinds is rejected, so every instance has
				// a name.
				throw new ArgumentException("不正なEnumStockDataTypeが指定されました。", "enumType");
			}
			_type = enumType;
		}

		private string _name;
		/// <summary>
		/// データ種別の名称を表す文字列を取得します。
		/// </summary>
		public string Name
		{ get { return _name; } }

		private EnumStockDataType _type;
		/// <summary>
		/// このインスタンスのデータ種別を表す <see cref="EnumStockDataType" /> 値を取得します。
		/// </summary>
		public EnumStockDataType DataType
		{ get { return _type; } }

		/// <summary>
		/// このインスタンスの内容を表す文字列を返します。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return _name + "足データ";
		}

		/// <summary>
		/// 指定された値に該当する<see cref="StockDataType"/>インスタンスを作成して返します。
		/// </summary>
		/// <param name="dataType"></param>
		/// <returns></returns>
		public static StockDataType Create(EnumStockDataType dataType)
		{
			// The same three objects are always returned, so values obtained here and from the
			// properties are reference-equal; any other enum value throws
			// ArgumentOutOfRangeException.
			if (dataType == EnumStockDataType.Day)
				return StockDataType.Day;
			else if (dataType == EnumStockDataType.Week)
				return StockDataType.Week;
			else if (dataType == EnumStockDataType.Month)
				return StockDataType.Month;
			else throw new ArgumentOutOfRangeException("dataType", dataType, "データ種別の範囲が正しくありません。");
		}

		#region インスタンスのコレクション

		private static StockDataType _day;
		/// <summary>
		/// 日足データのインスタンスを取得します。
		/// </summary>
		public static StockDataType Day
		{
			get
			{
				// Created on first access and reused for every later call.
				if (_day == null)
					_day = new StockDataType(EnumStockDataType.Day);
				return _day;
			}
		}

		private static StockDataType _week;
		/// <summary>
		/// 週足データのインスタンスを取得します。
		/// </summary>
		public static StockDataType Week
		{
			get
			{
				if (_week == null)
					_week = new StockDataType(EnumStockDataType.Week);
				return _week;
			}
		}

		private static StockDataType _month;
		/// <summary>
		/// 月足データのインスタンスを取得します。
		/// </summary>
		public static StockDataType Month
		{
			get
			{
				if (_month == null)
					_month = new StockDataType(EnumStockDataType.Month);
				return _month;
			}
		}
		#endregion

	}
}

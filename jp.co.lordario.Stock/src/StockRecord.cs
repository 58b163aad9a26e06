using System;
using System.Xml.Serialization;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 1日の株価データと旧株計算用の調整項を表すクラスです。
	/// <para>このクラスには <see cref="Serializable" /> 属性が適用されています。</para>
	/// </summary>
	/// <remarks>1日わたる株価データを扱いますが、必ずしも取引が行われているわけではありません。
	/// 取引が行われたかどうかのフラグも持っています。</remarks>
	[Serializable]
	public class StockRecord : IStockRecord
	{
		private DateTime _marketDate;
		private double _openPrice;
		private double _highPrice;
		private double _lowPrice;
		private double _closePrice;
		private double _volume;
		private double _adjustValue;
		private bool _traded;
		private EnumCapitalMoveFlag _moveFlag;

		/// <summary>
		/// コンストラクタ です。
		/// シリアライズできるようにするため、公開メンバとして宣言しています。
		/// </summary>
		public StockRecord()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="marketDate">市場日</param>
		/// <param name="openPrice">始値</param>
		/// <param name="highPrice">高値</param>
		/// <param name="lowPrice">安値</param>
		/// <param name="closePrice">終値</param>
		/// <param name="volume">出来高</param>
		/// <param name="adjustValue">調整値</param>
		/// <param name="moveFlag">株価移動フラグ</param>
		/// <param name="traded">取引が実施されたかどうかの真偽値</param>
		public StockRecord(DateTime marketDate,
			double openPrice, double highPrice, double lowPrice,
			double closePrice, double volume, double adjustValue,
			EnumCapitalMoveFlag moveFlag, bool traded)
		{
			// The adjust value must be strictly positive; zero or below throws, both here and in
			// the setter.
			if (adjustValue <= 0) 
				throw new ArgumentOutOfRangeException("adjustValue", adjustValue, "must be over 0");

			_marketDate = marketDate;
			_openPrice = openPrice;
			_highPrice = highPrice;
			_lowPrice = lowPrice;
			_closePrice = closePrice;
			_volume = volume;
			_adjustValue = adjustValue;
			_moveFlag = moveFlag;
			_traded = traded;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="marketDate">市場日</param>
		/// <param name="openPrice">始値</param>
		/// <param name="highPrice">高値</param>
		/// <param name="lowPrice">安値</param>
		/// <param name="closePrice">終値</param>
		/// <param name="volume">出来高</param>
		/// <param name="adjustValue">調整値</param>
		/// <param name="moveFlag">株価移動フラグ</param>
		public StockRecord(DateTime marketDate,
			double openPrice, double highPrice, double lowPrice,
			double closePrice, double volume, double adjustValue,
			EnumCapitalMoveFlag moveFlag)
			: this(marketDate, openPrice, highPrice, lowPrice, closePrice,
				volume, adjustValue, moveFlag, volume > 0d) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="marketDate">市場日</param>
		/// <param name="openPrice">始値</param>
		/// <param name="highPrice">高値</param>
		/// <param name="lowPrice">安値</param>
		/// <param name="closePrice">終値</param>
		/// <param name="volume">出来高</param>
		public StockRecord(DateTime marketDate,
			double openPrice, double highPrice, double lowPrice,
			double closePrice, double volume)
			: this(marketDate, openPrice, highPrice, lowPrice, closePrice, 
				volume, 1, EnumCapitalMoveFlag.None) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="marketDate">市場日</param>
		/// <param name="openPrice">始値</param>
		/// <param name="highPrice">高値</param>
		/// <param name="lowPrice">安値</param>
		/// <param name="closePrice">終値</param>
		/// <param name="volume">出来高</param>
		/// <param name="traded">取引が実施されたかどうかの真偽値</param>
		public StockRecord(DateTime marketDate,
			double openPrice, double highPrice, double lowPrice,
			double closePrice, double volume, bool traded)
			: this(marketDate, openPrice, highPrice, lowPrice, closePrice, 
				volume, 1, EnumCapitalMoveFlag.None, traded) { }

		/// <summary>
		/// オブジェクトの内容を表す文字列を返します。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format("{0:yyyy/MM/dd} 始:{1:N} 高:{2:N} 安:{3:N} 終:{4:N} 出:{5:N} 調:{6:N}({7})",
				_marketDate, _openPrice, _highPrice, _lowPrice, _closePrice, _volume, _adjustValue, _moveFlag);
		}

		#region utilities

		/// <summary>
		/// 指定された調整値をスプリット値に変換して返します。
		/// </summary>
		/// <param name="adjustValue">調整値を指定します。</param>
		/// <returns>調整値が 0 の場合は 0 を返します。</returns>
		public static double GetSplitValue(double adjustValue)
		{
			if ( adjustValue == 0 )
				return 0d;
			double val = 100/adjustValue - 100;
			return val;
		}

		/// <summary>
		/// 指定されたスプリット値から調整値に変換して返します。
		/// </summary>
		/// <param name="splitValue">スプリット値を指定します。</param>
		/// <returns>調整値を返します。</returns>
		public static double GetAdjustValueFromSplit(double splitValue)
		{
			return 100/(splitValue + 100);
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 市場日を取得または設定します。
		/// </summary>
		public DateTime MarketDate
		{
			get { return _marketDate; }
			set { _marketDate = value; }
		}

		/// <summary>
		/// Open価格を取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double OpenPrice
		{
			get { return _openPrice; }
			set { _openPrice = value; }
		}

		/// <summary>
		/// High価格を取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double HighPrice
		{
			get { return _highPrice; }
			set { _highPrice = value; }
		}

		/// <summary>
		/// Low価格を取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double LowPrice
		{
			get { return _lowPrice; }
			set { _lowPrice = value; }
		}

		/// <summary>
		/// Close価格を取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double ClosePrice
		{
			get { return _closePrice; }
			set { _closePrice = value; }
		}

		/// <summary>
		/// Volumeを取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double Volume
		{
			get { return _volume; }
			set { _volume = value; }
		}

		/// <summary>
		/// 株価調整値を取得または設定します。
		/// </summary>
		[XmlAttribute]
		public double AdjustValue
		{
			get { return _adjustValue; }
			set
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException("value", value, "must be over 0");
				_adjustValue = value;
			}
		}

		/// <summary>
		/// 実際に取引が発生したかどうかを示す値を取得・設定します。
		/// </summary>
		[XmlAttribute]
		public bool Traded
		{
			get { return _traded; }
			set { _traded = value; }
		}

		/// <summary>
		/// 株価移動フラグを取得・設定します。
		/// </summary>
		[XmlAttribute]
		public EnumCapitalMoveFlag MoveFlag
		{
			get { return _moveFlag; }
			set { _moveFlag = value; }
		}

		#endregion
	}
}

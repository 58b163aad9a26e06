/*
 * Names each product with a flag enumeration and wraps each single value in a shared ProductType
 * instance that is created on first use. The static properties, and FromEnumValue, which routes
 * enum values to them, build an instance on first access and return that same object afterwards.
 * So two references to one product are the same object. Name maps the wrapped value to display
 * text, and SimpleName cuts that text at its first space. Zero and combined flag values get no
 * instance: FromEnumValue returns null for them, and the constructor is private.
 */
using System;

namespace jp.co.lordario
{
	/// <summary>Lordario商品を識別する値を表します。</summary>
	[Flags]
	public enum EnumProductType
	{
		/// <summary>波動原理 電話回線版</summary>
		HadoNet = 1,
		/// <summary>波動原理 文字放送版</summary>
		HadoMoji = 2,
		/// <summary>成財王 NET版</summary>
		SeizaiNet = 4,
		/// <summary>成財王 文字放送版</summary>
		SeizaiMoji = 8,
		/// <summary>常勝戦略 NET版</summary>
		JoushouNet = 16,
		/// <summary>常勝戦略 文字放送版</summary>
		JoushouMoji = 32,
		/// <summary>自在戦略 NET版</summary>
		DratanorNet = 64,
		/// <summary>自在戦略 文字放送版</summary>
		DratanorMoji = 128,
		/// <summary>指標革命 NET版</summary>
		ShihyoNet = 256,
		/// <summary>指標革命 文字放送版</summary>
		ShihyoMoji = 512,
		/// <summary>宝株戦略</summary>
		Takarakabu = 1024,
		/// <summary>急騰予知 Web版</summary>
		KyutoInet = 2048,
		/// <summary>急騰予知 NET版</summary>
		KyutoNet = 4096,
		/// <summary>急騰予知 文字放送版</summary>
		KyutoMoji = 8192,
	}

	/// <summary>Lordario商品の種類を表します</summary>
	public class ProductType
	{
		/// <summary>
		/// There is one cache field per single product value. Each stays null until its property,
		/// or FromEnumValue, first creates the instance.
		/// </summary>
		static ProductType _hadoNet = null;
		static ProductType _hadoMoji = null;
		static ProductType _seizaiNet = null;
		static ProductType _seizaiMoji = null;
		static ProductType _joushouNet = null;
		static ProductType _joushouMoji = null;
		static ProductType _dratanorNet = null;
		static ProductType _dratanorMoji = null;
		static ProductType _shihyoNet = null;
		static ProductType _shihyoMoji = null;
		static ProductType _takarakabu = null;
		static ProductType _kyutoInet = null;
		static ProductType _kyutoNet = null;
		static ProductType _kyutoMoji = null;

		/// <summary>
		/// This is the single product value this instance wraps. It is set once in the constructor
		/// and never changed.
		/// </summary>
		EnumProductType _type;

		/// <summary><see cref="ProductType"/>クラスの新しいインスタンスを<see cref="EnumProductType"/> 型の値で初期化します</summary>
		/// <param name="type">ProductType値</param>
		/// <exception cref="ArgumentException">0は指定できません</exception>
		private ProductType(EnumProductType type)
		{
			// 0は指定できない
			if(type == 0)
			{
				string message = string.Format("type = {0} は 有効なEnumProductTypeではありません。", type);
				throw new ArgumentException(message, "type");
			}
			// Zero is the only value rejected here. Callers outside the class cannot reach this
			// constructor, and inside it only single flag values are passed.
			_type = type;
		}

		/// <summary>商品名称を取得します</summary>
		public string Name
		{
			get
			{
				// Only exact single values match. A combination such as HadoNet | HadoMoji (3)
				// falls to the default and yields an empty string.
				switch(_type)
				{
					case EnumProductType.HadoNet : return "波動原理 電話回線版";
					case EnumProductType.HadoMoji : return "波動原理 文字放送版";
					case EnumProductType.SeizaiNet : return "成財王 NET版";
					case EnumProductType.SeizaiMoji : return "成財王 文字放送版";
					case EnumProductType.JoushouNet : return "常勝戦略 NET版";
					case EnumProductType.JoushouMoji : return "常勝戦略 文字放送版";
					case EnumProductType.DratanorNet : return "自在戦略 NET版";
					case EnumProductType.DratanorMoji : return "自在戦略 文字放送版";
					case EnumProductType.ShihyoNet : return "指標革命 NET版";
					case EnumProductType.ShihyoMoji : return "指標革命 文字放送版";
					case EnumProductType.Takarakabu : return "宝株戦略";
					case EnumProductType.KyutoInet : return "急騰予知 Web版";
					case EnumProductType.KyutoNet : return "急騰予知 NET版";
					case EnumProductType.KyutoMoji : return "急騰予知 文字放送版";
					default : return string.Empty;
				}
			}
		}

		/// <summary>商品名称の最初の単語(商品名)を取得します</summary>
		/// <remarks>例：波動原理 電話回線版　→　波動原理</remarks>
		public string SimpleName
		{
			get
			{
				// The search is for an ASCII space. Because the test is index > 0, a name with no
				// space comes back whole. For example, 宝株戦略 is returned unchanged, and an empty
				// Name stays empty.
				int index = Name.IndexOf(' ');
				return (index > 0) ? Name.Substring(0, index) : Name;
			}
		}

		/// <summary>ProductTypeの値を返します</summary>
		public EnumProductType Type
		{
			get
			{
				return this._type;
			}
		}

		/// <summary>指定されたEnumProductTypeの値を基にProductTypeインスタンスを返します</summary>
		/// <param name="value">ProductType値</param>
		/// <returns>対応するProductTypeインスタンス。該当しない場合はnull</returns>
		public static ProductType FromEnumValue(EnumProductType value)
		{
			// Most cases defer to the matching property, so each shared instance is created at
			// most once. A value holding several flags, or none, matches no case.
			switch(value)
			{
				case EnumProductType.HadoNet : return HadoNet;
				case EnumProductType.HadoMoji : return HadoMoji;
				case EnumProductType.SeizaiNet : return SeizaiNet;
				case EnumProductType.SeizaiMoji : return SeizaiMoji;
				case EnumProductType.JoushouNet : return JoushouNet;
				case EnumProductType.JoushouMoji : return JoushouMoji;
				case EnumProductType.DratanorNet : return DratanorNet;
				case EnumProductType.DratanorMoji : return DratanorMoji;
				case EnumProductType.ShihyoNet : return ShihyoNet;
				// ShihyoMoji has no public property, so its cache field is filled here with the
				// same create-once step the properties use.
				case EnumProductType.ShihyoMoji : return _shihyoMoji ?? (_shihyoMoji = new ProductType(EnumProductType.ShihyoMoji));
				case EnumProductType.Takarakabu : return Takarakabu;
				case EnumProductType.KyutoInet : return KyutoInet;
				case EnumProductType.KyutoNet : return KyutoNet;
				case EnumProductType.KyutoMoji : return KyutoMoji;
			}
			// Zero and combined flag values reach this line, so callers must handle a null result.
			return null;
		}

		/// <summary>波動原理 電話回線版 を表すインスタンスを取得します</summary>
		public static ProductType HadoNet
		{
			get
			{
				// The first call builds and stores the instance, and later calls return the stored
				// one. Every property below follows the same pattern.
				if(_hadoNet != null)
					return _hadoNet;
				return _hadoNet = new ProductType(EnumProductType.HadoNet);
			}
		}

		/// <summary>波動原理 文字放送版 を表すインスタンスを取得します</summary>
		public static ProductType HadoMoji
		{
			get
			{
				if(_hadoMoji != null)
					return _hadoMoji;
				return _hadoMoji = new ProductType(EnumProductType.HadoMoji);
			}
		}

		/// <summary>成財王 NET版 を表すインスタンスを取得します</summary>
		public static ProductType SeizaiNet
		{
			get
			{
				if(_seizaiNet != null)
					return _seizaiNet;
				return _seizaiNet = new ProductType(EnumProductType.SeizaiNet);
			}
		}

		/// <summary>成財王 文字放送版 を表すインスタンスを取得します</summary>
		public static ProductType SeizaiMoji
		{
			get
			{
				if(_seizaiMoji != null)
					return _seizaiMoji;
				return _seizaiMoji = new ProductType(EnumProductType.SeizaiMoji);
			}
		}

		/// <summary>常勝戦略 NET版 を表すインスタンスを取得します</summary>
		public static ProductType JoushouNet
		{
			get
			{
				if(_joushouNet != null)
					return _joushouNet;
				return _joushouNet = new ProductType(EnumProductType.JoushouNet);
			}
		}

		/// <summary>常勝戦略 文字放送版 を表すインスタンスを取得します</summary>
		public static ProductType JoushouMoji
		{
			get
			{
				if(_joushouMoji != null)
					return _joushouMoji;
				return _joushouMoji = new ProductType(EnumProductType.JoushouMoji);
			}
		}

		/// <summary>自在戦略 NET版 を表すインスタンスを取得します</summary>
		public static ProductType DratanorNet
		{
			get
			{
				if(_dratanorNet != null)
					return _dratanorNet;
				return _dratanorNet = new ProductType(EnumProductType.DratanorNet);
			}
		}

		/// <summary>自在戦略 文字放送版 を表すインスタンスを取得します</summary>
		public static ProductType DratanorMoji
		{
			get
			{
				if(_dratanorMoji != null)
					return _dratanorMoji;
				return _dratanorMoji = new ProductType(EnumProductType.DratanorMoji);
			}
		}

		/// <summary>指標革命 NET版 を表すインスタンスを取得します</summary>
		public static ProductType ShihyoNet
		{
			get
			{
				if(_shihyoNet != null)
					return _shihyoNet;
				// ShihyoNet is followed directly by Takarakabu. ShihyoMoji is reachable only
				// through FromEnumValue.
				return _shihyoNet = new ProductType(EnumProductType.ShihyoNet);
			}
		}

		/// <summary>宝株戦略 を表すインスタンスを取得します</summary>
		public static ProductType Takarakabu
		{
			get
			{
				if(_takarakabu != null)
					return _takarakabu;
				return _takarakabu = new ProductType(EnumProductType.Takarakabu);
			}
		}

		/// <summary>急騰予知 Web版 を表すインスタンスを取得します</summary>
		public static ProductType KyutoInet
		{
			get
			{
				if(_kyutoInet != null)
					return _kyutoInet;
				return _kyutoInet = new ProductType(EnumProductType.KyutoInet);
			}
		}

		/// <summary>急騰予知 NET版 を表すインスタンスを取得します</summary>
		public static ProductType KyutoNet
		{
			get
			{
				if(_kyutoNet != null)
					return _kyutoNet;
				return _kyutoNet = new ProductType(EnumProductType.KyutoNet);
			}
		}

		/// <summary>急騰予知 文字放送版 を表すインスタンスを取得します</summary>
		public static ProductType KyutoMoji
		{
			get
			{
				if(_kyutoMoji != null)
					return _kyutoMoji;
				// KyutoMoji (8192) is the highest flag value, and like the others it maps to its
				// own cache field.
				return _kyutoMoji = new ProductType(EnumProductType.KyutoMoji);
			}
		}
	}
}

/*
 * Defines the data model for 指標革命 analysis conditions. A named container holds one condition
 * object per rule, an abstract base gives each rule a use flag and a name, and small holders carry
 * a use flag plus zero, one or two values. The container's public constructor demands every rule
 * and a non-empty name, while the internal parameterless constructor and internal fields let code
 * in the same assembly fill it piece by piece. The setters for names and sub-conditions ignore
 * null and keep the old value.
 */
using System;

namespace jp.co.lordario.Dratanor.IndexRevolution
{

	///<summary>指標革命分析条件クラス</summary>
	public class IndexRevolutionCondition
	{
		/// <summary>
		/// These are internal rather than private so that code in the same assembly can assign them
		/// directly after using the parameterless constructor.
		/// </summary>
		internal ActiveBuyCondition1 _activeBuy1;    //理想買い1条件
		internal ActiveBuyCondition2 _activeBuy2;    //理想買い2条件
		internal ReverseBuyCondition _reverseBuy;   //返し買い条件
		internal ReadyToGoCondition _readyToGo;    //待ち伏せ買い条件
		internal DefectBuyCondition _defectBuy;    //欠陥買い条件
		internal SuddenRiseBuyCondition _suddenRise;   //投げ買い条件
		internal SuddenFallSelCondition _suddenFall;   //投げ売り条件
		internal ReverseSelCondition _reverseSel;   //返し売り条件
		internal string _conditionName;

		///<summary><see cref="CopyConditionBuilder"/>より同一集合内のメンバーを追加するための空コンストラクタ。</summary>
		internal IndexRevolutionCondition()
		{}

		///<summary><see cref="IndexRevolutionCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="conditionName">分析条件名</param>
		///<param name="ac1">理想買い1条件</param>
		///<param name="ac2">理想買い2条件</param>
		///<param name="rbc">返し買い条件</param>
		///<param name="rgc">待ち伏せ買い条件</param>
		///<param name="dbc">欠陥買い条件</param>
		///<param name="srbc">投げ買い条件</param>
		///<param name="sfsc">投げ売り条件</param>
		///<param name="rsc">返し売り条件</param>
		public IndexRevolutionCondition(string conditionName, ActiveBuyCondition1 ac1, ActiveBuyCondition2 ac2, ReverseBuyCondition rbc, ReadyToGoCondition rgc, DefectBuyCondition dbc, SuddenRiseBuyCondition srbc, SuddenFallSelCondition sfsc, ReverseSelCondition rsc)
		{
			// The eight rules are checked before the name, so with several nulls the first null
			// rule is reported; the name must also be non-empty.
			if(ac1 == null) throw new ArgumentNullException("ac1");
			if(ac2 == null) throw new ArgumentNullException("ac2");
			if(rbc == null) throw new ArgumentNullException("rbc");
			if(rgc == null) throw new ArgumentNullException("rgc");
			if(dbc == null) throw new ArgumentNullException("dbc");
			if(srbc == null) throw new ArgumentNullException("srbc");
			if(sfsc == null) throw new ArgumentNullException("sfsc");
			if(rsc == null) throw new ArgumentNullException("rsc");
			if(conditionName == null) throw new ArgumentNullException("conditionName");
			if(conditionName.Length == 0) throw new ArgumentException("param is empty", "conditionName");

			_conditionName = conditionName;
			_activeBuy1 = ac1;
			_activeBuy2 = ac2;
			_reverseBuy = rbc;
			_readyToGo = rgc;
			_defectBuy = dbc;
			_suddenRise = srbc;
			_suddenFall = sfsc;
			_reverseSel = rsc;
		}

		///<summary>理想買い1条件を取得します。</summary>
		public ActiveBuyCondition1 ActiveBuy1
		{
			get{return _activeBuy1;}
		}

		///<summary>理想買い2条件を取得します。</summary>
		public ActiveBuyCondition2 ActiveBuy2
		{
			get{return _activeBuy2;}
		}

		///<summary>返し買い条件を取得します。</summary>
		public ReverseBuyCondition ReverseBuy
		{
			get{return _reverseBuy;}
		}

		///<summary>待ち伏せ買い条件を取得します。</summary>
		public ReadyToGoCondition ReadyToGo
		{
			get{return _readyToGo;}
		}

		///<summary>欠陥買い条件を取得します。</summary>
		public DefectBuyCondition DefectBuy
		{
			get{return _defectBuy;}
		}

		///<summary>投げ買い条件を取得します。</summary>
		public SuddenRiseBuyCondition SuddenRise
		{
			get{return _suddenRise;}
		}

		///<summary>投げ売り条件を取得します。</summary>
		public SuddenFallSelCondition SuddenFall
		{
			get{return _suddenFall;}
		}

		///<summary>返し売り条件を取得します。</summary>
		public ReverseSelCondition ReverseSel
		{
			get{return _reverseSel;}
		}

		///<summary>分析条件の名前を取得または設定します。</summary>
		public string ConditionName
		{
			get{return _conditionName;}
			// Null is ignored and the old name kept, but an empty string is accepted here even
			// though the constructor rejects it.
			set{if(value != null)_conditionName = value;}
		}

		///<summary>分析条件のキーを取得します。</summary>
		public string ConditionKey
		{
			// Always the empty string, whatever the name.
			get{return string.Empty;}
		}
	}

	///<summary>2つの値をパラメータとしてもつ通常の分析条件クラス</summary>
	public class DoubleIntCondition : ISimpleCondition
	{
		/// <summary>
		/// With the parameterless constructor all three fields keep their defaults: 0, 0 and false.
		/// </summary>
		private double _doubleValue;   //double値
		private int _intValue;       //int値
		private bool _use;         //使用するか否か

		///<summary><see cref="DoubleIntCondition"/>クラスのインスタンスを生成します。</summary>
		public DoubleIntCondition()
		{}

		///<summary><see cref="DoubleIntCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">使用するか否か</param>
		///<param name="dblValue">double値</param>
		///<param name="intValue">int値</param>
		public DoubleIntCondition(bool use, double dblValue, int intValue)
		{
			// Values are stored as given, with no range check.
			_use = use;
			_doubleValue = dblValue;
			_intValue = intValue;
		}

		///<summary>double値を取得または設定します。</summary>
		public double DoubleValue
		{
			get {return _doubleValue;}
			set {_doubleValue = value;}
		}

		///<summary>int値を取得または設定します。</summary>
		public int IntValue
		{
			get {return _intValue;}
			set {_intValue = value;}
		}

		///<summary>使用するか否か</summary>
		public bool Use
		{
			get {return _use;}
			set {_use = value;}
		}
	}

	///<summary>値を一つもつ分析条件クラス</summary>
	public class Double1Condition : ISimpleCondition
	{
		/// <summary>
		/// Defaults to not in use and 0 when built without arguments.
		/// </summary>
		private bool _use;        //使用するか否か
		private double _value;     //double値

		///<summary><see cref="Double1Condition"/>クラスのインスタンスを生成します。</summary>
		public Double1Condition()
		{}

		///<summary><see cref="Double1Condition"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">使用するか否か</param>
		///<param name="value">double値</param>
		public Double1Condition(bool use, double value)
		{
			_use = use;
			_value = value;
		}

		///<summary>double値を取得または設定します。</summary>
		public double Value
		{
			get {return _value;}
			set {_value = value;}
		}

		///<summary>使用するか否か</summary>
		public bool Use
		{
			get {return _use;}
			set {_use = value;}
		}
	}

	///<summary>値を二つもつ分析条件クラス</summary>
	public class Double2Condition : ISimpleCondition
	{
		/// <summary>
		/// Both values default to 0 and the flag to false with the parameterless constructor.
		/// </summary>
		private bool _use;        //使用するか否か
		private double _value1;    //double値1
		private double _value2;    //double値2

		///<summary><see cref="Double2Condition"/>クラスのインスタンスを生成します。</summary>
		public Double2Condition()
		{}

		///<summary><see cref="Double2Condition"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">使用するか否か</param>
		///<param name="value1">値1</param>
		///<param name="value2">値2</param>
		public Double2Condition(bool use, double value1, double value2)
		{
			_use = use;
			_value1 = value1;
			_value2 = value2;
		}

		///<summary>double値1を取得または設定します。</summary>
		public double Value1
		{
			get {return _value1;}
			set {_value1 = value;}
		}

		///<summary>double値2を取得または設定します。</summary>
		public double Value2
		{
			get {return _value2;}
			set {_value2 = value;}
		}

		///<summary>使用するか否か</summary>
		public bool Use
		{
			get {return _use;}
			set {_use = value;}
		}
	}

	///<summary>値を持たない条件クラス</summary>
	public class NoValueCondition : ISimpleCondition
	{
		/// <summary>
		/// Carries only the use flag, which stays false unless set.
		/// </summary>
		private bool _use;        //使用するか否か

		///<summary><see cref="NoValueCondition"/>クラスのインスタンスを生成します。</summary>
		public NoValueCondition()
		{}

		///<summary><see cref="NoValueCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">使用するか否か</param>
		public NoValueCondition(bool use)
		{
			_use = use;
		}

		///<summary>使用するか否か</summary>
		public bool Use
		{
			get {return _use;}
			set {_use = value;}
		}
	}

	///<summary>指標革命分析条件ベースクラス</summary>
	public abstract class IndexRevolutionConditionBase
	{
		/// <summary>
		/// These are protected, so derived classes can write them directly and bypass the null
		/// check in the Name setter.
		/// </summary>
		protected bool _use;        //使用するか否か
		protected string _name;      //条件名

		///<summary><see cref="IndexRevolutionConditionBase"/>クラスのインスタンスを生成します。</summary>
		protected IndexRevolutionConditionBase()
		{}

		///<summary><see cref="IndexRevolutionConditionBase"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">使用するか否か</param>
		///<param name="name">条件名</param>
		protected IndexRevolutionConditionBase(bool use, string name)
		{
			// Only this constructor validates the name; the parameterless one leaves it null.
			if(name == null) throw new ArgumentNullException("name");
			if(name.Length == 0) throw new ArgumentException("param is empty", "name");

			_use = use;
			_name = name;
		}

		///<summary>条件名を使用するか否かを取得または設定します。</summary>
		public bool Use
		{
			get{return _use;}
			set{_use = value;}
		}

		///<summary>条件名を取得または設定します。</summary>
		public string Name
		{
			get{return _name;}
			// Null is ignored, so a name that has been set cannot become null through this setter.
			set{if(value != null)_name = value;}
		}
	}

	#region 理想買い関連

	///<summary>理想買い１条件クラス</summary>
	public class ActiveBuyCondition1 : IndexRevolutionConditionBase
	{
		/// <summary>
		/// The constructor sets these without null checks, so either can be null, even though the
		/// setters below refuse null.
		/// </summary>
		private DoubleIntCondition _con1;
		private Double1Condition _con2;

		///<summary><see cref="ActiveBuyCondition1"/>クラスのインスタンスを生成します。</summary>
		public ActiveBuyCondition1()
		{}

		///<summary><see cref="ActiveBuyCondition1"/>クラスのインスタンスを生成します。</summary>
		///<param name="use">条件名を使用するか否か</param>
		///<param name="name">条件名</param>
		///<param name="con1">条件1</param>
		///<param name="con2">条件2</param>
		public ActiveBuyCondition1(bool use, string name, DoubleIntCondition con1, Double1Condition con2) : base(use, name)
		{
			// The use flag and name go through the base constructor, which throws for a null or
			// empty name.
			_con1 = con1;
			_con2 = con2;
		}

		///<summary>条件1を取得または設定します。</summary>
		public DoubleIntCondition Con1
		{
			get{return _con1;}
			set{if(value != null)_con1 = value;}
		}

		///<summary>条件2を取得または設定します。</summary>
		public Double1Condition Con2
		{
			get{return _con2;}
			set{if(value != null)_con2 = value;}
		}
	}
	#endregion
}

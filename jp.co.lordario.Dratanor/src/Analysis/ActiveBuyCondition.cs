/*
 * Holds every sub-condition of the 果敢の買い rule as one serializable IAnalysisCondition: a
 * pre-condition, four main conditions, seven constraint conditions and a flag for combining main
 * conditions 1 and 2. The constructor rejects any null sub-condition, so every property returns an
 * object. Use reads and writes only Pre, Main1 and Main2, and Clone rebuilds the whole set from
 * clones of each part.
 */
using System;

using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
	///<summary>果敢の買い条件クラス</summary>
	[Serializable]
	public class ActiveBuyCondition : IAnalysisCondition
	{
		private SingleValueCondition _pre;
		private SingleValueCondition _main1;
		private SingleValueCondition _main3;
		private SingleValueCondition _main4;
		private SingleValueCondition _un1;

		private TowValueCondition _main2;

		/// <summary>
		/// Exposed through the settable CombineM1M2; it is the only value that can be replaced
		/// after construction, since the sub-condition properties have getters only.
		/// </summary>
		private bool _combineMain1Main2;

		private DayCondition _un2;
		private DaysAndValueCondition _un3;
		private DaysAndValueCondition _un4;
		private DaysAndValueCondition _un5;
		private DaysAndValueCondition _un6;
		private SingleValueCondition _un7;

		///<summary><see cref="ActiveBuyCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="pre">事前条件</param>
		///<param name="main1">主条件1</param>
		///<param name="main2">主条件2</param>
		///<param name="main3">主条件3</param>
		///<param name="main4">主条件4</param>
		///<param name="un1">制約条件1</param>
		///<param name="un2">制約条件2</param>
		///<param name="un3">制約条件3</param>
		///<param name="un4">制約条件4</param>
		///<param name="un5">制約条件5</param>
		///<param name="un6">制約条件6</param>
		///<param name="un7">制約条件7</param>
		///<param name="combineMain1And2">主条件1と主条件2を組み合わせて使用するか否か</param>
		public ActiveBuyCondition(SingleValueCondition pre,
			SingleValueCondition main1,
			TowValueCondition main2,
			SingleValueCondition main3,
			SingleValueCondition main4,
            SingleValueCondition un1,
			DayCondition un2,
			DaysAndValueCondition un3,
			DaysAndValueCondition un4,
			DaysAndValueCondition un5,
			DaysAndValueCondition un6,
			SingleValueCondition un7,
			bool combineMain1And2)
		{
			// Every sub-condition is required; with several nulls, the first one in parameter
			// order is the one reported.
			if(pre == null)
				throw new ArgumentNullException("pre");
			if(main1 == null)
				throw new ArgumentNullException("main1");
			if(main2 == null)
				throw new ArgumentNullException("main2");
			if(main3 == null)
				throw new ArgumentNullException("main3");
			if(main4 == null)
				throw new ArgumentNullException("main4");
			if(un1 == null)
				throw new ArgumentNullException("un1");
			if(un2 == null)
				throw new ArgumentNullException("un2");
			if(un3 == null)
				throw new ArgumentNullException("un3");
			if(un4 == null)
				throw new ArgumentNullException("un4");
			if(un5 == null)
				throw new ArgumentNullException("un5");
			if(un6 == null)
				throw new ArgumentNullException("un6");
			if(un7 == null)
				throw new ArgumentNullException("un7");

			// The references are kept as given, so later changes to a passed-in sub-condition show
			// through this object; Clone is the way to get independent parts.
			_pre   = pre;
			_main1 = main1;
			_main2 = main2;
			_main3 = main3;
			_main4 = main4;
			_un1   = un1;
			_un2   = un2;
			_un3   = un3;
			_un4   = un4;
			_un5   = un5;
			_un6   = un6;
			_un7   = un7;
            _combineMain1Main2 = combineMain1And2;
		}

		///<summary>事前条件</summary>
		public SingleValueCondition Pre
		{
			get {return _pre;}
		}

		///<summary>主条件1</summary>
		public SingleValueCondition Main1
		{
			get {return _main1;}
		}

		///<summary>主条件2</summary>
		public TowValueCondition Main2
		{
			get {return _main2;}
		}

		///<summary>主条件3</summary>
		public SingleValueCondition Main3
		{
			get {return _main3;}
		}

		///<summary>主条件4</summary>
		public SingleValueCondition Main4
		{
			get {return _main4;}
		}

		///<summary>制約条件1</summary>
		public SingleValueCondition Un1
		{
			get {return _un1;}
		}

		///<summary>制約条件2</summary>
		public DayCondition Un2
		{
			get {return _un2;}
		}

		///<summary>制約条件3</summary>
		public DaysAndValueCondition Un3
		{
			get {return _un3;}
		}

		///<summary>制約条件4</summary>
		public DaysAndValueCondition Un4
		{
			get {return _un4;}
		}

		///<summary>制約条件5</summary>
		public DaysAndValueCondition Un5
		{
			get {return _un5;}
		}

		///<summary>制約条件6</summary>
		public DaysAndValueCondition Un6
		{
			get {return _un6;}
		}

		///<summary>制約条件7</summary>
		public SingleValueCondition Un7
		{
			get {return _un7;}
		}

		///<summary>主条件1と主条件2を組み合わせて使用するか否か</summary>
		public bool CombineM1M2
		{
			get {return _combineMain1Main2;}
			set {_combineMain1Main2 = value;}
		}

		///<summary>条件を使用するか否かを取得または設定します。</summary>
		public bool Use
		{
			// Reports in use when any of Pre, Main1 or Main2 is on; Main3, Main4 and the
			// constraints do not count. The setter writes the same value to those three only, e.g.
			// Use = false turns them off but leaves Main3 and Main4 as they were.
			get {return (_pre.Use || _main1.Use || _main2.Use);}
			set {_pre.Use = _main1.Use = _main2.Use = value;}
		}

		///<summary>条件名称を取得します。</summary>
		public string Name
		{
			// The name is looked up from the fixed type, so it is the same for every instance.
			get {return AnalysisConditionName.FromType(Type);}
		}

		///<summary>条件種別を取得します。</summary>
		public EnumAnalysisType Type
		{
			get {return EnumAnalysisType.ActiveBuy;}
		}

		///<summary>オブジェクトのコピーを作成します。</summary>
		///<returns>新しくコピーされたオブジェクト</returns>
		public object Clone()
		{
			// Each part is cloned through its own Clone and cast back with as; a Clone that
			// returned another type would become null and make the constructor throw
			// ArgumentNullException. The combine flag is a bool and is copied by value.
			return new ActiveBuyCondition(Pre.Clone() as SingleValueCondition,
				Main1.Clone() as SingleValueCondition,
				Main2.Clone() as TowValueCondition,
				Main3.Clone() as SingleValueCondition,
				Main4.Clone() as SingleValueCondition,
				Un1.Clone() as SingleValueCondition,
				Un2.Clone() as DayCondition,
				Un3.Clone() as DaysAndValueCondition,
				Un4.Clone() as DaysAndValueCondition,
				Un5.Clone() as DaysAndValueCondition,
				Un6.Clone() as DaysAndValueCondition,
				Un7.Clone() as SingleValueCondition,
                CombineM1M2);
		}
	}
}

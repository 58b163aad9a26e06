/*
 * Holds the pre-condition, main condition and seven constraints of the 返し買い rule as one
 * serializable IAnalysisCondition. The constructor rejects null parts. The condition type comes
 * from the overridable GetSelfType, which also drives Name. Use reads only the main condition but
 * writes both pre and main.
 */
using System;

using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
	///<summary>返し買い条件クラス</summary>
	[Serializable]
	public class ReverseBuyCondition : IAnalysisCondition
	{
		private SingleValueCondition _pre;
		private DaysAndValueCondition _main;
		private SingleValueCondition _un1;
		private SingleValueCondition _un3;
		private SingleValueCondition _un4;
		private DayCondition _un2;
		private DayCondition _un5;
		private DayCondition _un6;
		private DayCondition _un7;

		///<summary><see cref="ReverseBuyCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="pre">事前条件</param>
		///<param name="main">主条件</param>
		///<param name="un1">制約条件1</param>
		///<param name="un2">制約条件2</param>
		///<param name="un3">制約条件3</param>
		///<param name="un4">制約条件4</param>
		///<param name="un5">制約条件5</param>
		///<param name="un6">制約条件6</param>
		///<param name="un7">制約条件7</param>
		public ReverseBuyCondition(SingleValueCondition pre,
			DaysAndValueCondition main,
			SingleValueCondition un1,
			DayCondition un2,
			SingleValueCondition un3,
			SingleValueCondition un4,
			DayCondition un5,
			DayCondition un6,
			DayCondition un7)
		{
			// All nine parts are required; the first null in parameter order is the one reported.
			if(pre == null)
				throw new ArgumentNullException("pre");
			if(main == null)
				throw new ArgumentNullException("main");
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

			// The parts are stored by reference, so changes made to them through the properties or
			// through the caller's objects affect this condition.
			_pre   = pre;
			_main   = main;
			_un1  = un1;
			_un2  = un2;
			_un3  = un3;
			_un4  = un4;
			_un5  = un5;
			_un6  = un6;
			_un7  = un7;
		}

		///<summary>条件種別を返します</summary>
		///<returns>返し買いの条件種別</returns>
		protected virtual EnumAnalysisType GetSelfType()
		{
			// A subclass can override this to report another type; Type, and therefore Name,
			// follow it.
			return EnumAnalysisType.ReverseBuy;
		}

		///<summary>事前条件</summary>
		public SingleValueCondition Pre
		{
			get {return _pre;}
		}

		///<summary>主条件</summary>
		public DaysAndValueCondition Main
		{
			get {return _main;}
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
		public SingleValueCondition Un3
		{
			get {return _un3;}
		}

		///<summary>制約条件4</summary>
		public SingleValueCondition Un4
		{
			get {return _un4;}
		}

		///<summary>制約条件5</summary>
		public DayCondition Un5
		{
			get {return _un5;}
		}

		///<summary>制約条件6</summary>
		public DayCondition Un6
		{
			get {return _un6;}
		}

		///<summary>制約条件7</summary>
		public DayCondition Un7
		{
			get {return _un7;}
		}

		///<summary>条件を使用するか否かを取得または設定します。</summary>
		public bool Use
		{
			// Only the main condition decides the result, so with Pre on and Main off this returns
			// false. Setting updates Pre and Main together and leaves every constraint untouched.
			get {return _main.Use;}
			set {_pre.Use = _main.Use = value;}
		}

		///<summary>条件名称を取得します。</summary>
		public string Name
		{
			get {return AnalysisConditionName.FromType(Type);}
		}

		///<summary>条件種別を取得します。</summary>
		public EnumAnalysisType Type
		{
			get {return GetSelfType();}
		}

		///<summary>オブジェクトのコピーを作成します。</summary>
		///<returns>新しくコピーされたオブジェクト</returns>
		public virtual object Clone()
		{
			// This always constructs a ReverseBuyCondition from clones of every part, so a
			// subclass that overrides GetSelfType must also override Clone for its copies to keep
			// its type.
			return new ReverseBuyCondition(Pre.Clone() as SingleValueCondition,
				Main.Clone() as DaysAndValueCondition,
				Un1.Clone() as SingleValueCondition,
				Un2.Clone() as DayCondition,
				Un3.Clone() as SingleValueCondition,
				Un4.Clone() as SingleValueCondition,
				Un5.Clone() as DayCondition,
				Un6.Clone() as DayCondition,
				Un7.Clone() as DayCondition);
		}
	}
}

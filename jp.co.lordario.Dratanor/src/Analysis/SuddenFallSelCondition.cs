/*
 * Bundles the pre-condition, main condition and four constraints of the 投げ売り rule as a
 * serializable IAnalysisCondition whose type is fixed to SuddenFallSel. Every part is required at
 * construction. Use reads the main condition while its setter switches both pre and main, and
 * Clone copies each part through its own Clone.
 */
using System;

using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
	///<summary>投げ売り条件クラス</summary>
	[Serializable]
	public class SuddenFallSelCondition : IAnalysisCondition
	{
		private SingleValueCondition _pre;
		private SingleValueCondition _main;
		private SingleValueCondition _un1;
		private SingleValueCondition _un2;
		private SingleValueCondition _un3;
		private DayCondition _un4;

		///<summary><see cref="SuddenFallSelCondition"/>クラスのインスタンスを生成します。</summary>
		///<param name="pre">事前条件</param>
		///<param name="main">主条件</param>
		///<param name="un1">制約条件1</param>
		///<param name="un2">制約条件2</param>
		///<param name="un3">制約条件3</param>
		///<param name="un4">制約条件4</param>
		public SuddenFallSelCondition(SingleValueCondition pre,
			SingleValueCondition main,
			SingleValueCondition un1,
			SingleValueCondition un2,
			SingleValueCondition un3,
			DayCondition un4)
		{
			// A null part raises ArgumentNullException naming the first missing argument.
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

			_pre   = pre;
			_main   = main;
			_un1  = un1;
			_un2  = un2;
			_un3  = un3;
			_un4  = un4;
		}

		///<summary>事前条件</summary>
		public SingleValueCondition Pre
		{
			get {return _pre;}
		}

		///<summary>主条件</summary>
		public SingleValueCondition Main
		{
			get {return _main;}
		}

		///<summary>制約条件1</summary>
		public SingleValueCondition Un1
		{
			get {return _un1;}
		}

		///<summary>制約条件2</summary>
		public SingleValueCondition Un2
		{
			get {return _un2;}
		}

		///<summary>制約条件3</summary>
		public SingleValueCondition Un3
		{
			get {return _un3;}
		}

		///<summary>制約条件4</summary>
		public DayCondition Un4
		{
			get {return _un4;}
		}

		///<summary>条件を使用するか否かを取得または設定します。</summary>
		public bool Use
		{
			// Pre's own flag has no effect on the result here; e.g. Pre on and Main off reads as
			// not in use.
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
			// Name is derived from this fixed type.
			get {return EnumAnalysisType.SuddenFallSel;}
		}

		///<summary>オブジェクトのコピーを作成します。</summary>
		///<returns>新しくコピーされたオブジェクト</returns>
		public object Clone()
		{
			// A part whose Clone returned another type would become null through the as cast and
			// make the constructor throw.
			return new SuddenFallSelCondition(Pre.Clone() as SingleValueCondition,
				Main.Clone() as SingleValueCondition,
				Un1.Clone() as SingleValueCondition,
				Un2.Clone() as SingleValueCondition,
				Un3.Clone() as SingleValueCondition,
				Un4.Clone() as DayCondition);
		}
	}
}

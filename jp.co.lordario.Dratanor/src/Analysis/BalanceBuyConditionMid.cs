/*
 * Holds one balance-buy condition as twenty-four sub-conditions: Pre, Main and Un1 to Un22. The
 * constructor rejects a null in any position, so every getter returns a non-null object. Only Pre
 * and Main take part in the Use flag. Name and Type come from the fixed type BalanceBuy2. Clone
 * copies each sub-condition and sends the copies back through the same constructor, so the copy is
 * checked the same way as the original.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 内部用につき、BalanceBuyCondition に変換して使って下さい。
	/// </summary>
	[Serializable]
	public class BalanceBuyConditionMid : IAnalysisCondition, ICloneable
	{
		/// <summary>
		/// _pre and _main are the only fields that Use reads or writes; the other fields are only
		/// stored here and returned by their getters.
		/// </summary>
		private SingleValueCondition _pre;
		private SingleValueCondition _main;
		private SingleValueCondition _un1;
		private SingleValueCondition _un2;
		private SingleValueCondition _un3;
		private SingleValueCondition _un4;
		private SingleValueCondition _un5;
		/// <summary>
		/// Unlike its neighbours, _un6 is declared as the base type AnalysisConditionBase, so Clone
		/// casts its copy back to that base type and not to a concrete condition.
		/// </summary>
		private AnalysisConditionBase _un6;
		private SingleValueCondition _un7;
		private SingleValueCondition _un8;
		private SingleValueCondition _un9;
		private DayCondition _un10;
		private DayCondition _un11;
		private SingleValueCondition _un12;
		private SingleValueCondition _un13;
		private SingleValueCondition _un14;
		private SingleValueCondition _un15;
		private SingleValueCondition _un16;
		private DayCondition _un17;
		private DayCondition _un18;
		private DaysAndValueCondition _un19;
		private PercentCondition _un20;
		private PercentCondition _un21;
		private PercentCondition _un22;

		/// <summary>
		/// The parameter order is fixed, and Clone passes its copies in the same order, so a new or
		/// reordered parameter must be changed in both places.
		/// </summary>
		public BalanceBuyConditionMid(
			SingleValueCondition pre, 
			SingleValueCondition main, 
			SingleValueCondition un1, 
			SingleValueCondition un2, 
			SingleValueCondition un3, 
			SingleValueCondition un4, 
			SingleValueCondition un5, 
			AnalysisConditionBase un6, 
			SingleValueCondition un7, 
			SingleValueCondition un8, 
			SingleValueCondition un9, 
			DayCondition un10, 
			DayCondition un11, 
			SingleValueCondition un12, 
			SingleValueCondition un13, 
			SingleValueCondition un14, 
			SingleValueCondition un15, 
			SingleValueCondition un16, 
			DayCondition un17, 
			DayCondition un18, 
			DaysAndValueCondition un19, 
			PercentCondition un20, 
			PercentCondition un21, 
			PercentCondition un22
			)
		{
			// The checks run in parameter order, so the exception names the first null argument;
			// for example, if un3 and un7 are both null, the call throws ArgumentNullException for
			// "un3".
			if (pre == null)
			{
				throw new ArgumentNullException("pre");
			}
			if (main == null)
			{
				throw new ArgumentNullException("main");
			}
			if (un1 == null)
			{
				throw new ArgumentNullException("un1");
			}
			if (un2 == null)
			{
				throw new ArgumentNullException("un2");
			}
			if (un3 == null)
			{
				throw new ArgumentNullException("un3");
			}
			if (un4 == null)
			{
				throw new ArgumentNullException("un4");
			}
			if (un5 == null)
			{
				throw new ArgumentNullException("un5");
			}
			if (un6 == null)
			{
				throw new ArgumentNullException("un6");
			}
			if (un7 == null)
			{
				throw new ArgumentNullException("un7");
			}
			if (un8 == null)
			{
				throw new ArgumentNullException("un8");
			}
			if (un9 == null)
			{
				throw new ArgumentNullException("un9");
			}
			if (un10 == null)
			{
				throw new ArgumentNullException("un10");
			}
			if (un11 == null)
			{
				throw new ArgumentNullException("un11");
			}
			if (un12 == null)
			{
				throw new ArgumentNullException("un12");
			}
			if (un13 == null)
			{
				throw new ArgumentNullException("un13");
			}
			if (un14 == null)
			{
				throw new ArgumentNullException("un14");
			}
			if (un15 == null)
			{
				throw new ArgumentNullException("un15");
			}
			if (un16 == null)
			{
				throw new ArgumentNullException("un16");
			}
			if (un17 == null)
			{
				throw new ArgumentNullException("un17");
			}
			if (un18 == null)
			{
				throw new ArgumentNullException("un18");
			}
			if (un19 == null)
			{
				throw new ArgumentNullException("un19");
			}
			if (un20 == null)
			{
				throw new ArgumentNullException("un20");
			}
			if (un21 == null)
			{
				throw new ArgumentNullException("un21");
			}
			if (un22 == null)
			{
				throw new ArgumentNullException("un22");
			}
			// Fields are set only after every check has passed, and each argument is stored as
			// given.
			_pre = pre;
			_main = main;
			_un1 = un1;
			_un2 = un2;
			_un3 = un3;
			_un4 = un4;
			_un5 = un5;
			_un6 = un6;
			_un7 = un7;
			_un8 = un8;
			_un9 = un9;
			_un10 = un10;
			_un11 = un11;
			_un12 = un12;
			_un13 = un13;
			_un14 = un14;
			_un15 = un15;
			_un16 = un16;
			_un17 = un17;
			_un18 = un18;
			_un19 = un19;
			_un20 = un20;
			_un21 = un21;
			_un22 = un22;
		}

		public SingleValueCondition Pre
		{
			get
			{
				return this._pre;
			}
		}

		public SingleValueCondition Main
		{
			get
			{
				return this._main;
			}
		}

		public SingleValueCondition Un1
		{
			get
			{
				return this._un1;
			}
		}

		public SingleValueCondition Un2
		{
			get
			{
				return this._un2;
			}
		}

		public SingleValueCondition Un3
		{
			get
			{
				return this._un3;
			}
		}

		public SingleValueCondition Un4
		{
			get
			{
				return this._un4;
			}
		}

		public SingleValueCondition Un5
		{
			get
			{
				return this._un5;
			}
		}

		public AnalysisConditionBase Un6
		{
			get
			{
				return this._un6;
			}
		}

		public SingleValueCondition Un7
		{
			get
			{
				return this._un7;
			}
		}

		public SingleValueCondition Un8
		{
			get
			{
				return this._un8;
			}
		}

		public SingleValueCondition Un9
		{
			get
			{
				return this._un9;
			}
		}

		public DayCondition Un10
		{
			get
			{
				return this._un10;
			}
		}

		public DayCondition Un11
		{
			get
			{
				return this._un11;
			}
		}

		public SingleValueCondition Un12
		{
			get
			{
				return this._un12;
			}
		}

		public SingleValueCondition Un13
		{
			get
			{
				return this._un13;
			}
		}

		public SingleValueCondition Un14
		{
			get
			{
				return this._un14;
			}
		}

		public SingleValueCondition Un15
		{
			get
			{
				return this._un15;
			}
		}

		public SingleValueCondition Un16
		{
			get
			{
				return this._un16;
			}
		}

		public DayCondition Un17
		{
			get
			{
				return this._un17;
			}
		}

		public DayCondition Un18
		{
			get
			{
				return this._un18;
			}
		}

		public DaysAndValueCondition Un19
		{
			get
			{
				return this._un19;
			}
		}

		public PercentCondition Un20
		{
			get
			{
				return this._un20;
			}
		}

		public PercentCondition Un21
		{
			get
			{
				return this._un21;
			}
		}

		public PercentCondition Un22
		{
			get
			{
				return this._un22;
			}
		}

		/// <summary>
		/// The getter is true when either part is in use; for example, Pre.Use false and Main.Use
		/// true gives true. The setter writes the same value to both parts, so right after a set
		/// the getter returns exactly that value.
		/// </summary>
		public bool Use
		{
			get
			{
				return this._pre.Use || this._main.Use;
			}
			set
			{
				// The chained assignment sets Main.Use first and then gives the same value to
				// Pre.Use; Un1 to Un22 keep their own flags.
				this._pre.Use = (this._main.Use = value);
			}
		}

		/// <summary>
		/// The name is looked up from Type and does not depend on the contents, so every instance
		/// reports the name for BalanceBuy2.
		/// </summary>
		public string Name
		{
			get
			{
				return AnalysisConditionName.FromType(this.Type);
			}
		}

		public EnumAnalysisType Type
		{
			get
			{
				// Every instance returns this constant, whatever its sub-conditions hold.
				return EnumAnalysisType.BalanceBuy2;
			}
		}

		public object Clone()
		{
			// Each sub-condition is cloned and cast back with "as". If a clone returns some other
			// type, the cast gives null and the constructor throws ArgumentNullException for that
			// position. The copy is only as deep as each sub-condition's own Clone.
			return new BalanceBuyConditionMid(this.Pre.Clone() as SingleValueCondition, this.Main.Clone() as SingleValueCondition, this.Un1.Clone() as SingleValueCondition, this.Un2.Clone() as SingleValueCondition, this.Un3.Clone() as SingleValueCondition, this.Un4.Clone() as SingleValueCondition, this.Un5.Clone() as SingleValueCondition, this.Un6.Clone() as AnalysisConditionBase, this.Un7.Clone() as SingleValueCondition, this.Un8.Clone() as SingleValueCondition, this.Un9.Clone() as SingleValueCondition, this.Un10.Clone() as DayCondition, this.Un11.Clone() as DayCondition, this.Un12.Clone() as SingleValueCondition, this.Un13.Clone() as SingleValueCondition, this.Un14.Clone() as SingleValueCondition, this.Un15.Clone() as SingleValueCondition, this.Un16.Clone() as SingleValueCondition, this.Un17.Clone() as DayCondition, this.Un18.Clone() as DayCondition, this.Un19.Clone() as DaysAndValueCondition, this.Un20.Clone() as PercentCondition, this.Un21.Clone() as PercentCondition, this.Un22.Clone() as PercentCondition);
		}
	}
}

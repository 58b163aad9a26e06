/*
 * Defines seven condition classes on IndexRevolutionConditionBase, each bundling two or three
 * sub-condition objects and passing a use flag and a name to the base constructor. The full
 * constructor rejects any null sub-condition with ArgumentNullException, while the property
 * setters ignore null without error, so once a sub-condition is assigned it stays non-null. The
 * parameterless constructors leave every sub-condition null until a setter assigns one. The
 * classes only hold and expose these parts and contain no evaluation logic of their own.
 */
using System;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;


namespace jp.co.lordario.Dratanor.IndexRevolution
{
	/// <summary>
	/// Pairs a Double2Condition with a Double1Condition, the same field layout as
	/// ActiveBuyCondition2's siblings with a Double2Condition first.
	/// </summary>
	public class ActiveBuyCondition2 : IndexRevolutionConditionBase
	{
		private Double2Condition _con1;
		private Double1Condition _con2;

		/// <summary>
		/// Leaves _con1 and _con2 null, so reading Con1 or Con2 before any setter has run returns
		/// null.
		/// </summary>
		public ActiveBuyCondition2()
		{
		}
		
		public ActiveBuyCondition2(bool use, string name, Double2Condition con1, Double1Condition con2 ) : base( use, name )
		{
			// Both checks run before either field is assigned, so a null con2 throws without
			// storing con1 and no half-built object escapes.
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			_con1 = con1;
			_con2 = con2;
		}

		public Double2Condition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				// Null is dropped without error, so assigning null keeps the previous value
				// instead of clearing it; after the parameterless constructor the field therefore
				// stays null until a non-null value arrives.
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
	}

	/// <summary>
	/// Pairs a DoubleIntCondition with a Double1Condition, the same field types as
	/// SuddenFallSelCondition and ReverseSelCondition.
	/// </summary>
	public class ReverseBuyCondition : IndexRevolutionConditionBase
	{
		private DoubleIntCondition _con1;
		private Double1Condition _con2;

		public ReverseBuyCondition()
		{
		}
		
		public ReverseBuyCondition(bool use, string name, DoubleIntCondition con1, Double1Condition con2 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			_con1 = con1;
			_con2 = con2;
		}

		public DoubleIntCondition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
	}

	/// <summary>
	/// The only class here that holds a NoValueCondition, as its third sub-condition next to two
	/// Double1Condition values.
	/// </summary>
	public class ReadyToGoCondition : IndexRevolutionConditionBase
	{
		private Double1Condition _con1;
		private Double1Condition _con2;
		private NoValueCondition _con3;

		public ReadyToGoCondition()
		{
		}
		
		/// <summary>
		/// Con1 and Con2 share a type, so only argument position decides which Double1Condition
		/// lands in which property.
		/// </summary>
		public ReadyToGoCondition(bool use, string name, Double1Condition con1, Double1Condition con2, NoValueCondition con3 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			if (con3 == null) throw new ArgumentNullException("con3");
			_con1 = con1;
			_con2 = con2;
			_con3 = con3;
		}

		public Double1Condition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
		public NoValueCondition Con3
		{
			get
			{
				return _con3;
			}
			set
			{
				if(value == null) return;
				_con3 = value;
			}
		}
	}
	
	/// <summary>
	/// Holds one of each value-carrying type used in this file: Double2Condition, Double1Condition
	/// and DoubleIntCondition.
	/// </summary>
	public class DefectBuyCondition : IndexRevolutionConditionBase
	{
		private Double2Condition _con1;
		private Double1Condition _con2;
		private DoubleIntCondition _con3;

		public DefectBuyCondition()
		{
		}
		
		/// <summary>
		/// All three checks precede any assignment, so a null in any position throws before the
		/// fields change.
		/// </summary>
		public DefectBuyCondition(bool use, string name, Double2Condition con1, Double1Condition con2, DoubleIntCondition con3 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			if (con3 == null) throw new ArgumentNullException("con3");
			_con1 = con1;
			_con2 = con2;
			_con3 = con3;
		}

		public Double2Condition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
		public DoubleIntCondition Con3
		{
			get
			{
				return _con3;
			}
			set
			{
				if(value == null) return;
				_con3 = value;
			}
		}
	}

	/// <summary>
	/// Holds one Double2Condition and two separate Double1Condition instances; because Con2 and
	/// Con3 share a type, swapping those constructor arguments compiles without error.
	/// </summary>
	public class SuddenRiseBuyCondition : IndexRevolutionConditionBase
	{
		private Double2Condition _con1;
		private Double1Condition _con2;
		private Double1Condition _con3;

		public SuddenRiseBuyCondition()
		{
		}
		
		public SuddenRiseBuyCondition(bool use, string name, Double2Condition con1, Double1Condition con2, Double1Condition con3 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			if (con3 == null) throw new ArgumentNullException("con3");
			_con1 = con1;
			_con2 = con2;
			_con3 = con3;
		}

		public Double2Condition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
		public Double1Condition Con3
		{
			get
			{
				return _con3;
			}
			set
			{
				if(value == null) return;
				_con3 = value;
			}
		}
	}
	
	/// <summary>
	/// Shares its constructor signature and property types with ReverseSelCondition; only the class
	/// and the name passed to the base tell them apart.
	/// </summary>
	public class SuddenFallSelCondition : IndexRevolutionConditionBase
	{
		private DoubleIntCondition _con1;
		private Double1Condition _con2;

		public SuddenFallSelCondition()
		{
		}
		
		public SuddenFallSelCondition(bool use, string name, DoubleIntCondition con1, Double1Condition con2 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			_con1 = con1;
			_con2 = con2;
		}

		public DoubleIntCondition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				if(value == null) return;
				_con2 = value;
			}
		}
	}
	
	/// <summary>
	/// Same shape as SuddenFallSelCondition, with the Con2 property declared ahead of Con1.
	/// </summary>
	public class ReverseSelCondition : IndexRevolutionConditionBase
	{
		private DoubleIntCondition _con1;
		private Double1Condition _con2;

		public ReverseSelCondition()
		{
		}
		
		public ReverseSelCondition(bool use, string name, DoubleIntCondition con1, Double1Condition con2 ) : base( use, name )
		{
			if (con1 == null) throw new ArgumentNullException("con1");
			if (con2 == null) throw new ArgumentNullException("con2");
			_con1 = con1;
			_con2 = con2;
		}

		public Double1Condition Con2
		{
			get
			{
				return _con2;
			}
			set
			{
				// Like every setter in this file, a null value returns early and leaves the stored
				// sub-condition unchanged.
				if(value == null) return;
				_con2 = value;
			}
		}
		public DoubleIntCondition Con1
		{
			get
			{
				return _con1;
			}
			set
			{
				if(value == null) return;
				_con1 = value;
			}
		}
	}
}

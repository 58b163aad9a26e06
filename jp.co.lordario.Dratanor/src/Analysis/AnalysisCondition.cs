/*
 * Serializable analysis conditions that hold non-negative numeric thresholds on top of
 * AnalysisConditionBase and PercentCondition. A negative value is handled in two ways:
 * constructors throw ArgumentOutOfRangeException, while property setters quietly keep the old
 * value. Zero is accepted everywhere. Clone rebuilds each object through its constructor, so a
 * copy passes the same checks and keeps the Use flag from the base.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis {

	#region 2値の値指定に対する条件

	/// <summary>
	/// 2値を用いた条件
	/// </summary>
	[Serializable]
	public class TowValueCondition : AnalysisConditionBase {
		/// <summary>
		/// Both values stay at zero or above: the constructor rejects negatives and the setters
		/// ignore them.
		/// </summary>
		private double _value1;
		private double _value2;

		public TowValueCondition(bool use, double value1, double value2)
			: base(use) {
			// The check is strict, so 0 passes and -0.5 throws with the parameter name and the
			// rejected value.
			if (value1 < 0) {
				throw new ArgumentOutOfRangeException("value1", value1, "must be positive number");
			}
			if (value2 < 0) {
				throw new ArgumentOutOfRangeException("value2", value2, "must be positive number");
			}
			_value1 = value1;
			_value2 = value2;
		}

		public double Value1 {
			get { return _value1; }
			// Assigning -1 leaves the previous value in place and raises no error, unlike the
			// constructor.
			set { if (value >= 0) _value1 = value; }
		}

		public double Value2 {
			get { return _value2; }
			set { if (value >= 0) _value2 = value; }
		}

		public override object Clone() {
			return new TowValueCondition(this.Use, this.Value1, this.Value2);
		}
	}

	/// <summary>
	/// 2値とパーセントを指定する条件
	/// </summary>
	[Serializable]
	public class TowValueAndPercentCondition : TowValueCondition {
		private double _percent;

		public TowValueAndPercentCondition(bool use, double value1, double value2, double percent)
			: base(use, value1, value2) {
			if (percent < 0) {
				throw new ArgumentOutOfRangeException("percent", percent, "must be positive number");
			}
			_percent = percent;
		}

		public double Percent {
			get { return _percent; }
			set { if (value >= 0) _percent = value; }
		}

		public override object Clone() {
			return new TowValueAndPercentCondition(this.Use, this.Value1, this.Value2, this.Percent);
		}
	}
	#endregion

	#region 数字指定に対する条件

	/// <summary>
	/// 2つの数値を用いた条件
	/// </summary>
	[Serializable]
	public class TowPercentCondition : PercentCondition {
		private double _percent2;

		public TowPercentCondition(bool use, double p1, double p2)
			: base(use, p1) {
			// Only p2 is checked here; p1 is passed to PercentCondition, whose rules apply to it.
			if (p2 < 0) {
				throw new ArgumentOutOfRangeException("p2", p2, "must be positive number");
			}
			_percent2 = p2;
		}

		public double Percent2 {
			get { return _percent2; }
			set { if (value >= 0) _percent2 = value; }
		}

		public override object Clone() {
			return new TowPercentCondition(this.Use, this.Percent, this.Percent2);
		}
	}
	#endregion


}

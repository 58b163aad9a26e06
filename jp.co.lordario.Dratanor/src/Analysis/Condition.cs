/*
 * Defines serializable analysis conditions. Each one pairs the Use flag passed to
 * AnalysisConditionBase with one or two thresholds: a day count, a plain value, a percentage, or
 * days combined with a percentage or a value. The constructors throw ArgumentOutOfRangeException
 * for a negative threshold, while the property setters silently ignore a negative assignment and
 * keep the old value. PercentCondition does neither check. Clone rebuilds each object through its
 * constructor, giving an independent instance with the same Use flag and thresholds.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
    [Serializable]
    public class DayCondition : AnalysisConditionBase
	{
		private int _days;
		
		public DayCondition(bool use, int days) : base (use)
		{
			// Zero is accepted; only a negative day count is rejected.
			if (days < 0)
			{
				throw new ArgumentOutOfRangeException("days", days, "must be over 0");                
			}
			this._days = days;
		}

		public int Days
		{
			get	{ return this._days;}
			set 
			{
				// A negative value is dropped without an error, so after Days = -5 the property
				// still returns its previous value.
				if (value >= 0)
				{
					this._days = value;
				}
			}
		}

		#region ICloneable メンバ

		/// <summary>
		/// Clone goes through the constructor, so the copy passes the same range check; the values
		/// it copies are never negative because neither the constructor nor the setter stores one.
		/// </summary>
		public override object Clone()
		{
			return new DayCondition(this.Use, this.Days);
		}

		#endregion
	}

    [Serializable]
    public class SingleValueCondition : AnalysisConditionBase
    {
        private double _value;
        
        public SingleValueCondition(bool use, double value) : base(use)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value", value, "must be positive number");                
            }
            this._value = value;
        }

        public double Value
        {
            get { return this._value;}
            set
            {
                // Same rule as Days: a negative assignment leaves the stored value unchanged.
                if (value >= 0)
                {
                    this._value = value;
                }
            }
        }
        #region ICloneable メンバ

        public override object Clone()
        {
            return new SingleValueCondition(this.Use, this.Value);
        }

        #endregion
    }

    [Serializable]
    public class PercentCondition : AnalysisConditionBase
    {
        private double _percent;
        public PercentCondition(bool use, double  percent) : base(use)
        {
            // There is no range check here or in the setter, so a negative percentage such as -3.5
            // is stored as given.
            this._percent = percent;
        }

        public double Percent
        {
            get { return this._percent; }
            set { this._percent = value; }
        }
        #region ICloneable メンバ

        public override object Clone()
        {
            return new PercentCondition(this.Use, this.Percent);
        }

        #endregion
    }

    [Serializable]
    public class DaysAndPercentCondition : DayCondition
    {
        private double _percent;

        /// <summary>
        /// The base constructor validates days before percent is checked, so when both are negative
        /// the exception names days.
        /// </summary>
        public DaysAndPercentCondition(bool use, int days, double percent) : base(use, days)
        {
            if (percent < 0)
            {
                throw new ArgumentOutOfRangeException("percent", percent, "must be positive number");                
            }
            this._percent = percent;
        }

        public double Percent
        {
            get { return this._percent; }
            set
            {
                // Same rule as Days: a negative percent is ignored and the prior value stays.
                if (value >= 0)
                {
                    this._percent = value;
                }
            }
        }
        #region ICloneable メンバ

        public override object Clone()
        {
            return new DaysAndPercentCondition(this.Use, this.Days, this.Percent);
        }

        #endregion
    }

    [Serializable]
    public class DaysAndValueCondition : DayCondition
    {
        private double _value;

        public DaysAndValueCondition(bool use, int days, double value) : base(use, days)
        {
            // As with the days check in the base constructor, only negative values throw; zero is
            // accepted.
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value", value, "must be positive number");    
            }
            this._value = value;
        }

        public double Value
        {
            get { return this._value; }
            set
            {
                if (value >= 0)
                {
                    this._value = value;
                }
            }
        }
        #region ICloneable メンバ

        public override object Clone()
        {
            return new DaysAndValueCondition(this.Use, this.Days, this.Value);
        }

        #endregion
    }
}

/*
 * Fluctuation setting of the unqualified analysis: a day span of at least 1 and a positive
 * fluctuation value.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class UnqualifiedFluctuationCondition : AnalysisConditionBase
	{
		private int _span;
		private double _fluctuation;

		public UnqualifiedFluctuationCondition(bool use, int span, double fluc)
			: base(use)
		{
			// Invalid values throw at construction, whereas the Span and Fluctuaion setters
			// silently ignore non-positive values and keep the previous one.
			if (span < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(span), span, "must be over 1");
			}

			if (fluc <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(fluc), fluc, "must be over 0");
			}

			_span = span;
			_fluctuation = fluc;
		}

		public int Span
		{
			get { return _span; }
			set
			{
				if (value > 0)
				{
					_span = value;
				}
			}
		}

		public double Fluctuaion
		{
			get { return _fluctuation; }
			set
			{
				if (value > 0)
				{
					_fluctuation = value;
				}
			}
		}

        #region ICloneable メンバ

        /// <summary>
        /// Goes through the constructor, copying Use, Span and Fluctuaion.
        /// </summary>
        public override object Clone()
        {
            return new UnqualifiedFluctuationCondition(this.Use, this.Span, this.Fluctuaion);
        }

        #endregion
    }
}

/*
 * Price setting of the unqualified analysis: a day span and a count of no-trade days, both at
 * least 1.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class UnqualifiedPriceCondition : AnalysisConditionBase
	{
		private int _span;
		private int _noneTradeDays;

		public UnqualifiedPriceCondition(bool use, int span, int noneTradeDays)
			: base(use)
		{
			if (span < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(span), span, "must be over 1");
			}

			if (noneTradeDays < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(noneTradeDays), noneTradeDays, "must be over 1");
			}

			// The span must cover the no-trade days: span 5 with noneTradeDays 5 passes, span 4
			// with noneTradeDays 5 throws.
			if (span < noneTradeDays)
			{
				throw new ArgumentException("span の値は noneTradeDays 以上でなければなりません。");
			}

			_span = span;
			_noneTradeDays = noneTradeDays;
		}

		public int Span
		{
			get { return _span; }
			// Like the NoneTradeDays setter, this ignores non-positive values and checks only its
			// own value.
			set
			{
				if (value > 0)
				{
					_span = value;
				}
			}
		}

		public int NoneTradeDays
		{
			get { return _noneTradeDays; }
			set
			{
				if (value > 0)
				{
					_noneTradeDays = value;
				}
			}
		}

        #region ICloneable メンバ

        public override object Clone()
        {
            return new UnqualifiedPriceCondition(this.Use, this.Span, this.NoneTradeDays);
        }

        #endregion
    }
}

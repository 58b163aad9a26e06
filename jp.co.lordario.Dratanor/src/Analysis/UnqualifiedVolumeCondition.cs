/*
 * Volume setting of the unqualified analysis: a day span of at least 1 and a positive average
 * volume.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class UnqualifiedVolumeCondition : AnalysisConditionBase
	{
		private int _span;
		private double _volAve;

		public UnqualifiedVolumeCondition(bool use, int span, double volAve)
			: base(use)
		{
			// Out-of-range arguments throw here; the Span and VolumeAverage setters instead drop
			// non-positive values silently.
			if (span < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(span), span, "must be over 1");
			}

			if (volAve <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(volAve), volAve, "must be over 0");
			}

			_span = span;
			_volAve = volAve;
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

		public double VolumeAverage
		{
			get { return _volAve; }
			set
			{
				if (value > 0)
				{
					_volAve = value;
				}
			}
		}

        #region ICloneable メンバ

        /// <summary>
        /// Clones through the constructor with the current Use, Span and VolumeAverage.
        /// </summary>
        public override object Clone()
        {
            return new UnqualifiedVolumeCondition(this.Use, this.Span, this.VolumeAverage);
        }

        #endregion
    }
}

/*
 * Minimum-price setting of the unqualified analysis, kept strictly positive.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class UnqalifiedMinPriceCondition : AnalysisConditionBase
	{
		private double _minPrice;

		public UnqalifiedMinPriceCondition(bool use, double minPrice)
			: base(use)
		{
			// Zero or negative prices throw here, while the setter below ignores them and keeps
			// the last value.
			if (minPrice <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(minPrice), minPrice, "muse be over 0");
			}

			_minPrice = minPrice;
		}

		public double MinPrice
		{
			get { return _minPrice; }
			set
			{
				if (value > 0)
				{
					_minPrice = value;
				}
			}
		}

        #region ICloneable メンバ

        /// <summary>
        /// Rebuilds through the constructor, copying Use and MinPrice.
        /// </summary>
        public override object Clone()
        {
            return new UnqalifiedMinPriceCondition(this.Use, this.MinPrice);
        }

        #endregion
    }
}

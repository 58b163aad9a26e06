/*
 * Bundles the price, fluctuation, volume and minimum-price sub-conditions into one
 * IAnalysisCondition of type Unqualified. The constructor requires all four, so Use can read and
 * write them without null checks. Use reports on if any sub-condition is on, and setting it
 * switches all four together. Clone copies every sub-condition, so the copy shares no
 * sub-condition objects with the source.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class UnqualifiedCondition : IAnalysisCondition, System.ICloneable
	{
		private UnqualifiedPriceCondition _priceCondition;
		private UnqualifiedFluctuationCondition _fluctuationCondition;
		private UnqualifiedVolumeCondition _volumeCondition;
		private UnqalifiedMinPriceCondition _minPriceCondition;

		/// <summary>
		/// The getters below hand out these same instances, so edits made through them change this
		/// condition.
		/// </summary>
		public UnqualifiedCondition(UnqualifiedPriceCondition priceCon,
			UnqualifiedFluctuationCondition flucCon, UnqualifiedVolumeCondition volCon, UnqalifiedMinPriceCondition minCon)
		{
			if (priceCon == null)
			{
				throw new ArgumentNullException(nameof(priceCon));
			}

			if (flucCon == null)
			{
				throw new ArgumentNullException(nameof(flucCon));
			}

			if (volCon == null)
			{
				throw new ArgumentNullException(nameof(volCon));
			}

			if (minCon == null)
			{
				throw new ArgumentNullException(nameof(minCon));
			}

			_priceCondition = priceCon;
			_fluctuationCondition = flucCon;
			_volumeCondition = volCon;
			_minPriceCondition = minCon;
		}

		public UnqualifiedPriceCondition PriceCondition
		{
			get { return _priceCondition; }
		}

		public UnqualifiedVolumeCondition VolumeCondition
		{
			get { return _volumeCondition; }
		}

		public UnqalifiedMinPriceCondition MinPriceCondition
		{
			get { return _minPriceCondition; }
		}

		public UnqualifiedFluctuationCondition FluctuationCondition
		{
			get { return _fluctuationCondition; }
		}

		#region IAnalysisCondition メンバ

		public bool Use
		{
			get
			{
				// For example, with only the volume condition on, this returns true.
				return (_priceCondition.Use)
					|| (_fluctuationCondition.Use)
					|| (_volumeCondition.Use)
					|| (_minPriceCondition.Use);
			}
			set
			{
				// The chained assignment writes the same value to all four, so setting false and
				// then true turns every sub-condition on, not just the ones that were on before.
				_priceCondition.Use =
					_fluctuationCondition.Use =
					_volumeCondition.Use =
					_minPriceCondition.Use = value;
			}
		}

		public string Name
		{
			get { return AnalysisConditionName.FromType(Type); }
		}

		public EnumAnalysisType Type
		{
			get { return EnumAnalysisType.Unqualified; }
		}

		#endregion

        #region ICloneable メンバ

        public object Clone()
        {
            return new UnqualifiedCondition(this.PriceCondition.Clone() as UnqualifiedPriceCondition,
                                            this.FluctuationCondition.Clone() as UnqualifiedFluctuationCondition,
                                            this.VolumeCondition.Clone() as UnqualifiedVolumeCondition,
                                            this.MinPriceCondition.Clone() as UnqalifiedMinPriceCondition);
        }

        #endregion
    }
}

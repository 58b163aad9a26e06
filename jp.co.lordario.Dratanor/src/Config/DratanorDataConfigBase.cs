/*
 * Abstract, serializable holder of display settings for moving lines, high/low lines, the
 * active-buy line, step lines, price and volume averages, and the balance-buy, defect-buy and
 * sudden-rise signal lines. The constructor creates only the three average lists. Every other
 * field starts null until a derived class assigns it. ValidateFields is protected and virtual, so
 * derived classes can run it once the fields are filled and extend it. The properties hand out the
 * stored references themselves, so changes callers make to a returned config or list show up here.
 */
using System;
using System.Collections.Generic;
using jp.co.lordario.Stock.Chart;
using System.Configuration;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Config {

	/// <summary>
	/// Ziaai表示データの設定クラス
	/// </summary>
	[Serializable]
	public abstract class DratanorDataConfigBase {

		// LINE
		protected MLineChartConfig _xsLineConfig;
		protected MLineChartConfig _sLineConfig;
		protected MLineChartConfig _mLineConfig;
		protected MLineChartConfig _lLineConfig;

		// NearHighLow
		protected HighLowLineChartConfig _nearHighLowLineConfig;

		// HighLow
		protected HighLowLineChartConfig _sHighLowLineConfig;
		protected HighLowLineChartConfig _mHighLowLineConfig;
		protected HighLowLineChartConfig _lHighLowLineConfig;
		protected HighLowLineChartConfig _maxHighLowLineConfig;

		// ActiveBuyLine
		protected DratanorActiveBuyLineConfig _activeBuyLineConfig;

		//StepLine
		protected StepLineChartConfig _buyStepLineChartConfig;
		protected StepLineChartConfig _selStepLineChartConfig;
		/// <summary>
		/// This flag is not covered by ValidateFields; it defaults to false until
		/// StepLineChartVisible is set.
		/// </summary>
		protected bool _stepLineChartVisible;

		// VolumeAve
		protected MoveAverageChartConfig _volAveConfig;

		// PriceAve
		protected List<MoveAverageChartConfig> _priceAveList;
		protected List<MoveAverageChartConfig> _weekPriceAveList;
		protected List<MoveAverageChartConfig> _monthPriceAveList;

		// BalanceBuy
		protected BalanceBuyChartConfig _balanceBuy1Line;
		protected BalanceBuyChartConfig _balanceBuy2Line;

		// DefectBuy
		protected BalanceBuyChartConfig _defectBuyLine;

		// SuddenRiseBuy
		protected BalanceBuyChartConfig _suddenRiseBuyLine;

		protected DratanorDataConfigBase() {
			// The lists are created here, so the list checks in ValidateFields fail only if a
			// derived class later sets one to null.
			_priceAveList = new List<MoveAverageChartConfig>();
			_weekPriceAveList = new List<MoveAverageChartConfig>();
			_monthPriceAveList = new List<MoveAverageChartConfig>();
		}

		/// <summary>
		/// Fields are checked in a fixed order and the first null throws
		/// ConfigurationErrorsException with a field name as its message. Later fields go unchecked
		/// once one fails. Empty average lists pass, since only null is rejected.
		/// </summary>
		protected virtual void ValidateFields() {
			if (_xsLineConfig == null) {
				throw new ConfigurationErrorsException("_xsLineConfig");
			}
			if (_sLineConfig == null) {
				throw new ConfigurationErrorsException("_sLineConfig");
			}
			if (_mLineConfig == null) {
				throw new ConfigurationErrorsException("_mLineConfig");
			}
			if (_lLineConfig == null) {
				throw new ConfigurationErrorsException("_lsLineConfig");
			}
			if (_nearHighLowLineConfig == null) {
				throw new ConfigurationErrorsException("_nearHighLowConfig");
			}
			if (_sHighLowLineConfig == null) {
				throw new ConfigurationErrorsException("_sHighLowConfig");
			}
			if (_mHighLowLineConfig == null) {
				throw new ConfigurationErrorsException("_mHighLowConfig");
			}
			if (_lHighLowLineConfig == null) {
				throw new ConfigurationErrorsException("_lHighLowConfig");
			}
			if (_maxHighLowLineConfig == null) {
				throw new ConfigurationErrorsException("_maxHighLowConfig");
			}
			if (_activeBuyLineConfig == null) {
				throw new ConfigurationErrorsException("_activeBuyLineConfig");
			}
			if (_buyStepLineChartConfig == null) {
				throw new ConfigurationErrorsException("_buyStepLineChartConfig");
			}
			if (_selStepLineChartConfig == null) {
				throw new ConfigurationErrorsException("_selStepLineChartConfig");
			}
			if (_priceAveList == null) {
				throw new ConfigurationErrorsException("_priceAveList");
			}
			if (_weekPriceAveList == null) {
				throw new ConfigurationErrorsException("_weekPriceAveList");
			}
			if (_monthPriceAveList == null) {
				throw new ConfigurationErrorsException("_monthPriceAveList");
			}
			if (_volAveConfig == null) {
				throw new ConfigurationErrorsException("_volAveConfig");
			}
			if (_balanceBuy1Line == null) {
				throw new ConfigurationErrorsException("_balanceBuy1Line");
			}
			if (_balanceBuy2Line == null) {
				throw new ConfigurationErrorsException("_balanceBuy2Line");
			}
			if (_defectBuyLine == null) {
				throw new ConfigurationErrorsException("_defectBuyLine");
			}
			if (_suddenRiseBuyLine == null) {
				throw new ConfigurationErrorsException("_suddenRiseBuyLine");
			}

		}

		public MLineChartConfig XSLine {
			get { return _xsLineConfig; }
		}
		public MLineChartConfig SLine {
			get { return _sLineConfig; }
		}
		public MLineChartConfig MLine {
			get { return _mLineConfig; }
		}
		public MLineChartConfig LLine {
			get { return _lLineConfig; }
		}
		public HighLowLineChartConfig NearHighLow {
			get { return _nearHighLowLineConfig; }
		}
		public DratanorActiveBuyLineConfig ActiveBuyLine {
			get { return _activeBuyLineConfig; }
		}
		public bool StepLineChartVisible {
			get { return _stepLineChartVisible; }
			// The setter writes to both step-line configs, so it throws NullReferenceException if
			// either is still null. The getter returns only the stored flag, which can differ from
			// the configs' Visible if they are changed directly.
			set {
				_stepLineChartVisible = value;
				_buyStepLineChartConfig.Visible = value;
				_selStepLineChartConfig.Visible = value;
			}
		}
		public StepLineChartConfig BuyStepLine {
			get { return _buyStepLineChartConfig; }
		}
		public StepLineChartConfig SelStepLine {
			get { return _selStepLineChartConfig; }
		}
		public HighLowLineChartConfig SHighLow {
			get { return _sHighLowLineConfig; }
		}
		public HighLowLineChartConfig MHighLow {
			get { return _mHighLowLineConfig; }
		}
		public HighLowLineChartConfig LHighLow {
			get { return _lHighLowLineConfig; }
		}
		public HighLowLineChartConfig MaxHighLow {
			get { return _maxHighLowLineConfig; }
		}
		/// <summary>
		/// The live list is returned, so callers can add or remove daily average settings in place;
		/// the same holds for the weekly and monthly lists.
		/// </summary>
		public List<MoveAverageChartConfig> PriceAvesD {
			get { return _priceAveList; }
		}
		public List<MoveAverageChartConfig> PriceAvesW {
			get { return _weekPriceAveList; }
		}
		public List<MoveAverageChartConfig> PriceAvesM {
			get { return _monthPriceAveList; }
		}
		public MoveAverageChartConfig VolumeAve {
			get { return _volAveConfig; }
		}
		public BalanceBuyChartConfig BalanceBuy1 {
			get { return _balanceBuy1Line; }
		}
		public BalanceBuyChartConfig BalanceBuy2 {
			get { return _balanceBuy2Line; }
		}
		public BalanceBuyChartConfig DefectBuyLine {
			get { return _defectBuyLine; }
		}
		public BalanceBuyChartConfig SuddenRiseBuyLine {
			get { return _suddenRiseBuyLine; }
		}

	}
}

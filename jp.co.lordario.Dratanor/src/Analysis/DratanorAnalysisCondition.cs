/*
 * Holds one complete set of analysis settings: a name, a mode, two flags and ten sub-condition
 * objects, all of which the constructors require to be non-null. GetConditionString flattens the
 * settings into one text in a fixed order. HashValue turns that text into a SHA-1 digest, which
 * IsSameCondition and IsSameAnalysisKey use as the key for comparing two conditions. GetConditions
 * hands the sub-conditions out as IAnalysisCondition, in an order that depends on the mode. Clone
 * builds the copy through the main constructor, so the same null checks run on it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// Marked serializable, and no field below carries [NonSerialized], so every field is part of
	/// the serialized state, including _hashValue once it has been filled.
	/// </summary>
	[Serializable]
	public class DratanorAnalysisCondition : ICloneable
	{
		#region Field

		/// <summary>
		/// _mode picks the layout that GetConditions returns, by comparing its Mode with
		/// AnalysisMode.IndexMode.Mode, and its integer value is written first into the hash text.
		/// </summary>
		protected AnalysisMode _mode;
		/// <summary>
		/// The ten sub-conditions below are fixed at construction and have no setters, so they
		/// change only through their own members, which GetConditionString reads.
		/// </summary>
		protected UnqualifiedCondition _unqualifed;
		protected SuddenRiseBuyCondition _suddenRiseBuy;
		protected ActiveBuyCondition _activeBuy;
		protected DefectBuyCondition _defectBuy;
		protected ReverseBuyCondition _reverseBuy;
		protected SuddenFallSelCondition _suddenFallSel;
		protected ReverseSelCondition _reverseSell;
		protected DefectSelCondition _defectSell;
		protected BalanceBuyCondition _balacneBuy;
        protected BalanceBuyConditionMid _balanceBuyMid;

		protected string _conditionName;
		/// <summary>
		/// Filled on the first read of HashValue and then kept; nothing in this class resets it, so
		/// it reflects the settings as they stood at that first read.
		/// </summary>
		private byte[] _hashValue;
		/// <summary>
		/// _readOnly and _useExtract are left out of the hash text, so they never affect whether
		/// two conditions compare as the same.
		/// </summary>
		private bool _readOnly;
        private bool _useExtract = true;

		#endregion

		#region Constructor

		/// <summary>
		/// Main constructor: it stores every argument as given and then runs ValidateField. The
		/// parameter order puts activeBuy before suddenRiseBuy and puts both balance conditions
		/// ahead of the sell conditions, which differs from the field order, so positional calls
		/// must follow this list.
		/// </summary>
		public DratanorAnalysisCondition(string conditionName, AnalysisMode anaMode,
			UnqualifiedCondition unqualifed,
			ActiveBuyCondition activeBuy,			
			SuddenRiseBuyCondition suddenRiseBuy,
			DefectBuyCondition defectBuy,
			ReverseBuyCondition reverseBuy,
			BalanceBuyCondition balanceBuy1,
            BalanceBuyConditionMid balanceBuy2,
			SuddenFallSelCondition suddenFallSel,
			ReverseSelCondition reverseSell,
			DefectSelCondition defectSel,
            bool readOnly, bool useAtExtract)
		{
			_conditionName = conditionName;

			_mode = anaMode;
			_unqualifed = unqualifed;
			_suddenRiseBuy = suddenRiseBuy;
			_activeBuy = activeBuy;
			_defectBuy = defectBuy;
			_reverseBuy = reverseBuy;
			_balacneBuy = balanceBuy1;
			_balanceBuyMid = balanceBuy2;
			_suddenFallSel = suddenFallSel;
			_defectSell = defectSel;
			_reverseSell = reverseSell;
			_readOnly = readOnly;
            _useExtract = useAtExtract;

			// Runs after every field is assigned, so the exception names the first null field in
			// ValidateField's order. Because ValidateField is virtual, a derived override runs
			// here, before the derived constructor body.
			ValidateField();
		}

		/// <summary>
		/// Shorter form that forwards to the main constructor with readOnly false and useAtExtract
		/// true.
		/// </summary>
		public DratanorAnalysisCondition(string conditionName, AnalysisMode anaMode,
			UnqualifiedCondition unqualifed,
			ActiveBuyCondition activeBuy,			
			SuddenRiseBuyCondition suddenRiseBuy,
			DefectBuyCondition defectBuy,
			ReverseBuyCondition reverseBuy,
			BalanceBuyCondition balanceBuy1,
            BalanceBuyConditionMid balanceBuy2,
			SuddenFallSelCondition suddenFallSel,
			ReverseSelCondition reverseSell,
			DefectSelCondition defectSel) : this(conditionName, anaMode, unqualifed, activeBuy, suddenRiseBuy,
                defectBuy, reverseBuy, balanceBuy1, balanceBuy2, suddenFallSel, reverseSell, defectSel, false, true)
        {
        }

		/// <summary>
		/// Throws ArgumentNullException for the first null among the name, the mode and the ten
		/// sub-conditions. The name check rejects only null, so an empty name passes here even
		/// though the ConditionName setter refuses one.
		/// </summary>
		protected virtual void ValidateField()
		{
			if (_conditionName == null)
				throw new ArgumentNullException("_conditionName");
			if (_mode == null)
				throw new ArgumentNullException("_mode");
			if (_unqualifed == null)
				throw new ArgumentNullException("_unqualified");
			if (_activeBuy == null)
				throw new ArgumentNullException("_activeBuy");
			if (_suddenRiseBuy == null)
				throw new ArgumentNullException("_suddenRiseBuy");
			if (_defectBuy == null)
				throw new ArgumentNullException("_defectBuy");
			if (_reverseBuy == null)
				throw new ArgumentNullException("_reverseBuy");
			if (_suddenFallSel == null)
				throw new ArgumentNullException("_suddenFallSel");
			if (_reverseSell == null)
				throw new ArgumentNullException("_reverseSell");
			if (_defectSell == null)
				throw new ArgumentNullException("_defectSell");
			if (_balacneBuy == null)
				throw new ArgumentNullException("_balanceBuy");
			if (_balanceBuyMid == null)
				throw new ArgumentNullException("_balanceBuyMid");
		}		
		#endregion

		/// <summary>
		/// Builds the text that HashValue digests. Values are appended with no separators or
		/// labels, and each Use value adds only the first character of its string form, so the text
		/// is meant for hashing, not for reading back. The condition name and the two flags are not
		/// included, so conditions that differ only in those give the same text and the same hash.
		/// The order of the appends is part of the key: moving, adding or removing any line changes
		/// every hash, and keys computed before such a change would no longer match.
		/// </summary>
		protected virtual string GetConditionString()
		{
			// 720 is only the starting capacity; the builder grows if the text runs longer.
			StringBuilder sb = new StringBuilder(720);

			// The mode goes in as its integer value, so an index condition and a normal condition
			// with otherwise identical settings hash differently.
			sb.Append((int)_mode.Mode);

			// Unqualified section: its own Use value, then the fluctuation, minimum price, price
			// and volume checks, each as a Use character followed by its values.
			sb.Append(_unqualifed.Use.ToString()[0]);
			sb.Append(_unqualifed.FluctuationCondition.Use.ToString()[0]);
			sb.Append(_unqualifed.FluctuationCondition.Fluctuaion);
			sb.Append(_unqualifed.FluctuationCondition.Span);
			sb.Append(_unqualifed.MinPriceCondition.Use.ToString()[0]);
			sb.Append(_unqualifed.MinPriceCondition.MinPrice);
			sb.Append(_unqualifed.PriceCondition.Use.ToString()[0]);
			sb.Append(_unqualifed.PriceCondition.NoneTradeDays);
			sb.Append(_unqualifed.PriceCondition.Span);
			sb.Append(_unqualifed.VolumeCondition.Use.ToString()[0]);
			sb.Append(_unqualifed.VolumeCondition.Span);
			sb.Append(_unqualifed.VolumeCondition.VolumeAverage);

			// Active buy section: CombineM1M2 first, then Main1 to Main4, Pre and Un1 to Un6; Un7
			// is written further down.
			sb.Append(_activeBuy.CombineM1M2);
			sb.Append(_activeBuy.Main1.Use.ToString()[0]);
			sb.Append(_activeBuy.Main1.Value);
			sb.Append(_activeBuy.Main2.Use.ToString()[0]);
			sb.Append(_activeBuy.Main2.Value1);
			sb.Append(_activeBuy.Main2.Value2);
			sb.Append(_activeBuy.Main3.Use.ToString()[0]);
			sb.Append(_activeBuy.Main3.Value);
			sb.Append(_activeBuy.Main4.Use.ToString()[0]);
			sb.Append(_activeBuy.Main4.Value);
			sb.Append(_activeBuy.Pre.Use.ToString()[0]);
			sb.Append(_activeBuy.Pre.Value);
			sb.Append(_activeBuy.Un1.Use.ToString()[0]);
			sb.Append(_activeBuy.Un1.Value);
			sb.Append(_activeBuy.Un2.Use.ToString()[0]);
			sb.Append(_activeBuy.Un2.Days);
			sb.Append(_activeBuy.Un3.Use.ToString()[0]);
			sb.Append(_activeBuy.Un3.Days);
			sb.Append(_activeBuy.Un3.Value);
			sb.Append(_activeBuy.Un4.Use.ToString()[0]);
			sb.Append(_activeBuy.Un4.Days);
			sb.Append(_activeBuy.Un4.Value);
			sb.Append(_activeBuy.Un5.Use.ToString()[0]);
			sb.Append(_activeBuy.Un5.Days);
			sb.Append(_activeBuy.Un5.Value);
			sb.Append(_activeBuy.Un6.Use.ToString()[0]);
			sb.Append(_activeBuy.Un6.Days);
			sb.Append(_activeBuy.Un6.Value);

			// Each following section starts with the condition's own Use character and then its
			// Pre, Main and Un items, each as a Use character followed by that item's Days,
			// Percent or Value fields.
			sb.Append(_suddenRiseBuy.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Pre.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Pre.Days);
			sb.Append(_suddenRiseBuy.Pre.Percent);
			sb.Append(_suddenRiseBuy.Main1.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Main1.Value);
			sb.Append(_suddenRiseBuy.Main2.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Main2.Percent);
			sb.Append(_suddenRiseBuy.Main2.Value1);
			sb.Append(_suddenRiseBuy.Main2.Value2);
			sb.Append(_suddenRiseBuy.Un1.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un1.Value);
			sb.Append(_suddenRiseBuy.Un2.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un2.Value);
			sb.Append(_suddenRiseBuy.Un3.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un3.Value);
			sb.Append(_suddenRiseBuy.Un4.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un4.Value);
			sb.Append(_suddenRiseBuy.Un5.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un5.Value);
			sb.Append(_suddenRiseBuy.Un6.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un6.Days);
			sb.Append(_suddenRiseBuy.Un7.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un7.Days);
			sb.Append(_suddenRiseBuy.Un7.Percent);
			sb.Append(_suddenRiseBuy.Un8.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un8.Value);
			sb.Append(_suddenRiseBuy.Un9.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un9.Value);
			sb.Append(_suddenRiseBuy.Un10.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un10.Days);
			sb.Append(_suddenRiseBuy.Un10.Value);
			sb.Append(_suddenRiseBuy.Un11.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un11.Days);
			sb.Append(_suddenRiseBuy.Un11.Value);
			sb.Append(_suddenRiseBuy.Un12.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un12.Value);
			sb.Append(_suddenRiseBuy.Un13.Use.ToString()[0]);
			sb.Append(_suddenRiseBuy.Un13.Value);

			sb.Append(_defectBuy.Use.ToString()[0]);
			sb.Append(_defectBuy.Pre.Use.ToString()[0]);
			sb.Append(_defectBuy.Pre.Value);
			sb.Append(_defectBuy.Main.Use.ToString()[0]);
			sb.Append(_defectBuy.Main.Days);
			sb.Append(_defectBuy.Main.Percent);
			sb.Append(_defectBuy.Un1.Use.ToString()[0]);
			sb.Append(_defectBuy.Un1.Days);
			sb.Append(_defectBuy.Un2.Use.ToString()[0]);
			sb.Append(_defectBuy.Un2.Value);
			sb.Append(_defectBuy.Un3.Use.ToString()[0]);
			sb.Append(_defectBuy.Un3.Days);
			sb.Append(_defectBuy.Un3.Percent);
			sb.Append(_defectBuy.Un4.Use.ToString()[0]);
			sb.Append(_defectBuy.Un4.Value);
			sb.Append(_defectBuy.Un5.Use.ToString()[0]);
			sb.Append(_defectBuy.Un5.Value);
			sb.Append(_defectBuy.Un6.Use.ToString()[0]);
			sb.Append(_defectBuy.Un6.Days);
			sb.Append(_defectBuy.Un7.Use.ToString()[0]);
			sb.Append(_defectBuy.Un7.Value);
			sb.Append(_defectBuy.Un8.Use.ToString()[0]);
			sb.Append(_defectBuy.Un8.Value);
			sb.Append(_defectBuy.Un9.Use.ToString()[0]);
			sb.Append(_defectBuy.Un9.Days);
			sb.Append(_defectBuy.Un9.Value);
			sb.Append(_defectBuy.Un10.Use.ToString()[0]);
			sb.Append(_defectBuy.Un10.Value);

			sb.Append(_reverseBuy.Use.ToString()[0]);
			sb.Append(_reverseBuy.Pre.Use.ToString()[0]);
			sb.Append(_reverseBuy.Pre.Value);
			sb.Append(_reverseBuy.Main.Use.ToString()[0]);
			sb.Append(_reverseBuy.Main.Days);
			sb.Append(_reverseBuy.Main.Value);
			sb.Append(_reverseBuy.Un1.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un1.Value);
			sb.Append(_reverseBuy.Un2.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un2.Days);
			sb.Append(_reverseBuy.Un3.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un3.Value);
			sb.Append(_reverseBuy.Un4.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un4.Value);
			sb.Append(_reverseBuy.Un5.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un5.Days);
			sb.Append(_reverseBuy.Un6.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un6.Days);
			sb.Append(_reverseBuy.Un7.Use.ToString()[0]);
			sb.Append(_reverseBuy.Un7.Days);

			sb.Append(_suddenFallSel.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Pre.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Pre.Value);
			sb.Append(_suddenFallSel.Main.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Main.Value);
			sb.Append(_suddenFallSel.Un1.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Un1.Value);
			sb.Append(_suddenFallSel.Un2.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Un2.Value);
			sb.Append(_suddenFallSel.Un3.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Un3.Value);
			sb.Append(_suddenFallSel.Un4.Use.ToString()[0]);
			sb.Append(_suddenFallSel.Un4.Days);

			sb.Append(_defectSell.Use.ToString()[0]);
			sb.Append(_defectSell.Pre.Use.ToString()[0]);
			sb.Append(_defectSell.Pre.Value);
			sb.Append(_defectSell.Main.Use.ToString()[0]);
			sb.Append(_defectSell.Main.Days);
			sb.Append(_defectSell.Main.Percent);
			sb.Append(_defectSell.Un1.Use.ToString()[0]);
			sb.Append(_defectSell.Un1.Days);
			sb.Append(_defectSell.Un2.Use.ToString()[0]);
			sb.Append(_defectSell.Un2.Value);
			sb.Append(_defectSell.Un3.Use.ToString()[0]);
			sb.Append(_defectSell.Un3.Days);
			sb.Append(_defectSell.Un3.Percent);
			sb.Append(_defectSell.Un4.Use.ToString()[0]);
			sb.Append(_defectSell.Un4.Value);
			sb.Append(_defectSell.Un5.Use.ToString()[0]);
			sb.Append(_defectSell.Un5.Value);
			sb.Append(_defectSell.Un6.Use.ToString()[0]);
			sb.Append(_defectSell.Un6.Days);
			sb.Append(_defectSell.Un7.Use.ToString()[0]);
			sb.Append(_defectSell.Un7.Value);
			sb.Append(_defectSell.Un8.Use.ToString()[0]);
			sb.Append(_defectSell.Un8.Value);
			sb.Append(_defectSell.Un9.Use.ToString()[0]);
			sb.Append(_defectSell.Un9.Days);
			sb.Append(_defectSell.Un9.Value);
			sb.Append(_defectSell.Un10.Use.ToString()[0]);
			sb.Append(_defectSell.Un10.Value);

			sb.Append(_reverseSell.Use.ToString()[0]);
			sb.Append(_reverseSell.Pre.Use.ToString()[0]);
			sb.Append(_reverseSell.Pre.Value);
			sb.Append(_reverseSell.Main.Use.ToString()[0]);
			sb.Append(_reverseSell.Main.Days);
			sb.Append(_reverseSell.Main.Value);
			sb.Append(_reverseSell.Un1.Use.ToString()[0]);
			sb.Append(_reverseSell.Un1.Value);
			sb.Append(_reverseSell.Un2.Use.ToString()[0]);
			sb.Append(_reverseSell.Un2.Days);
			sb.Append(_reverseSell.Un3.Use.ToString()[0]);
			sb.Append(_reverseSell.Un3.Value);
			sb.Append(_reverseSell.Un4.Use.ToString()[0]);
			sb.Append(_reverseSell.Un4.Value);
			sb.Append(_reverseSell.Un5.Use.ToString()[0]);
			sb.Append(_reverseSell.Un5.Days);
			sb.Append(_reverseSell.Un6.Use.ToString()[0]);
			sb.Append(_reverseSell.Un6.Days);
			sb.Append(_reverseSell.Un7.Use.ToString()[0]);
			sb.Append(_reverseSell.Un7.Days);

			// ActiveBuy.Un7 sits here, after the reverse sell section and away from the other
			// active buy items; like every other append, its position is part of the key.
			sb.Append(_activeBuy.Un7.Use.ToString()[0]);
			sb.Append(_activeBuy.Un7.Value.ToString());
			
			// Balance buy section; a few of its Un items add only their Use character and no
			// value.
			sb.Append(_balacneBuy.Use.ToString()[0]);
			sb.Append(_balacneBuy.Pre.Use.ToString()[0]);
			sb.Append(_balacneBuy.Pre.Value);
			sb.Append(_balacneBuy.Main.Use.ToString()[0]);
			sb.Append(_balacneBuy.Main.Value);
			sb.Append(_balacneBuy.Un1.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un1.Value);
			sb.Append(_balacneBuy.Un1.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un2.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un2.Value);
			sb.Append(_balacneBuy.Un3.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un3.Value);
			sb.Append(_balacneBuy.Un4.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un4.Value);
			sb.Append(_balacneBuy.Un5.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un5.Value);
			sb.Append(_balacneBuy.Un6.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un6.Value);
			sb.Append(_balacneBuy.Un7.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un8.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un8.Days);
			sb.Append(_balacneBuy.Un9.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un9.Value);
			sb.Append(_balacneBuy.Un10.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un11.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un11.Days);
			sb.Append(_balacneBuy.Un12.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un12.Days);
			sb.Append(_balacneBuy.Un13.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un13.Days);
			sb.Append(_balacneBuy.Un14.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un14.Days);
			sb.Append(_balacneBuy.Un15.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un15.Value);
			sb.Append(_balacneBuy.Un16.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un16.Value);
			sb.Append(_balacneBuy.Un17.Use.ToString()[0]);
			sb.Append(_balacneBuy.Un17.Value);

			// Mid balance buy section, the last one; it ends the hash text.
			sb.Append(_balanceBuyMid.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Pre.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Pre.Value);
			sb.Append(_balanceBuyMid.Main.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Main.Value);
			sb.Append(_balanceBuyMid.Un1.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un1.Value);
			sb.Append(_balanceBuyMid.Un2.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un2.Value);
			sb.Append(_balanceBuyMid.Un3.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un3.Value);
			sb.Append(_balanceBuyMid.Un4.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un4.Value);
			sb.Append(_balanceBuyMid.Un5.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un5.Value);
			sb.Append(_balanceBuyMid.Un6.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un7.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un7.Value);
			sb.Append(_balanceBuyMid.Un8.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un8.Value);
			sb.Append(_balanceBuyMid.Un9.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un9.Value);
			sb.Append(_balanceBuyMid.Un10.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un10.Days);
			sb.Append(_balanceBuyMid.Un11.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un11.Days);
			sb.Append(_balanceBuyMid.Un12.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un12.Value);
			sb.Append(_balanceBuyMid.Un13.Use.ToString()[0]);
			sb.Append(_balanceBuyMid.Un13.Value);

			return sb.ToString();
		}

		/// <summary>
		/// SHA-1 digest (20 bytes) of the UTF-8 bytes of GetConditionString, computed on first
		/// access and cached in _hashValue. Later calls return the same array, so a caller that
		/// changes its bytes changes the stored key as well.
		/// </summary>
		public byte[] HashValue
		{
			get
			{
				if (_hashValue == null)
				{
					byte[] testdata = System.Text.Encoding.UTF8.GetBytes(this.GetConditionString());

					// A new hasher is made for each computation and cleared right after;
					// ComputeHash has already returned its own result array, so clearing leaves
					// _hashValue intact.
					SHA1Managed sha = new SHA1Managed();
					_hashValue = sha.ComputeHash(testdata);
					sha.Clear();
				}
				return _hashValue;
			}
		}

		/// <summary>
		/// Returns a new array on each call. In index mode it holds nine items, leaves out the
		/// unqualified condition and moves defect buy ahead of active buy; in any other mode it
		/// holds ten, with unqualified last. Example: element 2 is the active buy condition for a
		/// normal-mode condition but the defect buy condition for an index-mode one.
		/// </summary>
		public IAnalysisCondition[] GetConditions()
		{
            if (this.Mode.Mode == AnalysisMode.IndexMode.Mode)
                return new IAnalysisCondition[] { _balacneBuy, _balanceBuyMid, 
                    _defectBuy, _activeBuy, _suddenRiseBuy, 
                    _reverseBuy, 
                    _suddenFallSel, _reverseSell, _defectSell };
            else
                return new IAnalysisCondition[] { _balacneBuy, _balanceBuyMid, 
                    _activeBuy, _suddenRiseBuy, _defectBuy, 
                    _reverseBuy, 
                    _suddenFallSel, _reverseSell, 
                    _defectSell, _unqualifed };
        }

		#region Property

		/// <summary>
		/// A null or empty value is ignored and the old name kept, which preserves the non-null
		/// name that ValidateField demands. The name is not in the hash text, so a rename leaves
		/// HashValue unchanged.
		/// </summary>
		public string ConditionName
		{
			get { return _conditionName; }
			set { if ((value != null) && (value.Length > 0))
					_conditionName = value; }
		}

		public AnalysisMode Mode
		{
			get { return _mode; }
		}

		public UnqualifiedCondition Unqualified
		{
			get { return _unqualifed; }
		}

		public SuddenRiseBuyCondition SuddenRiseBuy
		{
			get { return _suddenRiseBuy; }
		}

		public ActiveBuyCondition ActiveBuy
		{
			get { return _activeBuy; }
		}

		public DefectBuyCondition DefectBuy
		{
			get { return _defectBuy; }
		}

		public ReverseBuyCondition ReverseBuy
		{
			get { return _reverseBuy; }
		}

		public SuddenFallSelCondition SuddenFallSel
		{
			get { return _suddenFallSel; }
		}

		public ReverseSelCondition ReverseSel
		{
			get { return _reverseSell; }
		}

		public DefectSelCondition DefectSel
		{
			get { return _defectSell; }
		}

		public BalanceBuyCondition BalanceBuy1
		{
			get { return _balacneBuy; }
		}

        public BalanceBuyConditionMid BalanceBuy2
        {
            get { return _balanceBuyMid; }
        }

		/// <summary>
		/// ReadOnly and UseAtExtract can be set freely; no member of this class reads them to allow
		/// or block anything.
		/// </summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

        public bool UseAtExtract
        {
            get { return _useExtract; }
            set { _useExtract = value; }
        }
		#endregion

		#region static

		/// <summary>
		/// Compares two conditions by their hashes, so the name and the two flags play no part. The
		/// call computes and caches each condition's hash if that has not been done yet.
		/// </summary>
		public static bool IsSameCondition(DratanorAnalysisCondition condition1,
			DratanorAnalysisCondition condition2)
		{
			if (condition1 == null)
				throw new ArgumentNullException("condition1");
			if (condition2 == null)
				throw new ArgumentNullException("condition2");

			return IsSameAnalysisKey(condition1.HashValue, condition2.HashValue);
		}

		/// <summary>
		/// Byte-by-byte equality. Arrays of different lengths are unequal, and the loop returns at
		/// the first byte that differs. Example: two 20-byte SHA-1 keys that differ only in their
		/// last byte go through all 20 comparisons and return false.
		/// </summary>
		public static bool IsSameAnalysisKey(byte[] key1, byte[] key2)
		{
			if (key1 == null)
				throw new ArgumentNullException("key1");
			if (key2 == null)
				throw new ArgumentNullException("key2");

			if (key1.Length == key2.Length)
			{
				for (int i = 0; i < key1.Length; i++)
					if (key1[i] != key2[i])
						return false;
				return true;
			}
			return false;
		}
		#endregion

		#region ICloneable

		/// <summary>
		/// Deep-copies the ten sub-conditions through their own Clone methods, while the mode
		/// object is shared rather than cloned. The copy passes through the main constructor, so if
		/// a Clone result is not of the expected type, the as cast yields null and ValidateField
		/// throws. The cached hash is not carried over; the copy computes its own on first access.
		/// </summary>
		public object Clone()
		{
			return new DratanorAnalysisCondition(this.ConditionName, this.Mode,
				this.Unqualified.Clone() as UnqualifiedCondition,
				this.ActiveBuy.Clone() as ActiveBuyCondition,
				this.SuddenRiseBuy.Clone() as SuddenRiseBuyCondition,
				this.DefectBuy.Clone() as DefectBuyCondition,
				this.ReverseBuy.Clone() as ReverseBuyCondition,
				this.BalanceBuy1.Clone() as BalanceBuyCondition,
                this.BalanceBuy2.Clone() as BalanceBuyConditionMid,
				this.SuddenFallSel.Clone() as SuddenFallSelCondition,
				this.ReverseSel.Clone() as ReverseSelCondition,
				this.DefectSel.Clone() as DefectSelCondition,
                this.ReadOnly, this.UseAtExtract);
		}
		#endregion
	}
}

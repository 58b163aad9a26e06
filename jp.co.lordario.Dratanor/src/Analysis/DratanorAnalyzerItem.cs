/*
 * Pairs an index-mode condition with a normal-mode condition that share a name and a read-only
 * setting, and builds one DratanorAnalyzer for each at construction. The Name, ReadOnly and
 * UseAtExtract setters write through to both conditions so the pair stays in step. Clone rebuilds
 * the whole pair from cloned conditions.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class DratanorAnalyzerItem : ICloneable
	{
		private DratanorAnalysisCondition _indexCondition;
		private DratanorAnalysisCondition _normalCondition;
		private DratanorAnalyzer _indexAnalyzer;
		private DratanorAnalyzer _normalAnalyzer;
		private string _name;

		/// <summary>
		/// Rejects the pair unless each condition has the expected mode and both share a name and a
		/// ReadOnly value; the analyzers are created only after every check passes.
		/// </summary>
		public DratanorAnalyzerItem(DratanorAnalysisCondition indexCondition,
			DratanorAnalysisCondition normalCondition)
		{
			if (indexCondition == null)
				throw new ArgumentNullException("indexCondition");
			if (normalCondition == null)
				throw new ArgumentNullException("normalCondition");

			if (indexCondition.Mode.Mode != AnalysisMode.IndexMode.Mode)
				throw new ArgumentException("指定された分析条件は指数型ではありません。", "indexCondition");
			if (normalCondition.Mode.Mode != AnalysisMode.NormalMode.Mode)
				throw new ArgumentException("指定された分析条件は個別型ではありません。", "normalCondition");
			if (indexCondition.ConditionName != normalCondition.ConditionName)
				throw new ArgumentException("指数型と個別型の分析条件名が異なります。", "indexCondition, normalCondition");
			if (indexCondition.ReadOnly != normalCondition.ReadOnly)
				throw new ArgumentException("指数型と個別型で読み取り専用モードが異なります", "indexCondition, normalCondition");

			_indexCondition = indexCondition;
			_normalCondition = normalCondition;
			_name = _normalCondition.ConditionName;

			_indexAnalyzer = new DratanorAnalyzer(_indexCondition);
			_normalAnalyzer = new DratanorAnalyzer(_normalCondition);
		}

		public DratanorAnalyzer IndexAnalyzer
		{
			get { return _indexAnalyzer; }
		}

		public DratanorAnalyzer NormalAnalyzer
		{
			get { return _normalAnalyzer; }
		}

		public string Name
		{
			get { return _name; }
			set {
				// A null or empty name is ignored, which matches
				// DratanorAnalysisCondition.ConditionName. The new name is written to both conditions
				// so the pairing rule still holds.
				if ((value != null) && (value.Length > 0))
				{
					_name = value;
					_indexCondition.ConditionName = _name;
					_normalCondition.ConditionName = _name;
				}
			}
		}

		/// <summary>
		/// Reads only the index condition; the constructor and this setter keep both ReadOnly
		/// values equal.
		/// </summary>
		public bool ReadOnly
		{
			get { return _indexCondition.ReadOnly; }
			set { _indexCondition.ReadOnly = _normalCondition.ReadOnly = value; }
		}

        /// <summary>
        /// True if either condition is marked for extraction; setting it writes the same value to
        /// both.
        /// </summary>
        public bool UseAtExtract
        {
            get
            {
                return _indexCondition.UseAtExtract || _normalCondition.UseAtExtract;
            }
            set
            {
                _indexCondition.UseAtExtract = _normalCondition.UseAtExtract = value;
            }
        }

		public override string ToString()
		{
			return this.Name;
		}

		#region ICloneable

		/// <summary>
		/// Clones both conditions and passes them through the constructor, so the copy gets its own
		/// analyzers and goes through all the pairing checks again.
		/// </summary>
		public object Clone()
		{
			return new DratanorAnalyzerItem(_indexCondition.Clone() as DratanorAnalysisCondition, _normalCondition.Clone() as DratanorAnalysisCondition);
		}

		#endregion
	}
}

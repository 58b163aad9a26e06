/*
 * Carries the analyzer item and the kind of change for a change to an analyzer collection. Both
 * fields are marked NonSerialized, so a serialized copy keeps neither of them. The constructor
 * accepts a null analyzer without complaint.
 */
using System;

namespace jp.co.lordario.Dratanor
{
    [Serializable]
    public class AnalyzerCollectionChangeEventArgs : EventArgs
    {
        #region field
        [NonSerialized]
        private Analysis.DratanorAnalyzerItem _analyzer;
        [NonSerialized]
        private AnalyzerCollectionChangeType _type;
        #endregion

        #region constructor
        public AnalyzerCollectionChangeEventArgs(Analysis.DratanorAnalyzerItem analyzer, AnalyzerCollectionChangeType type)
        {
            _analyzer = analyzer;
            _type = type;
        }
        #endregion

        #region property
        public Analysis.DratanorAnalyzerItem Analyzer { get { return _analyzer; } }
        public AnalyzerCollectionChangeType ChangeType { get { return _type; } }
        #endregion
    }
}

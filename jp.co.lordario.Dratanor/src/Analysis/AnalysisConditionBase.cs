/*
 * Holds the on/off flag shared by the analysis conditions and copies it via Clone.
 */
using System;

namespace jp.co.lordario.Dratanor.Analysis
{
    [Serializable]
    public class AnalysisConditionBase : System.ICloneable
    {
        private bool _use;

        public AnalysisConditionBase(bool use)
        {
            _use = use;
        }
        public bool Use
        {
            get { return _use; }
            set { _use = value; }
        }


        #region ICloneable メンバ

        /// <summary>
        /// Subclasses override this so a clone keeps their concrete type and extra settings.
        /// </summary>
        public virtual object Clone()
        {
            return new AnalysisConditionBase(this.Use);
        }

        #endregion
    }
}

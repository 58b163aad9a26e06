/*
 * Reads and writes index trading conditions by name. Subclasses supply the storage by implementing
 * LoadCondition and the two-argument Save. The public methods check their arguments and then
 * delegate to those implementations.
 */
using System;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
    /// <summary>
    /// 指標売買条件の定義をファイルより取得／保存するための抽象クラス。
	/// <para>XMLのデシリアライズを行うクラスはこのクラスを継承して作成してください。</para>
    /// </summary>
    public abstract class AnalysisConditionFactoryBase
    {
		/// <summary>
		/// 条件名で指定した指標売買条件を読み込みます。
		/// </summary>
		/// <param name="conditionName">条件名</param>
		protected abstract IndexRevolutionCondition LoadCondition(string conditionName);

		/// <summary>
		/// XMLに保存する
		/// </summary>
		/// <param name="condition">保存する<see cref="IndexRevolutionCondition"/>のインスタンス</param>
		/// <param name="conditionName">条件名</param>
		public abstract void Save(IndexRevolutionCondition condition, string conditionName);

        /// <summary>
        /// 指標売買条件項目を取得
        /// </summary>
		/// <param name="conditionName">条件名</param>
		public IndexRevolutionCondition GetCondition(string conditionName)
        {
            if (conditionName == null)
            {
                throw new ArgumentNullException("conditionName");
            }
            // Only an empty string is rejected here; a name made of whitespace is still passed on
            // to LoadCondition.
            if (conditionName.Length == 0)
            {
                throw new ArgumentException("param is empty", "conditionName");
            }
			// Whatever the subclass returns is handed back unchanged.
			IndexRevolutionCondition condition = this.LoadCondition(conditionName);
            return condition;
        }

        public void Save(IndexRevolutionCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }
            // The condition is stored under its own ConditionName, so changing that name changes
            // where it is saved.
            this.Save(condition, condition.ConditionName);
        }

    }
}

/*
 * Defines the common analysis flow for balance analyzers. A derived class supplies the
 * preliminary, main and unqualifying tests and the result type, and DoAnalyze combines them for
 * one day of stock data. The condition set and analysis mode are fixed at construction. The Nikkei
 * average data is assigned separately and stays null until it is set. A day is reported only when
 * the condition is in use, the preliminary and main tests pass and no unqualifying test matches;
 * otherwise the result is None.
 */
using System;

using Drawing = System.Drawing;

using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor.Analysis
{
    /// <summary>
    /// すべての残高分析アナライザクラスの基底クラスです。
    /// </summary>
    [Serializable]
    public abstract class DratanorAnalyzerBase
    {
        #region フィールド

        /// <summary>
        /// 残高分析条件
        /// </summary>
        private IAnalysisCondition _config;

        /// <summary>
        /// 分析方式
        /// </summary>
        private AnalysisMode _mode;

        /// <summary>
        /// 参照する日経平均株価データ
        /// </summary>
        private IDratanorStockData _nikkei;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="DratanorAnalyzerBase"/>クラスを初期化します。
        /// </summary>
        /// <param name="config">残高分析条件</param>
        /// <param name="mode">分析方式</param>
        public DratanorAnalyzerBase(IAnalysisCondition config, AnalysisMode mode)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            // Both references are kept as given. The default UseThisCondition reads _config.Use on
            // every call, so toggling the condition object later changes what DoAnalyze does.
            _config = config;
            _mode = mode;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 条件を参照する日経平均株価です。
        /// </summary>
        public IDratanorStockData Nikkei
        {
            set { _nikkei = value; }
            get { return _nikkei; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// この分析条件を使用するかどうかを取得します。
        /// </summary>
        /// <returns>
        /// 使用する場合はtrue、使用しない場合はfalse。
        /// </returns>
        protected virtual bool UseThisCondition() { return _config.Use; }

        // 各分析条件のキー
        public byte[] ConditionKey { get { return null; } }

        /// <summary>
        /// The name comes from the derived class's result type, not from the stored condition
        /// object, so it can be read before any analysis has run.
        /// </summary>
        public string ConditionName { get { return AnalysisConditionName.FromType(GetThisAnalysisResult()); } }
        /// <summary>
        /// 引数とした株価データに対して分析を行い、その結果を返します。
        /// </summary>
        public EnumAnalysisType DoAnalyze(IDratanorStockData dratanorData, int index)
        {
            // Validation comes before the Use check, so a null series or an out-of-range index
            // throws even when the condition is switched off. Valid indexes run from 0 to Count -
            // 1.
            if (dratanorData == null)
            {
                throw new ArgumentNullException("dratanorData");
            }

            if (index < 0 || index >= dratanorData.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "指定されたインデックスは有効な範囲にありません。");
            }

            if (!this.UseThisCondition())
            {
                return EnumAnalysisType.None;
            }

            // The && chain short-circuits. AnalyzeMain runs only if AnalyzePre passed, and
            // AnalyzeUnqualified only if both passed. Any unqualifying match turns a candidate
            // into None.
            if (this.AnalyzePre(dratanorData, index) && this.AnalyzeMain(dratanorData, index) && !this.AnalyzeUnqualified(dratanorData, index))
            {
                return this.GetThisAnalysisResult();
            }
            else
            {
                return EnumAnalysisType.None;
            }
        }

        /// <summary>
        /// 引数とした株価データに対して分析を行い、その結果を返します。
        /// </summary>
        public EnumAnalysisType DoAnalyze(IDratanorStockData dratanorData, DateTime marketDate)
        {
            if (dratanorData != null)
            {
                // The date is resolved against the StockData series. A negative result means there
                // is no matching entry and is reported as ArgumentOutOfRangeException carrying the
                // date.
                int index = dratanorData.StockData.IndexOf(marketDate, true);

                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("marketDate", marketDate, "指定された日付は存在しません。");
                }

                return this.DoAnalyze(dratanorData, index);
            }
            else
            {
                // With null data this passes on to the index overload, which throws
                // ArgumentNullException for dratanorData.
                return this.DoAnalyze(dratanorData, 0);
            }
        }

        /// <summary>
        /// 予備条件シートの条件がすべて当てはまるかどうか判断して返します。
        /// </summary>
        /// <param name="data">株価データ</param>
        /// <param name="index">調べる日付のインデックス</param>
        /// <returns>
        /// 条件が当てはまる場合はtrue、当てはまらない場合はfalse。
        /// </returns>
        protected abstract bool AnalyzePre(IDratanorStockData data, int index);

        /// <summary>
        /// 本番条件シートの条件がすべて当てはまるかどうか判断して返します。
        /// </summary>
        /// <param name="data">株価データ</param>
        /// <param name="index">調べる日付のインデックス</param>
        /// <returns>
        /// 条件が当てはまる場合はtrue、当てはまらない場合はfalse。
        /// </returns>
        protected abstract bool AnalyzeMain(IDratanorStockData data, int index);

        /// <summary>
        /// 不適格条件シートのいずれかの条件に当てはまるかどうか判断して返します。
        /// </summary>
        /// <param name="data">株価データ</param>
        /// <param name="index">調べる日付のインデックス</param>
        /// <returns>
        /// いずれかの条件に当てはまる場合はtrue、すべて当てはまらない場合はfalse。
        /// </returns>
        protected abstract bool AnalyzeUnqualified(IDratanorStockData data, int index);

        /// <summary>
        /// この分析条件が適用された場合の分析結果を返します。
        /// </summary>
        /// <returns>
        /// 検出の場合は当該タイプ、非検出の場合はNone。
        /// </returns>
        protected abstract EnumAnalysisType GetThisAnalysisResult();

        /// <summary>
        /// このオブジェクトの分析方法を返します。
        /// </summary>
        public AnalysisMode Mode { get { return _mode; } }

        #endregion
    }
}

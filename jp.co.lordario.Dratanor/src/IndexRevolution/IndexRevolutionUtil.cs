/*
 * Maps an index-revolution category to the Japanese display name that Extract stores with each
 * matched row. The class holds no state, and its only method is static, so the public constructor
 * is never needed to use it.
 */
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
    public class IndexRevolutionUtil
    {
        #region constructor

        /// <summary>
        /// <see cref="IndexRevolutionUtil"/>クラスの初期化
        /// </summary>
        public IndexRevolutionUtil() { }

        #endregion

        #region static method

        /// <summary>
        /// 指数革命分類タイプから分類結果名に変換します。
        /// </summary>
        /// <param name="result">指数革命分類タイプ</param>
        /// <returns>分類結果名</returns>
        public static string GetAnalysisResultName(EnumIndexRevolutionAnalysisType result)
        {
            switch (result)
            {
                case EnumIndexRevolutionAnalysisType.DefectBuy:  return "離脱買い";
                case EnumIndexRevolutionAnalysisType.ActiveBuy1: return "大底逆張り買い1";
                case EnumIndexRevolutionAnalysisType.ActiveBuy2: return "大底逆張り買い2";
                case EnumIndexRevolutionAnalysisType.DefectSel:  return "離脱売り";
                case EnumIndexRevolutionAnalysisType.ReadyToGo: return "始動直前";
                case EnumIndexRevolutionAnalysisType.ReverseBuy: return "下降後反騰買い";
                case EnumIndexRevolutionAnalysisType.ReverseSel: return "上昇後売り転換";
                case EnumIndexRevolutionAnalysisType.SuddenFallSel:return "急騰後売り転換";
                case EnumIndexRevolutionAnalysisType.SuddenRiseBuy: return "超大幅高銘柄";
                // None and any value outside the listed cases, such as an integer cast to the enum
                // that names no member, both return the placeholder "-". This way a display name
                // is never null.
                case EnumIndexRevolutionAnalysisType.None:
                default: return "-";
            }
        }

        #endregion
    }
}

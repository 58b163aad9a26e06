/*
 * Maps market codes in both directions between a two-letter lowercase form and a single uppercase
 * letter form. Each method also accepts a code that is already in its target form and returns it
 * unchanged, so a caller can pass either form. Matching is exact and case-sensitive. Null throws
 * ArgumentNullException, and any other unknown string throws ArgumentException.
 */
using System;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// 市場コード変換をもつライブラリクラスです。
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// このクラスのインスタンスを起動できないようにプライベートコンストラクタを作成しています。
        /// </summary>
        private Converter()
        {
        }
        /// <summary>
        /// 旧形式市場コードを新形式市場コードに変換します。
        /// </summary>
        /// <param name="oldCode"></param>
        /// <returns></returns>
        public static string ConvertToNewMarketCode(string oldCode)
        {
            if (oldCode == null)
            {
                throw new ArgumentNullException("oldCode");
            }
            // Example: "t2" becomes "B", while "B" passes through as "B", so converting twice
            // gives the same result as converting once.
            switch (oldCode)
            {
                case "t1":
                    return "A";
                case "t2":
                    return "B";
                case "ny":
                    return "C";
                case "oo":
                    return "D";
                case "oc":
                    return "E";
                case "tm":
                    return "F";
                case "ns":
                    return "G";
                case "ot":
                    return "X";
                // Codes already in the new form fall through here and are returned as they are.
                case "A":
                case "B":
                case "C":
                case "D":
                case "E":
                case "F":
                case "G":
                case "X":
                    return oldCode;
                // The exception carries no parameter name; "T1" and "" both end up here because
                // matching is case-sensitive and exact.
                default:
                    throw new ArgumentException(oldCode + " は予期せぬ市場コードです。");
            }
        }
        /// <summary>
        /// 新形式市場コードを旧形式市場コードに変換します。
        /// </summary>
        /// <param name="newCode"></param>
        /// <returns></returns>
        public static string ConvertToOldMarketCode(string newCode)
        {
            if (newCode == null)
            {
                throw new ArgumentNullException("newCode");
            }
            // Exact inverse of ConvertToNewMarketCode for the eight known pairs, so converting an
            // old code to new and back returns the original.
            switch (newCode)
            {
                case "A":
                    return "t1";
                case "B":
                    return "t2";
                case "C":
                    return "ny";
                case "D":
                    return "oo";
                case "E":
                    return "oc";
                case "F":
                    return "tm";
                case "G":
                    return "ns";
                case "X":
                    return "ot";
                case "t1":
                case "t2":
                case "ny":
                case "oo":
                case "oc":
                case "tm":
                case "ns":
                case "ot":
                    return newCode;
                default:
                    throw new ArgumentException(newCode + " は予期せぬ市場コードです。");
            }
        }
    }
}

/*
 * Turns an EnumCapitalMoveFlag value into its Japanese display label through the static GetName;
 * the private constructor keeps the class from being instantiated.
 */
using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 増資フラグ
    /// </summary>
    public class CapitalMoveFlag
    {
        private CapitalMoveFlag()
        {
        }
        /// <summary>
        /// 増資フラグの列挙型を表示用文字列に変換して返します。
        /// </summary>
        /// <param name="flg"></param>
        /// <returns></returns>
        public static string GetName(EnumCapitalMoveFlag flg)
        {
            switch (flg)
            {
                // None maps to an empty string, so a row with no capital change shows no label.
                case EnumCapitalMoveFlag.None:
                    return string.Empty;
                case EnumCapitalMoveFlag.DenominationChange:
                    return "額面変更";
                case EnumCapitalMoveFlag.Other:
                    return "その他";
                case EnumCapitalMoveFlag.Reduction:
                    return "減資";
                case EnumCapitalMoveFlag.Split:
                    return "権利落ち";
                case EnumCapitalMoveFlag.Union:
                    return "併合";
                // Any value outside the listed members, such as an integer cast to the enum,
                // throws ArgumentException.
                default:
                    throw new System.ArgumentException(flg.ToString() + "は正しい値ではありません。", "flg");
            }
        }
    }
}

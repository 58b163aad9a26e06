using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 資本異動の種類。
    /// </summary>
    [Flags]
    public enum EnumCapitalMoveFlag
    {
        /// <summary>
        /// 異動無し。
        /// </summary>
        None = 0,
        /// <summary>
        /// 分割。
        /// </summary>
        Split = 1,
        /// <summary>
        /// 減資。
        /// </summary>
        Reduction = 2,
        /// <summary>
        /// 額面変更。
        /// </summary>
        DenominationChange = 4,
        /// <summary>
        /// 併合。
        /// </summary>
        Union = 8,
        /// <summary>
        /// その他。
        /// </summary>
        Other = 256,
    }
}

using System;
using System.Diagnostics.Contracts;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// Flags: values can be combined, e.g. Index | Nikkei225 is 0x03. None (0) sets no bits.
    /// </summary>
    [Flags]
    public enum BrandAttribute
    {
        /// <summary>
        /// 属性無し。
        /// </summary>
        None = 0x00,
        /// <summary>
        /// 指標。
        /// </summary>
        Index = 0x01,
        /// <summary>
        /// 日経225指標
        /// </summary>
        Nikkei225 = 0x02,
        /// <summary>
        /// 取引開始
        /// </summary>
        Start = 0x04,
        /// <summary>
        /// 取引終了
        /// </summary>
        End = 0x08,
        /// <summary>
        /// 無視
        /// </summary>
        Ignore = 0x10,
        /// <summary>
        /// 前の銘柄無し
        /// </summary>
        NotPreviousBrand = 0x20,
        /// <summary>
        /// 次の銘柄無し
        /// </summary>
        NotNextBrand = 0x40,
        NONE = None,
        NoMoreBrandBefore = NotPreviousBrand,
        NoMoreBrandAfter = NotNextBrand,
    }
}

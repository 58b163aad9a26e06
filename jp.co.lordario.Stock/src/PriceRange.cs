/*
 * A value type describing a high–low price band together with its width and midpoint, plus a
 * static Adjust that widens a band to round bounds.
 */
using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価のレンジを操作するための値型です。
    /// </summary>
    public struct PriceRange
    {
        private double _high;
        private double _low;
        private double _middle;
        private double _range;
        /// <summary>
        /// PriceRange構造体のインスタンスを初期化します。
        /// </summary>
        /// <param name="high"></param>
        /// <param name="low"></param>
        public PriceRange(double high, double low)
        {
            // Equal bounds are allowed and give a zero range; a high below the low throws.
            if (high < low)
            {
                throw new ArgumentException("highはlowよりも大きい値でなければなりません。", "high, low");
            }
            this._high = high;
            this._low = low;
            this._range = high - low;
            // Example: high 120 and low 80 give range 40 and middle 120 - 20 = 100.
            this._middle = high - this._range / 2;
        }
        /// <summary>
        /// レンジ最大値を取得します。
        /// </summary>
        public double High
        {
            get
            {
                return this._high;
            }
        }
        /// <summary>
        /// レンジ最小値を取得します。
        /// </summary>
        public double Low
        {
            get
            {
                return this._low;
            }
        }
        /// <summary>
        /// レンジ値の中央を取得します。
        /// </summary>
        public double Middle
        {
            get
            {
                return this._middle;
            }
        }
        /// <summary>
        /// 最大値から最小値を引いた差を取得します。
        /// </summary>
        public double Range
        {
            get
            {
                return this._range;
            }
        }
        /// <summary>
        /// 指定したPriceRangeを整数に見栄えが良いように調整したものを返します。
        /// </summary>
        /// <param name="srcRange"></param>
        /// <returns></returns>
        public static PriceRange Adjust(PriceRange srcRange)
        {
            PriceRange dstRange;
            int adj;
            // A zero width is returned unchanged, and so is any width above 1,000,000.
            if (srcRange.Range == 0)
            {
                return srcRange;
            }
            // The step adj is the smallest power of ten from 10 to 100,000 that is at least the
            // width; a width of 132 gives 100.
            if (srcRange.Range <= 100)
            {
                adj = 10;
            }
            else if (srcRange.Range <= 1000)
            {
                adj = 100;
            }
            else if (srcRange.Range <= 10000)
            {
                adj = 1000;
            }
            else if (srcRange.Range <= 100000)
            {
                adj = 10000;
            }
            else if (srcRange.Range <= 1000000)
            {
                adj = 100000;
            }
            else
            {
                return srcRange;
            }
            // Trace for high 1234 and low 1102 (width 132, adj 100): the high rounds up to 1300
            // and the low rounds down to 1100.
            dstRange = new PriceRange(Math.Ceiling((double)srcRange.High / adj) * adj, Math.Floor(srcRange.Low / adj) * adj);
            // If the source high still fits under a top lowered by half a step, the top is
            // lowered: 1234 <= 1250, so the top becomes 1250 and the result is 1250 to 1100.
            if (srcRange.High <= dstRange.High - adj / 2)
            {
                dstRange = new PriceRange(dstRange.High - adj / 2, dstRange.Low);
            }
            // A low that rounded below one step is raised to half a step when the source low was
            // at least that large. Example: high 90 and low 6 (adj 10) round to 90 and 0, then the
            // low becomes 5, giving 90 to 5.
            if (dstRange.Low < adj && srcRange.Low >= adj / 2)
            {

                dstRange = new PriceRange(dstRange.High, adj / 2);
            }
            return dstRange;
        }
    }
}

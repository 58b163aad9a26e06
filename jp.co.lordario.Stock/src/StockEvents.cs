/*
 * Defines two EventArgs types, one carrying an integer count and one carrying an ISimpleBrandInfo;
 * because Brand implements that interface, a Brand can be passed to the second.
 */
using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// カウント情報に関するイベントの引数クラスです
    /// </summary>
    public class CountEventArgs : EventArgs
    {
        private int _count;
        public CountEventArgs(int count)
        {
            _count = count;
        }
        public int Count
        {
            get
            {
                return _count;
            }
        }
    }
    /// <summary>
    /// 銘柄情報に関するイベントの引数クラスです
    /// </summary>
    public class SimpleBrandEventArgs : EventArgs
    {
        private ISimpleBrandInfo _brand;
        /// <summary>
        /// brand is stored without a null check, so Brand may return null.
        /// </summary>
        public SimpleBrandEventArgs(ISimpleBrandInfo brand)
        {
            _brand = brand;
        }
        public ISimpleBrandInfo Brand
        {
            get
            {
                return _brand;
            }
        }
    }
}

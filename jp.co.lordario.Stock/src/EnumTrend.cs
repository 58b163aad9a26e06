namespace jp.co.lordario.Stock
{
    /// <summary>
    /// トレンド。
    /// </summary>
    public enum EnumTrend
    {
        /// <summary>
        /// トレンド無し。
        /// </summary>
        None = 0,
        /// <summary>
        /// 上昇。
        /// </summary>
        Up = 1,
        /// <summary>
        /// 下降。
        /// </summary>
        Down = 2,
        PlusTrend = Up,
        MinusTrend = Down,
    }
}

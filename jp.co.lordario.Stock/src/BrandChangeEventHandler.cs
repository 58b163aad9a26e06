namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 銘柄が変更された時発生します。
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト。</param>
    /// <param name="brand">銘柄。</param>
    public delegate void BrandChangeEventHandler(object sender, Brand brand);
}

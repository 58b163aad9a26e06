namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 銘柄情報を使用する簡略情報
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SimpleBrandEventHandler(object sender, SimpleBrandEventArgs e);
}

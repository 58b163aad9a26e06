namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価情報の追加を開始した時発生します。
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト。</param>
    /// <param name="maxCount">追加件数。</param>
    public delegate void StartAppendEventHandler(object sender, int maxCount);
}

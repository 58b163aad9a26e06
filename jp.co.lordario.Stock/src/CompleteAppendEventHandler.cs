namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価情報の追加が完了した時発生します。
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト。</param>
    /// <param name="appendCount">株価情報の更新件数。</param>
    public delegate void CompleteAppendEventHandler(object sender,int appendCount);
}

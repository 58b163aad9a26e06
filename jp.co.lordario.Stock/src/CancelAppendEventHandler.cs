using jp.co.lordario.Stock.Distribute;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価情報の追加が中止された時発生します。
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト。</param>
    /// <param name="lastRec">最後に処理した配信データ。</param>
    /// <param name="count">イベント発生時点での処理した件数</param>
    public delegate void CancelAppendEventHandler(object sender, IDistributeStockRecord lastRec, int count);
}

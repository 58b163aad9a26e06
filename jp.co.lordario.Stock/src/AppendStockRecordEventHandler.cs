using jp.co.lordario.Stock.Distribute;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価情報の追加に失敗した時発生します。
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト。</param>
    /// <param name="rec">板障害の行っていた配信されたデータ。</param>
    /// <param name="count">イベント発生時点での処理した件数</param>
    public delegate void AppendStockRecordEventHandler(object sender, IDistributeStockRecord rec, int count);
}

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 銘柄情報、および指定した期間の株価リーダーを生成するインターフェイスを提供します。
    /// </summary>
    public interface IStockRecordReaderFactory
    {
        /// <summary>
        /// 指定した期間の株価情報を提供する、IStockRecordReaderオブジェクトを生成します。
        /// </summary>
        /// <param name="brand">銘柄。</param>
        /// <param name="dataType">データタイプ。</param>
        /// <param name="span">取得する株価データの期間。</param>
        /// <returns>IStockRecordReaderオブジェクト。</returns>
        IStockRecordReader Create(Brand brand, EnumStockDataType dataType, DateSpan span);

        /// <summary>
        /// Names the source the created readers read from.
        /// </summary>
        string DataSource { get; }
    }
}

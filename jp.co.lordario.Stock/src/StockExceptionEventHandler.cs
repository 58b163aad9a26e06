using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 板障害を起こした時発生するイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="brand"></param>
    /// <param name="ex"></param>
    public delegate void StockExceptionEventHandler(object sender, Brand brand, Exception ex);
}

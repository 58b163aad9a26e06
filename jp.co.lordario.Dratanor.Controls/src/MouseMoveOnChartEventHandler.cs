namespace jp.co.lordario.Dratanor.Controls
{
    /// <summary>
    /// チャート等の上でマウスを動かしたときに呼ばれるメソッドを表す
    /// </summary>
    public delegate void MouseMoveOnChartEventHandler(object sender, ChartMouseMoveEventArgs e);
}

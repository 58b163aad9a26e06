/*
 * Declares two count-notification delegates: one with a bare count, one with event arguments.
 */
namespace jp.co.lordario.Stock
{
    public delegate void NotifyCountEventHandler(object sender, int count);
    public delegate void CountEventHandler(object sender, CountEventArgs e);

}

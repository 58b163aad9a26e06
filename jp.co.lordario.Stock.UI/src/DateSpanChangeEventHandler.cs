/*
 * Declares the handler signature that receives the sender and a new DateSpan.
 */
using jp.co.lordario;

namespace jp.co.lordario.Stock.UI
{
    public delegate void DateSpanChangeEventHandler(object sender, DateSpan span);
}

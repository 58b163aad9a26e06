/*
 * Two policies, Buy and Sel; the other three names are aliases of these values.
 */
using System;

namespace jp.co.lordario.Stock.Chart
{
    [Serializable()]
    public enum StepTradeLinePolicy
    {
        Buy = 1,
        Sel = 2,
        Step = Buy,
        GoWithdraw = Sel,
        Short = Sel
    }

}

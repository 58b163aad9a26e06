/*
 * Builds a record collection for a date span and data type, with events reporting counts and the
 * current brand.
 */
using jp.co.lordario.Stock.Distribute;

namespace jp.co.lordario.Stock.Distribute
{
    public interface ITermDataBuilder
    {
        DistributeStockRecordCollection Build(DateSpan span, StockDataType targetDataType);

        event CountEventHandler NotifyMacCount;
        event CountEventHandler NotifyCurrentCount;

        event SimpleBrandEventHandler NotifyCurrentBrand;
    }
}

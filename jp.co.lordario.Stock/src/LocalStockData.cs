/*
 * Stock data over a record array passed in, as Load builds from a cache file; FillData adds
 * nothing.
 */
namespace jp.co.lordario.Stock{
	public class LocalStockData : StockDataBase{
		public LocalStockData(Brand b, StockDataType dataType, StockRecord[] src, bool supplement, bool adjust)
				: base(b, dataType, src, supplement, adjust){}

		protected override void FillData(){}
	}
}

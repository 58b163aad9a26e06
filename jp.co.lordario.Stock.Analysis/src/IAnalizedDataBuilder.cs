using jp.co.lordario;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.Analysis
{
	/// <summary>分析済みのデータを作る</summary>
	public interface IAnalizedDataBuilder
	{
		#region メソッド

		/// <summary>
		/// ストックデータを作り出す
		/// </summary>
		/// <param name="brands">作りだしたいストックデータに紐づく証券</param>
		/// <param name="searchSpan">検索期間</param>
		/// <param name="dataRequiredSpan">移動平均を取りたい場合に値を参照したいストックデータを指す期間</param>
		/// <param name="stockDataFactory">ストックデータの生成元</param>
		bool Build(BrandCollection brands,DateSpan searchSpan,DateSpan dataRequiredSpan,IStockDataFactory stockDataFactory);

		/// <summary>
		/// データを作る
		/// </summary>
		/// <param name="stockData">証券データ</param>
		/// <param name="span">期間</param>
		void Build(StockData stockData, DateSpan span);

		/// <summary>
		/// 作ったデータをコミットする
		/// </summary>
		void Commit();

		/// <summary>
		/// データ作成をロールバックします
		/// </summary>
		void Rollback();

		/// <summary>
		/// 作業をキャンセルします
		/// </summary>
		void Cancel();
		#endregion
	}
}

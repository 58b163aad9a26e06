using System;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.IndexRevolution;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
    /// <summary>
    /// 指標革命用抽出データを扱うためのインターフェース
    /// </summary>
    public interface IIndexRevolutionDataManager
    {
        /// <summary>
        /// 通常使うことの出来る指標革命抽出データセットを取得する
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="span"></param>
        void GetDataSet(IndexRevolutionDataSet ds, DateSpan span);
        /// <summary>
        /// 指定期間の指標革命抽出データセットを取得する
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetDataSet(DateSpan span);

        /// <summary>
        /// 指定年月日から先頭銘柄までの一覧を取得する
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="startBrandCode"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetDataSet(DateTime marketDate, string startBrandCode, int maxCount);
        /// <summary>
        /// 指定年月日から先頭銘柄までの一覧を取得する（市場区分指定）
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="startBrandCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetDataSet(DateTime marketDate, string startBrandCode, string marketCode, int maxCount);

        /// <summary>
        /// 指定銘柄の指定日のデータを近い時間順で一覧にして返す
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="brandID"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetDataSet(DateTime marketDate, string brandID);
        /// <summary>
        /// 指定年月日から次銘柄までの一覧を取得する
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="currentBrandCode"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetNextDataSet(DateTime marketDate, string currentBrandCode, int maxCount);
        /// <summary>
		/// 指定銘柄コードの次から、指定市場での、指定個数の銘柄データを、指定された日から過去に遡って取得する。
		/// </summary>
		/// <param name="marketDate">データ取得条件に使用する年月日</param>
        /// <param name="currentBrandCode">指定銘柄コード</param>
		/// <param name="marketCode">取得したい市場の市場区分文字列（全市場の場合はString.Empty）</param>
		/// <param name="maxCount">必要な指数革命データの個数</param>
		/// <returns>指数革命データの配列</returns>
		IndexRevolutionDataSet GetNextDataSet(DateTime marketDate, string currentBrandCode, string marketCode, int maxCount);
        /// <summary>
        /// 指定年月日から先頭銘柄までの一覧を取得する
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="currentBrandCode"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        IndexRevolutionDataSet GetPrevDataSet(DateTime marketDate, string currentBrandCode, int maxCount);
        /// <summary>
		/// 指定銘柄コードの前から、指定市場での、指定個数の銘柄データを、指定された日から過去に遡って取得する。
		/// </summary>
		/// <param name="marketDate">データ取得条件に使用する年月日</param>
        /// <param name="currentBrandCode">指定銘柄コード</param>
		/// <param name="marketCode">取得したい市場の市場区分文字列（全市場の場合はString.Empty）</param>
		/// <param name="maxCount">必要な指数革命データの個数</param>
		/// <returns>指数革命データの配列</returns>
		IndexRevolutionDataSet GetPrevDataSet(DateTime marketDate, string currentBrandCode, string marketCode, int maxCount);

        /// <summary>
        /// 指定したデータセットのデータをデータベースへ格納する
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        int UpdateDataSet(IndexRevolutionDataSet ds);

		/// <summary>
		/// 抽出データがある年月日のリストを取得する
		/// </summary>
		/// <returns></returns>
		DateTime[] GetDateList();

        /// <summary>
        /// 指定された個数以下の抽出データがある年月日を取得する
        /// </summary>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        DateTime[] GetDateList(int maxCount);
    }
}

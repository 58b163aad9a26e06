using System;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Stores and queries extracted signal results by market date.
	/// </summary>
	public interface IExtractedDataManager
	{
		/// <summary>
		/// 抽出データを取得する
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="span"></param>
		void GetExtractedDataSet(DratanorExtractedDataSet ds, DateSpan span);

		/// <summary>
		/// 指定された期間内のデータを取得する
		/// </summary>
		/// <param name="span"></param>
		/// <returns></returns>
		DratanorExtractedDataSet GetExtractedDataSet(DateSpan span);

		/// <summary>
		/// データセットを更新する。
		/// </summary>
		/// <param name="ds"></param>
		void UpdateExtractedDataSet(DratanorExtractedDataSet ds);

		/// <summary>
		/// 抽出データがある年月日のリストを取得する
		/// </summary>
		/// <returns></returns>
		DateTime[] GetDateList();

		/// <summary>
		/// 抽出データがある年月日のリストを取得する（指定された個数以下の抽出データがある年月日を取得する）
		/// </summary>
		/// <param name="maxCount"></param>
		/// <returns></returns>
		DateTime[] GetDateList(int maxCount);

		/// <summary>
		/// 指定された日付以前のデータを削除する
		/// </summary>
		/// <param name="minDate"></param>
		void Compact(DateTime minDate);

		/// <summary>
		/// 指定した範囲のデータを削除する
		/// </summary>
		/// <param name="span">削除する抽出データ範囲</param>
		void Delete(DateSpan span);

	}
}

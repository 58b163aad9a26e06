/*
 * Contract for loading and saving data settings and analysis conditions, with a cache switch and
 * ClearCache.
 */
using System.Xml.Serialization;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Config
{
	public interface IDratanorConfigManager
	{
		/// <summary>
		/// Zizaiのデータ条件設定項目クラスの読み込みを行う
		/// </summary>
		/// <returns>読み込んだZizaiのデータ条件設定項目クラス</returns>
		DratanorDataConfigBase GetDataConfig();


		/// <summary>
		/// Zizaiの分析条件の読み込みを行う
		/// </summary>
		/// <returns>Zizaiの分析条件</returns>
		DratanorAnalyzerCollection GetAnalyzers();
		/// <summary>
		/// Fetches or saves a single analysis condition by name, alongside the whole collection
		/// returned by GetAnalyzers.
		/// </summary>
		DratanorAnalyzerItem GetAnalyzer(string name);
		void SaveAnalysisCondition(DratanorAnalyzerItem analyzer, string name);

		void SaveDataConfig(DratanorDataConfigBase dataConfig);


		bool UseCache { get; set; }
		void ClearCache();
	}
}

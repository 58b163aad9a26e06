/*
 * Contract for per-brand step line settings: fetch one by brand and optionally create it, update
 * one or many, delete, or list them all.
 */
using System.Xml.Serialization;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Config
{
	public interface IStepTradeLineConfigManager
	{
		BrandStepLineConfig GetConfig(Stock.Brand brand, bool createNew);
		void Update(BrandStepLineConfig config);
		void Update(BrandStepLineConfigCollection configs);
		void Delete(BrandStepLineConfig config);

		BrandStepLineConfigCollection GetCollection();
	}
}

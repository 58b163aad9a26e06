/*
 * Runs every analyzer in a collection over each trading day of a stock within a date span. Each
 * day whose result is a real signal becomes a row in an in-memory dataset. Build can be called for
 * many stocks, and the rows build up until Commit writes them all to one XML file or Rollback
 * clears them. Before building, the Nikkei setter gives the same index data to both analyzers of
 * every item. CreateFileName derives a file name from the span.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor
{
    /// <summary>
    /// ナンピン判定をうける銘柄を抽出するためのファイルを作成します。
    /// </summary>
    public class DratanorExtractedXmlDataBuilder : AnalizedDataBuilderBase
    {
        /// <summary>
        /// Stored as passed in, so items added to or removed from the collection later are seen by
        /// Execute.
        /// </summary>
        private DratanorAnalyzerCollection _analyzers;
        private DratanorDataConfigBase _dataConfig;
        private DratanorExtractedDataSet _dataset;
		private string _destFileName;

		/// <summary>
		/// Raised for every analyzer result, including None and Unqualified, before those results
		/// are filtered out.
		/// </summary>
		public event AnalyzeEventHandler OnAnalyze;

        /// <summary>
		/// <see cref="DratanorExtractedXmlDataBuilder"/>クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dataConfig"><see cref="DratanorDataConfigBase"/>クラスのインスタンス</param>
        /// <param name="analyzers"><see cref="DratanorAnalyzerCollection"/>クラスのインスタンス</param>
        /// <param name="destFileName">保存先のファイル名。指定した拡張子のファイルを作成します。（通常は.xml）</param>
        public DratanorExtractedXmlDataBuilder(
            DratanorDataConfigBase dataConfig,
            DratanorAnalyzerCollection analyzers,
			string destFileName)
        {
            if (dataConfig == null)
            {
                throw new ArgumentNullException("dataConfig");
            }
            if (analyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }
			if (destFileName == null)
			{
				throw new ArgumentNullException("destFileName");
			}
			// A name made only of whitespace is rejected as well as an empty one.
			if (destFileName.Trim() == string.Empty)
			{
				throw new ArgumentException("param is empty", "destFileName");
			}
            // Construction needs at least one analyzer item.
            if (analyzers.Count == 0)
            {
                throw new ArgumentException("分析実行クラスは1つ以上必要です。", "analyzers.Count");
            }
            _dataConfig = dataConfig;
            _analyzers = analyzers;
			_destFileName = destFileName;
            // Starts empty, and rows from every Build call gather here until Rollback or Commit.
            _dataset = new DratanorExtractedDataSet();
        }

        /// <summary>
		/// <see cref="StockData"/>オブジェクトから<see cref="DratanorStockData"/>を作成して分析を実行します。
        /// </summary>
        /// <param name="stockData"></param>
        /// <param name="targetIndex"></param>
		protected override void Execute(StockData stockData, int targetIndex)
			=> this.Execute(new DratanorStockData(stockData, _dataConfig), targetIndex);

		/// <summary>
		/// 繰り返し処理
		/// </summary>
		/// <param name="zd"></param>
		/// <param name="targetIndex"></param>
		protected void Execute(DratanorStockData zd, int targetIndex)
        {
            for (int i = 0; i < _analyzers.Count; i++)
            {
                DratanorAnalyzer analyzer;
                // Each item holds a pair of analyzers, and the brand's IsIndex flag picks which
                // one of the pair runs.
                if (zd.StockData.Brand.IsIndex)
                {
                    analyzer = _analyzers[i].IndexAnalyzer;
                }
                else
                {
                    analyzer = _analyzers[i].NormalAnalyzer;
                }
                EnumAnalysisType type = analyzer.DoAnalyze(zd, targetIndex);

				if (this.OnAnalyze != null)
				{
					OnAnalyze(this, zd, targetIndex, type, analyzer.ConditionName);
				}

                // None and Unqualified add no row, while every other analysis type adds one row
                // per analyzer for that day.
                switch (type)
                {
                    case EnumAnalysisType.None:
                    case EnumAnalysisType.Unqualified:
                        continue;
                }

                //DataSetに追加する
                _dataset.ExtractData.AddExtractDataRow(
					zd.StockData[targetIndex].MarketDate,
					zd.StockData.Brand.Code,
					zd.StockData.Brand.BrandID,
					zd.StockData.Brand.Market.MarketCode,
					zd.StockData.Brand.Market.MarketName,
					zd.StockData.Brand.SymbolName,
					(int)type,
					AnalysisConditionName.FromType(type),
					zd.StockData[targetIndex].ClosePrice,
					zd.StockData[targetIndex].Volume,
					zd.StockData.GetClosePriceBeforeRate(targetIndex),
					zd.MLine[targetIndex].Span.Days,
					zd.MLine[targetIndex].RiseNFallFreq,
					zd.GetGeneralFluctuation(targetIndex),
					zd.MLine.Ave.GetDissociateFrequency(targetIndex),
					zd.SLine.Ave.GetDissociateFrequency(targetIndex),
					zd.SHighLow.GetBriskFrequency(targetIndex),
					zd.MHighLow.GetBriskFrequency(targetIndex),
					Convert.ToBase64String(analyzer.ConditionKey),
					analyzer.ConditionName);
            }
        }

        /// <summary>
        /// Processes one stock across a span, adding rows to the shared dataset.
        /// </summary>
        public override void Build(StockData stockData, DateSpan span)
        {
            if (stockData == null)
            {
                throw new System.ArgumentNullException("stockData");
            }
            // A negative index means the span has no usable day, so nothing is added.
            int index = this.SearchFirstValidIndex(stockData, span);
            if (index < 0)
            {
                return;
            }
            // One DratanorStockData is built once and reused for every day, unlike the base Execute
            // override, which builds one per call.
            DratanorStockData zd = new DratanorStockData(stockData, _dataConfig);
            while (index < stockData.Count)
            {
                // Days are visited in index order, and the loop stops at the first day dated after
                // span.End or at the end of the data.
                if (stockData[index].MarketDate > span.End)
                {
                    return;
                }
                this.Execute(zd, index);
                index++;
            }
        }

        public override void Rollback()
        {
            // Clears every row gathered so far, including rows from earlier Build calls for other
            // stocks.
            _dataset.Clear();
        }
		/// <summary>
        /// 書き込む。
		/// </summary>
		public override void Commit()
		{
			// Writes every collected row at once to the file name given at construction. The
			// dataset itself is left in place.
			_dataset.WriteXml(_destFileName);
		}

        /// <summary>
        /// データセットを取得する
        /// </summary>
        public DratanorExtractedDataSet DataSet
        {
            get
            {
                return _dataset;
            }
        }

        /// <summary>
        /// 日経平均を設定する
        /// </summary>
        public IDratanorStockData Nikkei
        {
            set
            {
                // The setter is write-only and only reaches items present at the time it runs;
                // items added afterwards keep their own Nikkei value.
                foreach (DratanorAnalyzerItem analyzer in _analyzers)
                {
                    analyzer.IndexAnalyzer.Nikkei = value;
                    analyzer.NormalAnalyzer.Nikkei = value;
                }
            }
        }

        /// <summary>
        /// アナライザーコレクションを取得する
        /// </summary>
        public DratanorAnalyzerCollection Analyzers
		{
			get { return _analyzers; }
		}

		/// <summary>
		/// 期間指定ファイル名を作成します。
		/// </summary>
		/// <param name="span">データ期間</param>
		/// <param name="extension">拡張子 ドットから始めること</param>
		public static string CreateFileName(DateSpan span, string extension)
		{
			// For example, "csv" becomes ".csv", ".csv" stays the same, and null, empty or blank
			// input falls back to ".xml".
			if (extension != null && extension.Trim() != string.Empty)
			{
				if (!extension.StartsWith("."))
				{
					extension = "." + extension;
				}
			}
			else
			{
				extension = ".xml";
			}

			// Spans of more than one day give "ZED", the start date, a hyphen, the end date and
			// the extension, with both dates in yyyyMMdd form. Shorter spans give "ZED", the start
			// date and the extension.
			if (span.Days > 1)
			{
				return string.Format("ZED{0:yyyyMMdd}-{1:yyyyMMdd}{2}", span.Start, span.End, extension);
			}
			else
			{
				return string.Format("ZED{0:yyyyMMdd}{1}", span.Start, extension);
			}
		}

		/// <summary>
		/// 期間指定ファイル名を作成します。
		/// <para>拡張子は".xml"になります。</para>
		/// </summary>
		/// <param name="span">データ期間</param>
		public static string CreateFileName(DateSpan span)
		{
			return CreateFileName(span, ".xml");
		}
    }
}

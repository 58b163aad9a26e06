/*
 * Turns stock price histories into rows of daily indicator values, collected in an
 * IndexRevolutionDataSet that Commit writes to an XML file. Build walks every index from the base
 * class's first valid index up to the span end. Execute screens each day with VerifyEffectiveData,
 * then computes ratios from volume, near high-low, M line and brisk frequencies, rounds them to
 * five decimals and adds one row. Rows accumulate across calls until Commit writes them or
 * Rollback clears them, and NewRecordCreated is raised once per added row.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Config;
namespace jp.co.lordario.Dratanor.IndexRevolution
{
    public class IndexRevolutionXmlDataBuilder : AnalizedDataBuilderBase
    {
        //High値を探索する遡及期間
        const int MAX_BRISK_VALUE_SEARCH_SPAN = 240;
        /// <summary>
        /// Number of days passed to the volume average that the target day's volume is divided by.
        /// </summary>
        const int VOLUME_AVERAGE_SPAN = 60;

        const int OUTPUT_VALID_DECIMAL_FIGURE = 5;

        /// <summary>
        /// A closing price at or below this value, on the target day or the day before, excludes
        /// the day.
        /// </summary>
        const int MINIMUM_CLOSE_PRICE = 50;     //最低単価
        /// <summary>
        /// Length of the window, ending at the target day, in which untraded days are counted.
        /// </summary>
        const int MINIMUM_DAYS = 60;
        //直近MINIMUM_DAYSでの非売買日数上限値
        //この日数を超えた場合はValidではない
        const int MAX_NONE_TRADE_DAYS = 10;

        /// <summary>
        /// A history with fewer rows than this never produces a row, whatever the target index.
        /// </summary>
        const int MINIMUM_DATA_COUNT = 120;


        private DratanorDataConfigBase _dataConfig;
        private string _destFileName;
        private IndexRevolutionDataSet _dataset;


        public event IndexRevolutionDataRowCreateEventHandler NewRecordCreated;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataConfig"></param>
        /// <param name="destFileName"></param>
        public IndexRevolutionXmlDataBuilder(DratanorDataConfigBase dataConfig, string destFileName)
        {
            if (dataConfig == null)
            {
                throw new ArgumentNullException("dataConfig");
            }
            if (destFileName == null)
            {
                throw new ArgumentNullException("destFileName");
            }
            // Rejects whitespace-only names as well as empty ones.
            if (destFileName.Trim() == string.Empty)
            {
                throw new ArgumentException("param is empty", "destFileName");
            }

            this._dataConfig = dataConfig;
            this._destFileName = destFileName;
            // One dataset per builder gathers the rows from all Build and Execute calls until
            // Commit or Rollback.
            this._dataset = new IndexRevolutionDataSet();
        }

        /// <summary>
        /// 登録時点でのデータの実行
        /// </summary>
        /// <param name="stockData"></param>
        /// <param name="targetIndex"></param>
        protected override void Execute(StockData stockData, int targetIndex)
        {
            // Wraps the history in a new DratanorStockData on every call, whereas Build creates
            // one wrapper and reuses it for every index of a history.
            this.Execute(new DratanorStockData(stockData, _dataConfig), targetIndex);
        }

        /// <summary>
        /// ターゲットを意思決定データにして良いかを判別する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="targetIndex"></param>
        private bool VerifyEffectiveData(StockData data, int targetIndex)
        {
            //当日取引されているか？
            if (!data[targetIndex].Traded)
            {
                return false;
            }
            //前日終値／当日終値低すぎるか？
            if (data[targetIndex].ClosePrice <= MINIMUM_CLOSE_PRICE ||
                ((targetIndex > 0) && data[targetIndex - 1].ClosePrice <= MINIMUM_CLOSE_PRICE))
            {
                return false;
            }
            //一定数の期間がないと信じて良い数値が出てこない
            if (data.Count < MINIMUM_DATA_COUNT)
            {
                return false;
            }

            //一定期間で売買を放棄している瞬間がないか？
            int _startIndex = targetIndex - (MINIMUM_DAYS - 1);
            if (_startIndex < 0)
            {
                _startIndex = 0;
            }

            int _count = 0;
            for (int i = _startIndex; i <= targetIndex; i++)
            {
                if (!data[i].Traded)
                {
                    _count++;
                    // Counting stops once the limit is reached because the result is already
                    // decided; the day passes only with fewer than 10 untraded days in the window.
                    if (_count >= MAX_NONE_TRADE_DAYS)
                    {
                        break;
                    }
                }
            }

            return _count < MAX_NONE_TRADE_DAYS;
        }

        public override void Build(StockData stockData, DateSpan span)
        {
            if ((null == stockData))
            {
                throw new ArgumentNullException("stockData");
            }
            // A negative index means nothing usable lies in the span, and no row is added.
            int _startIndex = base.SearchFirstValidIndex(stockData, span);
            if (_startIndex < 0)
            {
                return;
            }

            DratanorStockData _zData = new DratanorStockData(stockData, _dataConfig);

            // Stops at the end of the data or at the first date after span.End, whichever comes
            // first.
            for (; _startIndex < stockData.Count && stockData[_startIndex].MarketDate <= span.End; _startIndex++)
            {
                this.Execute(_zData, _startIndex);
            }
        }

        public void Execute(IDratanorStockData data, int targetIndex)
        {
            // Index 0 is refused because several values below compare the target day with the
            // previous one.
            if ((targetIndex <= 0) || (!this.VerifyEffectiveData(data.StockData, targetIndex)))
            {
                return;
            }

            //中期高安値のブリスク頻度の検出を行う
            double _meiBriskFrequency = data.MHighLow.GetBriskFrequency(targetIndex);
            //1年以内の最大ブリスク値の検出を行う
            double _meiMaxBriskValue =
                new BriskFrequencyData(data.MHighLow).GetMaxValue(targetIndex, MAX_BRISK_VALUE_SEARCH_SPAN);

            //ブリスクの射抜き頻度算出を行う
            double _todayBriskFlashFrequency = 0;
            //最大値が０の場合はすなわちInvalidな値が入ってしまうため
            if ((_meiBriskFrequency == 0) || (_meiMaxBriskValue == 0))
            {
                _todayBriskFlashFrequency = 0;
            }
            else
            {
                // Example: a brisk frequency of 0.6 against a maximum of 0.5 gives 0.6 / 0.5 - 1 =
                // 0.2; if either is zero, 0 is stored.
                _todayBriskFlashFrequency = (_meiBriskFrequency / _meiMaxBriskValue) - 1;
            }


            //出来高の３ヶ月間平均の算出を行う
            double _volAve = VolumeMoveAverage.GetAverage(data.StockData, targetIndex - 1, VOLUME_AVERAGE_SPAN);
            //直近３ヶ月平均に対する割合。
            //出来高が０の場合はすなわちInvalidな値が入ってしまうため
            if ((_volAve == 0) || (data.StockData[targetIndex].Volume == 0))
            {
                _volAve = 0;
            }
            else
            {
                // Example: a volume of 3000 against an average of 1500 gives 2.0; a zero on either
                // side stores 0 instead of dividing.
                _volAve = (data.StockData[targetIndex].Volume) / _volAve;
            }


            //データレコードの保存を行う
            IndexRevolutionDataSet.ExtractedDataRow _row =
                this._dataset.ExtractedData.AddExtractedDataRow(
                data.StockData[targetIndex].MarketDate,
                data.StockData.Brand.BrandID,
                data.StockData.Brand.Code,
                data.StockData.Brand.SymbolName,
                data.StockData.Brand.Market.MarketCode,
                data.StockData.Brand.Market.MarketName,
                data.StockData[targetIndex].ClosePrice,
                Math.Round(data.StockData.GetClosePriceBeforeRate(targetIndex), OUTPUT_VALID_DECIMAL_FIGURE),
                data.StockData[targetIndex].Volume,
                Math.Round(_volAve, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round((data.NearHighLow[targetIndex].High / data.NearHighLow[targetIndex - 1].High) - 1, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round((data.NearHighLow[targetIndex].Low / data.NearHighLow[targetIndex - 1].Low) - 1, OUTPUT_VALID_DECIMAL_FIGURE),
                (int)data.MLine[targetIndex].Trend,
                data.MLine[targetIndex].Span.Days,
                Math.Round(data.MLine[targetIndex].RiseNFallFreq, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(data.GetGeneralFluctuation(targetIndex), OUTPUT_VALID_DECIMAL_FIGURE),//前日終値／値幅
                Math.Round(data.SHighLow.GetBriskFrequency(targetIndex), OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(_meiBriskFrequency, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(data.SHighLow.GetBriskFrequency(targetIndex - 1), OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(data.MHighLow.GetBriskFrequency(targetIndex - 1), OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(_meiMaxBriskValue, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(_todayBriskFlashFrequency, OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(data.MLine.Ave.GetDissociateFrequency(targetIndex), OUTPUT_VALID_DECIMAL_FIGURE),
                Math.Round(data.LLine.Ave.GetDissociateFrequency(targetIndex), OUTPUT_VALID_DECIMAL_FIGURE),
                (int)data.StockData.Brand.Attribute);
            //イベントハンドラ呼び出し
            if (null != NewRecordCreated)
            {
                // Handlers receive the row after it has already been added to the dataset.
                NewRecordCreated(this, _row);
            }
        }

        public override void Rollback()
        {
            // Discards every row gathered so far without writing a file.
            this._dataset.Clear();
        }
        public override void Commit()
        {
            // Writes all rows gathered since construction or the last Rollback to _destFileName;
            // the dataset is not cleared afterwards.
            this._dataset.WriteXml(this._destFileName);
        }

        public IndexRevolutionDataSet DataSet
        {
            get { return this._dataset; }
        }

        public static string CreateFileName(DateSpan span, string extension)
        {
            if (null != extension)
            {
                // A missing leading dot is added, so "xml" and ".xml" give the same name; a null
                // extension formats as an empty string.
                if (!extension.StartsWith("."))
                {
                    extension = "." + extension;
                }
            }

            // A span longer than one day is named IDX, the start as yyyyMMdd, a hyphen, the end as
            // yyyyMMdd and the extension; otherwise only the start date follows IDX.
            if (span.Days > 1)
            {
                return string.Format("IDX{0:yyyyMMdd}-{1:yyyyMMdd}{2}",
                    span.Start, span.End, extension);
            }
            else
            {
                return string.Format("IDX{0:yyyyMMdd}{1}", span.Start, extension);
            }
        }
    }
}

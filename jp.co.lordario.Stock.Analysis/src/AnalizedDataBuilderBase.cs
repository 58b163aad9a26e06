/*
 * Drives the building of computed indicator data. The brand-set Build loops over the brands and
 * raises BrandChanged for each one. It then loads daily StockData for dataRequiredSpan through the
 * factory and passes it, with searchSpan, to the per-data Build. That overload finds the first row
 * inside the span and calls the subclass's Execute once for each row up to span.End. Cancel sets a
 * shared flag that the brand loop checks after each BrandChanged event, and StopOnException
 * decides whether a failure on one brand ends the run; neither Build overload calls Commit or
 * Rollback.
 */
using System;

using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 算出済み投資指標データ構築処理の基底クラスを表します
    /// </summary>
    public abstract class AnalizedDataBuilderBase : IAnalizedDataBuilder {
        /// <summary>
        /// Set by Cancel and cleared at the start of the brand-set Build; it is protected, so a
        /// subclass can also set it.
        /// </summary>
        protected bool _cancel;
        /// <summary>
        /// データ作成開始時のイベントです。
        /// </summary>
        /// <remarks>引数のBrandは作成対象の銘柄</remarks>
        public event BrandChangeEventHandler BrandChanged;

        /// <summary>
        /// Analyze処理キャンセル時のイベントです。
        /// </summary>
        public event EventHandler AnalyzeCanceld;

        /// <summary>
        /// Backing field for StopOnException; it is false by default, so failures on a brand are
        /// swallowed unless a caller sets it.
        /// </summary>
        bool _stopOnException;

        /// <summary>
        /// 株価データ、インデックスを指定し、分析指標データを構築します
        /// </summary>
        /// <param name="stockData">データ作成対象の株価データ</param>
        /// <param name="targetIndex">分析指標データを作成する対象の株価データのインデックスを指定します</param>
		protected abstract void Execute(StockData stockData, int targetIndex);

        /// <summary>
        /// データのコミット処理です。
        /// </summary>
        /// <remarks>DBへの登録処理などを記述します</remarks>
		public abstract void Commit();

        /// <summary>
        /// データの調整取消処理です。
        /// </summary>
		public abstract void Rollback();

        /// <summary>
        /// 渡された<see cref="jp.co.lordario.Stock.StockData">StockData</see>の登録開始地点のインデックスを算出します。
        /// </summary>
        /// <param name="stockData">分析指標データ算出の対象とする株価データ</param>
        /// <param name="span">登録期間</param>
        /// <returns>分析指標データを登録する株価データの開始位置を返します。期間<em>span</em>に有効なデータが存在しない場合は-1を返します</returns>
		protected int SearchFirstValidIndex(StockData stockData, DateSpan span) {
            DateTime target;
            int index;

            // Steps one calendar day at a time from span.Start to span.End and returns the first
            // date IndexOf finds. If the span starts on the 1st and no row exists until the 4th,
            // it makes four lookups. An empty or reversed span returns -1 without any lookup.
            for (target = span.Start; target <= span.End; target = target.AddDays(1)) {
                index = stockData.IndexOf(target, true);
                if (index >= 0) {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定期間にある、値が算出可能な<see cref="jp.co.lordario.Stock.StockData">株価データ</see>に対して分析指標データ算出処理を実行します
        /// </summary>
        /// <param name="stockData">算出対象とする<see cref="jp.co.lordario.Stock.StockData">StockData</see></param>
        /// <param name="span">分析指標データ算出期間</param>
        /// <exception cref="ArgumentNullException">引数<em>stockData</em>がnullです</exception>
        public virtual void Build(StockData stockData, DateSpan span) {
            if (stockData == null) { throw new ArgumentNullException("stockData"); }

            int targetIndex = SearchFirstValidIndex(stockData, span);
            // No row inside the span means Execute is not called at all.
            if (targetIndex < 0) {
                return;
            }

            // Stops at the end of the data or at the first row dated after span.End, whichever
            // comes first, so Execute sees ascending, consecutive indexes.
            while (targetIndex < stockData.Count && stockData[targetIndex].MarketDate <= span.End) {
                Execute(stockData, targetIndex);
                targetIndex++;
            }
        }

        /// <summary>
        /// 指標作成の対象となる銘柄セットを指定し、指標作成処理を実行します
        /// </summary>
        /// <param name="brands">指標作成対象の銘柄セット</param>
        /// <param name="searchSpan">指標作成期間</param>
        /// <param name="dataRequiredSpan">指標作成期間を満たすために必要となる株価データ期間</param>
        /// <param name="stockDataFactory">指標作成対象となる株価データを作成するのに使用する株価データファクトリ</param>
        /// <returns>全銘柄の処理を終えた場合はtrue、銘柄がない場合またはキャンセルされた場合はfalseを返します</returns>
        /// <exception cref="System.ArgumentNullException"><em>brands</em>がnullです, <em>stockDataFactory</em>がnullです</exception>
        public bool Build(BrandCollection brands, DateSpan searchSpan, DateSpan dataRequiredSpan, jp.co.lordario.Stock.IStockDataFactory stockDataFactory) {
            if (brands == null) { throw new System.ArgumentNullException("brands"); }
            if (stockDataFactory == null) { throw new System.ArgumentNullException("stockDataFactory"); }
            // An empty set returns false before the cancel flag is reset, so a pending Cancel
            // stays set.
            if (brands.Count == 0) {
                return false;
            }

            // Clears any Cancel left from an earlier run, so each run starts uncancelled.
            this._cancel = false;

            for (int i = 0; i < brands.Count; i++) {
                // The event fires before the cancel check, so a handler that calls Cancel stops
                // the run before this brand's data is loaded; brands already built stay built.
                if (this.BrandChanged != null) {
                    this.BrandChanged(this, brands[i]);
                }

                if (this._cancel) {
                    if (this.AnalyzeCanceld != null) {
                        this.AnalyzeCanceld(this, new EventArgs());
                    }
                    return false;
                }

                try {
                    // Each brand gets fresh day data for dataRequiredSpan, which may begin before
                    // searchSpan so that indicators at its start have the history they need.
                    StockData stockData = stockDataFactory.CreateStockData(brands[i], StockDataType.Day, dataRequiredSpan);
                    this.Build(stockData, searchSpan);
                }
                catch {
                    // With StopOnException false, any exception from the factory or from Execute
                    // is dropped and the loop moves to the next brand; otherwise it propagates and
                    // the remaining brands are skipped.
                    if (this.StopOnException) { throw; }
                }
            }
            // True is returned even if some brands failed and were skipped.
            return true;
        }

        /// <summary>
        /// 指標作成処理でエラーが発生した場合に処理を中断するかどうかを表す値を取得、設定します
        /// </summary>
        /// <value>処理を中断するかどうかを表す値。初期値はfalse</value>
        /// <returns>中断するかどうかを表す値を返します</returns>
        public bool StopOnException {
            get { return _stopOnException; }
            set { _stopOnException = value; }
        }

        /// <summary>
        /// 指標データ作成のキャンセル処理を行います
        /// </summary>
        public void Cancel() {
            // Only sets the flag; the running loop notices it at the next brand, after that
            // brand's BrandChanged event.
            this._cancel = true;
        }
    }
}

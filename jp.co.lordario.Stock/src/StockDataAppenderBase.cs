/*
 * Base for writers that store one market day of distributed stock records against a brand list.
 * Append checks the input and sorts the brand list. It then walks the brands and the records side
 * by side, calling the subclass's AppendToDataSource for each brand whose code and market code
 * match a record. A record with no brand raises DistributeRecordSkipped, and a brand with no
 * record is passed over. Events report the start count, progress, completion, cancellation and
 * per-record errors. Prepare runs before each Append and After runs when it ends.
 */
using System;
using System.Runtime.CompilerServices;
using jp.co.lordario.Stock.Distribute;
namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 株価データを追加するための抽象基本クラスです
    /// </summary>
    public abstract class StockDataAppenderBase : IStockDataAppender
    {
        #region イベント定義
        /// <summary>
        /// Each event is backed by one of these private delegate fields, which Append invokes
        /// directly. The add and remove accessors below take the instance lock through
        /// MethodImplOptions.Synchronized, so handlers subscribed from several threads at once are
        /// not lost.
        /// </summary>
        private AppendStockRecordEventHandler _onAppend;
        private StartAppendEventHandler _onStart;
        private CompleteAppendEventHandler _onComplete;
        private CancelAppendEventHandler _onCancel;
        private StockExceptionEventHandler _onException;
        private DistributeRecordDelegate _onDistributeRecordSkipped;
        /// <summary>
        /// 株価データを追加したことを表現するイベントです。
        /// </summary>
        public event AppendStockRecordEventHandler OnAppend
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onAppend += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onAppend -= value;
            }
        }
        /// <summary>
        /// 追加処理を開始したことを表すイベントです。
        /// </summary>
        public event StartAppendEventHandler OnStart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onStart += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onStart -= value;
            }
        }
        /// <summary>
        /// 追加処理が完了したことを表すイベントです。
        /// </summary>
        public event CompleteAppendEventHandler OnComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onComplete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onComplete -= value;
            }
        }
        /// <summary>
        /// 追加処理が中断されたことを表すイベントです。
        /// </summary>
        public event CancelAppendEventHandler OnCancel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onCancel += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onCancel -= value;
            }
        }
        /// <summary>
        /// 例外が発生したことを表すイベントです。
        /// </summary>
        public event StockExceptionEventHandler OnException
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onException += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onException -= value;
            }
        }
        /// <summary>
        /// 対象銘柄リストに存在しない銘柄のレコードがスキップされたことを表すイベントです。
        /// </summary>
        public event DistributeRecordDelegate DistributeRecordSkipped
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onDistributeRecordSkipped += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onDistributeRecordSkipped -= value;
            }
        }
        #endregion
        /// <summary>
        /// Cleared at the start of every Append and checked after every merge step; SetCancel or a
        /// subclass sets it.
        /// </summary>
        protected bool _cancel = false;
        private StockDataType _dataType;
        /// <summary>
        /// StockDataAppenderクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dataType"></param>
        public StockDataAppenderBase(StockDataType dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException("dataType");
            }
            this._onAppend = null;
            this._onStart = null;
            this._onComplete = null;
            this._onCancel = null;
            this._dataType = dataType;
        }
        #region オーバーライド対象メソッド
        /// <summary>
        /// Runs before any record is stored, so a bad date or data type aborts the whole call with
        /// nothing appended. Dates compare with full DateTime equality: a record dated on the right
        /// day but carrying a time of day fails against a midnight date.
        /// </summary>
        private void ValidateSourceData(DateTime marketDate, IDistributeStockRecord[] src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            foreach (IDistributeStockRecord rec in src)
            {
                if (rec.MarketDate != marketDate)
                {
                    throw new ArgumentException(string.Format("{0}{1}の日付が指定された日付と異なります。指定された日付:{2:yyyy/MM/dd} 実際の日付:{3:yyyy/MM/dd}", rec.Code, rec.BrandName, marketDate, rec.MarketDate));
                }
                // The DataType members are compared, not the StockDataType references, so two
                // distinct objects of the same kind pass.
                if (rec.DataType.DataType != this.DataType.DataType)
                {
                    throw new InvalidOperationException("このオブジェクトが操作できるデータ種別と、指定された追加データのデータ種別が異なります。");
                }
            }
        }
        /// <summary>
        /// 追加する銘柄の数が確定した時点でイベント処理を行います。
        /// </summary>
        /// <param name="maxCount"></param>
        protected void OnStartEvent(int maxCount)
        {
            // These protected raisers let a subclass that overrides Append fire the same events;
            // the base Append invokes the delegate fields directly.
            if (this._onStart != null)
            {
                this._onStart(this, maxCount);
            }
        }

        /// <summary>
        /// 株価レコードが1つ追加するたびにイベント処理を行います。
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="count"></param>
        protected void OnAppendEvent(IDistributeStockRecord rec, int count)
        {
            if (this._onAppend != null)
            {
                this._onAppend(this, rec, count);
            }
        }

        /// <summary>
        /// すべての対象銘柄に対しての株価レコード追加が正常に完了した時点でイベント処理を行います。
        /// </summary>
        /// <param name="appendCount"></param>
        protected void OnCompleteEvent(int appendCount)
        {
            if (this._onComplete != null)
            {
                this._onComplete(this, appendCount);
            }
        }

        /// <summary>
        /// 操作が中断され、追加処理が終了した時点でイベント処理を行います。
        /// </summary>
        /// <param name="lastRec"></param>
        /// <param name="count"></param>
        protected void OnCancelEvent(IDistributeStockRecord lastRec, int count)
        {
            if (this._onCancel != null)
            {
                this._onCancel(this, lastRec, count);
            }
        }
        /// <summary>
        /// 追加処理前に実行されます。
        /// </summary>
        protected virtual void Prepare()
        {
        }
        /// <summary>
        /// 追加処理後に実行されます。
        /// </summary>
        protected virtual void After()
        {
        }
        #endregion
        #region public メソッドの実装
        public void Append(IDistributeData src, BrandCollection brandList)
        {
            // Both IDistributeData overloads take the date and the records from src itself, so
            // each record is checked against the data's own date.
            this.Append(src.MarketDate, src.GetItemArray(), brandList);
        }
        public void Append(IDistributeData src, BrandCollection brandList, bool rewrite)
        {
            this.Append(src.MarketDate, src.GetItemArray(), brandList, rewrite);
        }
        public void Append(DateTime marketDate, IDistributeStockRecord[] src, BrandCollection brandList)
        {
            this.Append(marketDate, src, brandList, true);
        }
        /// <summary>
        /// 指定した株価レコードを指定した銘柄リストにマッピングして追加します。
        /// </summary>
        /// <param name="marketDate">市場日付を指定します</param>
        /// <param name="src">株価レコードの配列を指定します</param>
        /// <param name="brandList">銘柄リストを指定します</param>
        public virtual void Append(DateTime marketDate, IDistributeStockRecord[] src, BrandCollection brandList, bool rewrite)
        {
            // Prepare runs outside the try, so if it throws, After is not called; once the try is
            // entered, After always runs through finally.
            this.Prepare();
            try
            {
                this._cancel = false; // 継続フラグをリセットします。
                if (src == null)
                {
                    throw new ArgumentNullException("src");
                }
                // An empty record array or an empty brand list is rejected, rather than completing
                // with a count of 0.
                if (src.Length < 1)
                {
                    throw new ArgumentOutOfRangeException("src", src.Length, "src.Length must be over 0");
                }
                if (brandList == null)
                {
                    throw new ArgumentNullException("brandDic");
                }
                if (brandList.Count < 1)
                {
                    throw new ArgumentOutOfRangeException("brandList.Count", brandList.Count, "");
                }
                this.ValidateSourceData(marketDate, src);
                if (this._onStart != null)
                {
                    // The start count is the larger of the two lengths: 3,800 records against
                    // 3,500 brands give 3,800. Later progress counts are appended records only and
                    // can end below it.
                    this._onStart(this, src.Length > brandList.Count ? src.Length : brandList.Count);
                }
                // The merge needs brandList ordered by the same code-plus-market-code key used in
                // the comparison below. src is not sorted here, so it must already arrive in that
                // order.
                if (!brandList.Sorted)
                {
                    brandList.Sorted = true;
                }
                // destIndex walks the brands, sourceIndex walks the records, and bCount counts
                // successful AppendToDataSource calls; all three start at 0.
                int destIndex = 0;
                int sourceIndex = destIndex, bCount = destIndex;
                while (destIndex <= brandList.Count - 1 && sourceIndex <= src.Length - 1)
                {
                    // Example: brands 1301A and 1332A against records 1301A, 1305A and 1332A.
                    // 1301A matches, then 1332A sorts after 1305A so 1305A is skipped, then 1332A
                    // matches, leaving bCount at 2.
                    int cmp = (brandList[destIndex].Code + brandList[destIndex].Market.MarketCode).CompareTo(src[sourceIndex].Code + src[sourceIndex].MarketCode);
                    if (cmp == 0)
                    {
                        // A failure on one record is passed to OnException and the merge
                        // continues; with no handler, the error is rethrown.
                        try
                        {
                            this.AppendToDataSource(brandList[destIndex], src[sourceIndex]);
                            // bCount rises only after a successful store, so failures passed to
                            // OnException are not counted.
                            bCount++;
                        }
                        catch (Exception ex)
                        {
                            if (this._onException != null)
                            {
                                this._onException(this, brandList[destIndex], ex);
                            }
                            else
                            {
                                throw;
                            }
                        }
                        sourceIndex++;
                        destIndex++;
                    }
                    else if (cmp > 0)
                    {
                        // The brand's key sorts after the record's key, so no brand in the sorted
                        // list can match this record; it is reported and passed over.
                        if (this._onDistributeRecordSkipped != null)
                        {
                            this._onDistributeRecordSkipped(src[sourceIndex]);
                        }
                        sourceIndex++;
                    }
                    else
                    {
                        // A brand with no record for this day is passed over without raising any
                        // event.
                        destIndex++;
                    }
                    
                    // Progress fires after every step, matched or not, and carries the appended
                    // count. After the last increment sourceIndex can equal src.Length, so the
                    // index is clamped to the last record.
                    if (this._onAppend != null)
                    {
                        this._onAppend(this, src[sourceIndex < src.Length ? sourceIndex : src.Length - 1], bCount);
                    }
                    // On cancellation Append returns without raising OnComplete; After still runs
                    // from the finally block.
                    if (this._cancel)
                    {
                        if (this._onCancel != null)
                        {
                            this._onCancel(this, src[sourceIndex < src.Length ? sourceIndex : src.Length - 1], bCount);
                        }
                        return;
                    }
                }
                // Reached when either the brands or the records run out; records left after the
                // last brand raise no skip event.
                if (this._onComplete != null)
                {
                    this._onComplete(this, bCount);
                }
            }
            finally
            {
                this.After();
            }
        }
        public StockDataType DataType
        {
            get
            {
                return this._dataType;
            }
        }
        /// <summary>
        /// The (object, EventArgs) signature matches EventHandler, so this method can be subscribed
        /// directly to another object's event.
        /// </summary>
        public void SetCancel(object Sender, EventArgs ea)
        {
            this._cancel = true;
        }
        public abstract void Delete(DateTime marketDate, StockDataType dataType);
        public abstract void Delete(DateSpan span, StockDataType dataType);
        #endregion
        #region ヘルパメソッド定義
        /// <summary>
        /// Subclasses store one matched record for its brand here. An exception thrown from it goes
        /// to OnException, or aborts Append when no handler is attached.
        /// </summary>
        protected abstract void AppendToDataSource(Brand brand, IDistributeStockRecord src);
        #endregion
        /// <summary>
        /// The delegate type of DistributeRecordSkipped; it receives only the skipped record, with
        /// no sender.
        /// </summary>
        public delegate void DistributeRecordDelegate(IDistributeStockRecord rec);
    }
}

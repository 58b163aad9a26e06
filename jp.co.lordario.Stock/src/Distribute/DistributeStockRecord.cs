/*
 * Wraps an IStockRecord and adds the identity a record needs once it is read from a distributed
 * data file: code, market code, brand name and data type. Each price, volume, date and flag
 * property reads from and writes through to the wrapped record. The wrapper keeps no copy, so
 * changes made through either object are seen by both. StockDataAppenderBase uses Code,
 * MarketCode, MarketDate and DataType to check these records and match them against a brand list.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Distribute;

namespace jp.co.lordario.Stock.Distribute
{
    public class DistributeStockRecord : IDistributeStockRecord 
    {
        /// <summary>
        /// Backs every member in the IStockRecord region; it is set once in the constructor and is
        /// never null afterwards.
        /// </summary>
        private IStockRecord _stockRecord;
        private string _code;
        private string _marketCode;
        private string _brandName;
        private StockDataType _dataType;
        /// <summary>
        /// DistributeStockRecordクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="code"></param>
        /// <param name="marketCode"></param>
        /// <param name="brandName"></param>
        /// <param name="dataType"></param>
        public DistributeStockRecord(IStockRecord rec, string code, string marketCode, string brandName, StockDataType dataType)
        {
            // The checks run in a fixed order. First come the null checks on rec, code, marketCode
            // and brandName, then the empty checks on the three strings, and the null check on
            // dataType comes last. So an empty code combined with a null dataType reports the
            // empty code.
            if (rec == null)
            {
                throw new ArgumentNullException("rec");
            }

            if (code == null)
            {
                throw new ArgumentNullException("code");
            }

            if (marketCode == null)
            {
                throw new ArgumentNullException("marketCode");
            }

            if (brandName == null)
            {
                throw new ArgumentNullException("brandName");
            }

            if (code == string.Empty)
            {
                throw new ArgumentException("param is empty", "code");
            }

            if (marketCode == string.Empty)
            {
                throw new ArgumentException("param is empty", "marketCode");
            }

            if (brandName == string.Empty)
            {
                throw new ArgumentException("param is empty", "brandName");
            }

            if (dataType == null)
            {
                throw new ArgumentNullException("dataType");
            }

            _stockRecord = rec;
            _code = code;
            _marketCode = marketCode;
            _brandName = brandName;
            _dataType = dataType;
        }

        /// <summary>
        /// 銘柄コードを取得します。
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }
        }
        /// <summary>
        /// 市場コードを取得します。
        /// </summary>
        public string MarketCode
        {
            get
            {
                return _marketCode;
            }
            set
            {
                // A null value is ignored and the old code is kept. An empty string is accepted
                // here, although the constructor rejects one.
                if (value != null)
                {
                    this._marketCode = value;
                }
            }
        }
        /// <summary>
        /// 銘柄名を取得します。
        /// </summary>
        public string BrandName
        {
            get
            {
                return _brandName;
            }
        }
        /// <summary>
        /// データ種別を取得します。
        /// </summary>
        public StockDataType DataType
        {
            get
            {
                return _dataType;
            }
        }

        #region 株価レコード（IStockRecord）の実装
        /// <summary>
        /// 市場日付を取得または設定します。
        /// </summary>
        public DateTime MarketDate
        {
            get
            {
                return _stockRecord.MarketDate;
            }
            // Writes through to the wrapped record. StockDataAppenderBase rejects a record whose
            // MarketDate differs from the date passed to Append, so a change here affects that
            // check.
            set
            {
                _stockRecord.MarketDate = value;
            }
        }
        /// <summary>
        /// 始値を取得または設定します。
        /// </summary>
        public double OpenPrice
        {
            get
            {
                return _stockRecord.OpenPrice;
            }
            set
            {
                _stockRecord.OpenPrice = value;
            }
        }
        /// <summary>
        /// 高値を取得または設定します。
        /// </summary>
        public double HighPrice
        {
            get
            {
                return _stockRecord.HighPrice;
            }
            set
            {
                _stockRecord.HighPrice = value;
            }
        }
        /// <summary>
        /// 安値を取得または設定します。
        /// </summary>
        public double LowPrice
        {
            get
            {
                return _stockRecord.LowPrice;
            }
            set
            {
                _stockRecord.LowPrice = value;
            }
        }
        /// <summary>
        /// 終値を取得または設定します。
        /// </summary>
        public double ClosePrice
        {
            get
            {
                return _stockRecord.ClosePrice;
            }
            set
            {
                _stockRecord.ClosePrice = value;
            }
        }

        /// <summary>
        /// 出来高を取得または設定します。
        /// </summary>
        public double Volume
        {
            get
            {
                return _stockRecord.Volume;
            }
            set
            {
                _stockRecord.Volume = value;
            }
        }
        /// <summary>
        /// 権利係数を取得または設定します。
        /// </summary>
        public double AdjustValue
        {
            get
            {
                return _stockRecord.AdjustValue;
            }
            set
            {
                _stockRecord.AdjustValue = value;
            }
        }
        /// <summary>
        /// 売買の有無を取得または設定します。
        /// </summary>
        public bool Traded
        {
            get
            {
                return _stockRecord.Traded;
            }
            set
            {
                _stockRecord.Traded = value;
            }
        }
        /// <summary>
        /// 増資フラグを取得または設定します。
        /// </summary>
        public EnumCapitalMoveFlag MoveFlag
        {
            get
            {
                return _stockRecord.MoveFlag;
            }
            // CapitalMoveFlag.GetName turns this value into its display label.
            set
            {
                _stockRecord.MoveFlag = value;
            }
        }
        #endregion
        /// <summary>
        /// 現在のインスタンスを表わす文字列表現を返します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Joins code, market code, brand name and the wrapped record's own ToString with
            // single spaces.
            return string.Format(
                "{0} {1} {2} {3}",
                this._code,
                this._marketCode,
                this._brandName,
                this._stockRecord.ToString());
        }
    }
}

/*
 * Holds one listed issue's identity (code, ID, symbol and company names, market), its price and
 * volume units, reading, URL, update time and attribute flags, and checks them once at
 * construction. The shorter constructors forward to the full one. They fill in the company name
 * from the symbol name, and the first also fills in a price unit of 1 and a volume unit of 1000.
 * Instances compare on the code followed by the market code, the same key StockDataAppenderBase
 * uses to pair incoming records with brands. Code that needs only code, name and market code can
 * use the ISimpleBrandInfo view.
 */
using System;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 銘柄情報をもつ不変オブジェクトです。
    /// </summary>
    [Serializable()]
    public class Brand : IComparable<Brand>, jp.co.lordario.Stock.ISimpleBrandInfo
    {
        private Market _market;
        private string _code;
        private string _brandID;
        private string _companyName;
        private string _symbolName;
        /// <summary>
        /// Never null after construction: the constructor stores string.Empty when kana or url is
        /// null, so readers such as the XML writer can use them without a null check.
        /// </summary>
        private string _kana;
        private string _url;
        private double _priceUnit;
        private double _volumeUnit;
        private DateTime _updateTime;
        /// <summary>
        /// Holds BrandAttribute flags; the Attribute setter can change it after construction, and
        /// no other field has a setter.
        /// </summary>
        private BrandAttribute _attribute;
        /// <summary>
        /// Brandクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="brandID"></param>
        /// <param name="symbolName"></param>
        /// <param name="market"></param>
        /// <param name="updateTime"></param>
        public Brand(
            string code,
            string brandID,
            string symbolName,
            Market market,
            DateTime updateTime,
            BrandAttribute attr)
            : this(
            code,
            brandID,
            symbolName,
            symbolName,
            market,
            1,
            1000,
            null,
            null,
            updateTime,
            attr)
        {
        }
#region コンストラクタ
        /// <summary>
        /// Brandクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="brandID"></param>
        /// <param name="symbolName"></param>
        /// <param name="companyName"></param>
        /// <param name="market"></param>
        /// <param name="priceUnit"></param>
        /// <param name="volumeUnit"></param>
        /// <param name="kana"></param>
        /// <param name="url"></param>
        /// <param name="updateTime"></param>
        public Brand(
            string code,
            string brandID,
            string symbolName,
            string companyName,
            Market market,
            double priceUnit,
            double volumeUnit,
            string kana,
            string url,
            DateTime updateTime,
            BrandAttribute attr)
        {
            // The null checks on the four required strings all run before the empty-string checks,
            // and those run before the unit checks, so a null argument always yields
            // ArgumentNullException. kana and url may be null, and market is stored as given.
            if (code == null)
            {
                throw new ArgumentNullException("code");
            }
            if (brandID == null)
            {
                throw new ArgumentNullException("brandID");
            }
            if (companyName == null)
            {
                throw new ArgumentNullException("companyName");
            }
            if (symbolName == null)
            {
                throw new ArgumentNullException("symbolName");
            }
            if (code == string.Empty)
            {
                throw new ArgumentException(string.Format("{0}が指定されていません。", "銘柄コード"), "code");
            }
            if (brandID == string.Empty)
            {
                throw new ArgumentException(string.Format("{0}が指定されていません。", "銘柄ID"), "brandID");
            }
            if (symbolName == string.Empty)
            {
                throw new ArgumentException(string.Format("{0}が指定されていません。", "銘柄名"), "symbolName");
            }
            if (companyName == string.Empty)
            {
                throw new ArgumentException(string.Format("{0}が指定されていません。", "社名"), "companyName");
            }
            // Both units must be strictly positive: priceUnit 0.5 passes, while 0 or any negative
            // value throws ArgumentOutOfRangeException carrying the rejected value.
            if (priceUnit <= 0)
            {
                throw new ArgumentOutOfRangeException("priceUnit", priceUnit, "muse be over 0");
            }
            if (volumeUnit <= 0)
            {
                throw new ArgumentOutOfRangeException("volumeUnit", volumeUnit, "muse be over 0");
            }
            this._market = market;
            this._code = code;
            this._brandID = brandID;
            this._companyName = companyName;
            this._symbolName = symbolName;
            this._priceUnit = priceUnit;
            this._volumeUnit = volumeUnit;
            if (kana == null)
            {
                this._kana = string.Empty;
            }
            else
            {
                this._kana = kana;
            }
            if (url == null)
            {
                this._url = string.Empty;
            }
            else
            {
                this._url = url;
            }
            this._updateTime = updateTime;
            this._attribute = attr;
        }
        /// <summary>
        /// Same as the full constructor with companyName set to symbolName, for data that carries
        /// no separate company name.
        /// </summary>
        public Brand(
            string code,
            string brandID,
            string symbolName,
            Market market,
            double priceUnit,
            double volumeUnit,
            string kana,
            string url,
            DateTime updateTime,
            BrandAttribute attr)
            : this(code, brandID, symbolName, symbolName, market, priceUnit, volumeUnit, kana, url, updateTime, attr)
        {
        }
#endregion

        /// <summary>
        /// 現在のインスタンスを文字列形式で表現したものを取得します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Produces "<code> | <symbol name> (<market name>)", reading the name through the
            // stored Market.
            return string.Format("{0} | {1} ({2})", this._code, this._symbolName, this._market.MarketName);
        }

        #region プロパティ
        /// <summary>
        /// 市場情報を取得します。
        /// </summary>
        public Market Market
        {
            get
            {
                return this._market;
            }
        }
        /// <summary>
        /// 銘柄コードを取得します。
        /// </summary>
        public string Code
        {
            get
            {
                return this._code;
            }
        }
        /// <summary>
        /// 銘柄名を取得します。
        /// </summary>
        public string SymbolName
        {
            get
            {
                return this._symbolName;
            }
        }
        /// <summary>
        /// 社名を取得します。
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
        }
        /// <summary>
        /// 銘柄IDを取得します。
        /// </summary>
        public string BrandID
        {
            get
            {
                return this._brandID;
            }
        }
        /// <summary>
        /// 銘柄読みを取得します。
        /// </summary>
        public string kana
        {
            get
            {
                return this._kana;
            }
        }
        /// <summary>
        /// WEB URLを取得します。
        /// </summary>
        public string URL
        {
            get
            {
                return this._url;
            }
        }
        /// <summary>
        /// 呼び値を取得します。
        /// </summary>
        public double PriceUnit
        {
            get
            {
                return this._priceUnit;
            }
        }
        /// <summary>
        /// 単位株を取得します。
        /// </summary>
        public double VolumeUnit
        {
            get
            {
                return this._volumeUnit;
            }
        }
        /// <summary>
        /// 更新日時を取得します。
        /// </summary>
        public DateTime UpdateTime
        {
            get
            {
                return this._updateTime;
            }
        }
        /// <summary>
        /// この銘柄が指数かどうかを指定します
        /// </summary>
        public bool IsIndex
        {
            // True only when the Index bit is set; other bits set alongside it do not change the
            // result.
            get
            {
                return (this._attribute & BrandAttribute.Index) == BrandAttribute.Index;
            }
        }
        public BrandAttribute Attribute
        {
            get
            {
                return _attribute;
            }
            // Replaces the whole flag set, so adding one flag means reading the value, or-ing in
            // the new bit and writing the result back.
            set
            {
                this._attribute = value;
            }
        }
        #endregion
        #region ISimpleBrandInfoの実装
        /// <summary>
        /// Through this interface BrandName maps to SymbolName, not CompanyName, and MarketCode is
        /// read from the Market object on each access.
        /// </summary>
        string ISimpleBrandInfo.MarketCode
        {
            get
            {
                return this.Market.MarketCode;
            }
        }
        string ISimpleBrandInfo.BrandName
        {
            get
            {
                return this.SymbolName;
            }
        }
        string ISimpleBrandInfo.Code
        {
            get
            {
                return this.Code;
            }
        }
        #endregion
        #region IComparable<Brand>の実装
        /// <summary>
        /// Joins code and market code into one string and compares those, e.g. "1301"+"A" gives
        /// "1301A", which sorts before "1301B" and "1302A". Names play no part, so two brands with
        /// equal keys compare as 0. other must not be null.
        /// </summary>
        public int CompareTo(Brand other)
        {
            return (this.Code + this.Market.MarketCode).CompareTo(other.Code + other.Market.MarketCode);
        }
        #endregion
    }
}

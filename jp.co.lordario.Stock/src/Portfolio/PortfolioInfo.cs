/*
 * Holds one brand's position as a latest price record, a held quantity and a purchase price, and
 * derives evaluation and profit from them. Every constructor chains down to the four-argument one,
 * which rejects a null brand or price record. The one-argument form supplies a record dated today
 * with all prices zero, so evaluation starts at zero. The setters ignore null price records and
 * negative counts or prices, keeping the earlier value.
 */
using System;
namespace jp.co.lordario.Stock.Portfolio
{
    /// <summary>
    /// ポートフォリオ情報を表します。
    /// </summary>
    public class PortfolioInfo
    {
        private Brand _brand;
        private double _puchasePrice;
        private IStockRecord _lastPriceInfo;
        private int _holdCount;

        /// <summary>
        /// 指定した銘柄でPortfolioInfoクラスのインスタンスを
        /// 生成します。
        /// </summary>
        /// <param name="brand">銘柄。</param>
        public PortfolioInfo(Brand brand)
            : this(brand,
            new StockRecord(
                DateTime.Today,
                0, 0, 0, 0, 0
                )
            )
        { }

        /// <summary>
        /// 指定した銘柄とIStockRecordオブジェクトでPortfolioInfoクラスのインスタンスを
        /// 生成します。
        /// </summary>
        /// <param name="brand">銘柄。</param>
        /// <param name="priceInfo">直近の価格情報。</param>
        public PortfolioInfo(Brand brand, IStockRecord priceInfo)
            : this(brand, priceInfo, 0, 0)
        { }

        /// <summary>
        /// 指定した銘柄と保有数と購入価格でPortfolioInfoクラスのインスタンスを
        /// 生成します。
        /// </summary>
        /// <param name="brand">銘柄。</param>
        /// <param name="priceInfo">直近の価格情報。</param>
        /// <param name="holdCount">保有数。</param>
        /// <param name="purchasePrice">購入価格。</param>
        public PortfolioInfo(Brand brand, IStockRecord priceInfo, int holdCount, double purchasePrice)
        {
            if (brand == null)
            {
                throw new ArgumentNullException("brand");
            }
            if (priceInfo == null)
            {
                throw new ArgumentNullException("priceInfo");
            }

            _brand = brand;
            _lastPriceInfo = priceInfo;
            // Assigning through the setters means a negative holdCount or purchasePrice leaves the
            // field at its default of 0 instead of throwing.
            HoldCount = holdCount;
            PurchasePrice = purchasePrice;
        }

        /// <summary>
        /// 直近の価格情報。
        /// </summary>
        public IStockRecord LastPriceInfo
        {
            get { return _lastPriceInfo; }
            set
            {
                // Ignoring null keeps LastPriceInfo non-null after construction, which Evaluation
                // relies on when it reads ClosePrice.
                if (value == null) { return; }

                _lastPriceInfo = value;
            }
        }

        /// <summary>
        /// 銘柄。
        /// </summary>
        public Brand Brand
        {
            get { return _brand; }
        }


        /// <summary>
        /// 保有数
        /// </summary>
        public int HoldCount
        {
            get { return _holdCount; }
            set
            {
                if (value < 0) { return; }

                _holdCount = value;
            }
        }

        /// <summary>
        /// 購入価格。
        /// </summary>
        public double PurchasePrice
        {
            get { return _puchasePrice; }
            set
            {
                if (value < 0) { return; }

                _puchasePrice = value;
            }
        }

        /// <summary>
        /// 利益額。
        /// </summary>
        public double Profit
        {
            get
            {
                // A zero evaluation or zero purchase price yields 0 rather than a gain or loss.
                // Example: close 1200, 100 shares, purchase price 1000 gives 120000 - 100000 =
                // 20000.
                if (Evaluation == 0 || PurchasePrice == 0) { return 0; }

                return Evaluation - (PurchasePrice * HoldCount);
            }
        }

        /// <summary>
        /// 評価額
        /// </summary>
        public double Evaluation
        {
            get
            {
                // Evaluation is the latest close times the held count, e.g. 1200 × 100 = 120000.
                return LastPriceInfo.ClosePrice * HoldCount;
            }
        }

    }
}

namespace jp.co.lordario.Stock {
    
    /// <summary>
    ///   エラーメッセージの文字列定数を保持するクラスです。
    /// </summary>
    internal class StockErrorMessages {
        
        public const string MarketCodeIsNullMessage = "市場コードにnullが設定されています。";
        
        public const string MarketNameIsNullMessage = "市場名にnullが設定されています。";
        
        public const string MarketCodeNotFoundMessageFormat = "市場コード{0}に該当する市場は見つかりませんでした。";
        
        public const string MarketNameNotFoundMessgeFormat = "市場名{0}に該当する市場は見つかりませんでした。";
        
        public const string BrandCodeNotFoundMessageFormat = "コード{0}に該当する銘柄は見つかりませんでした。";
        
        public const string BrandIDNotFoundMessageFormat = "銘柄ID{0}に該当する銘柄は見つかりませんでした。";
        
        public const string ParamStringIsEmptyErrorMessageFormat = "{0}が指定されていません。";
        
        public StockErrorMessages() {
        }
    }
}

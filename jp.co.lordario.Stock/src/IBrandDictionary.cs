namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 「市場」「コード」から「銘柄」を特定するインターフェイスです。
    /// 用途によっては、整理して用途に特化したインターフェイスにすることも必要。
    /// </summary>
    public interface IBrandDictionary
    {
        /// <summary>
        /// 指定した市場の銘柄情報を取得します。
        /// </summary>
        /// <param name="market">市場情報。</param>
        /// <returns>指定したMarketに属してるBrandのコレクション。</returns>
        MarketBrandCollection GetBrandCollection(Market market);
        /// <summary>
        /// 指定した市場の銘柄情報の配列を取得します。
        /// </summary>
        /// <returns>指定したMarketに属してるBrandのコレクション。</returns>
        BrandCollection GetBrandCollection(Market[] marketList);
        /// <summary>
        /// 有効な全ての銘柄情報を取得します。
        /// </summary>
        /// <param name="att">銘柄属性。</param>
        /// <returns>指定した属性に属するBrandを格納したBrandCollectionのコレクション。</returns>
        BrandCollection GetBrandCollection(BrandAttribute att);
        /// <summary>
        /// 有効な全ての銘柄情報を取得します。
        /// </summary>
        /// <returns>有効なBrandを格納したBrandCollectionのコレクション。</returns>
        BrandCollection GetBrandCollection();

        /// <summary>
        /// 指定したBrandIDと一致する銘柄情報を取得します。
        /// </summary>
        /// <param name="brandID"></param>
        /// <returns></returns>
        Brand FindByID(string brandID);
        /// <summary>
        /// 指定した市場と銘柄コードと一致する銘柄情報を取得します。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        Brand FindByCodeAndMarket(string code, Market market);
        /// <summary>
        /// 指定した銘柄コードと一致する銘柄情報の配列を取得します。
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Brand[] FindByCode(string code);

        /// <summary>
        /// 銘柄名から検索する。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Brand[] FindByName(string name);
        /// <summary>
        /// 銘柄名から検索する。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="exactly"></param>
        /// <returns></returns>
        Brand[] FindByName(string name, bool exactly);

        /// <summary>
        /// Lookup by a free key; the match rule depends on the implementation.
        /// </summary>
        Brand[] Find(string key);


        /// <summary>
        /// Neighbouring brands relative to the given code, in the implementation's order.
        /// </summary>
        Brand[] FindNext(string currentCode);
        Brand[] FindPrev(string currentBrand);

        /// <summary>
        /// 更新辞書を更新する。
        /// </summary>
        /// <param name="srcInfo">元データ。</param>
        void UpdateDictionary(BrandEditInfo srcInfo);

        /// <summary>
        /// 更新用。ブランドコードを作成する
        /// </summary>
        /// <param name="code"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        string CreateNewBrandID(string code, Market market);

        /// <summary>
        /// タイトル画面で表示するブランドを返す
        /// </summary>
        /// <returns></returns>
        Brand GetDefaultBrand();
    }
}

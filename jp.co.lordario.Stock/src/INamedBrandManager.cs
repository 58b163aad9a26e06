namespace jp.co.lordario.Stock
{
    /// <summary>
    /// Manages named groups of brands, keyed by group name.
    /// </summary>
    public interface INamedBrandManager
    {
        /// <summary>
        /// 指定したの名前のグループを取得、設定、追加、削除する。
        /// </summary>
        NamedBrandCollection GetBrands(string name);
        /// <summary>
        /// ブランド情報の登録名を目次化して返す
        /// </summary>
        /// <returns></returns>
        string[] GetNames();


        /// <summary>
        /// グループ名の更新、銘柄の追加、削除
        /// </summary>
        void Update();

        /// <summary>
        /// グループ名で検索、マッチするグループを消す
        /// </summary>
        /// <param name="name"></param>
        void Delete(string name);

        /// <summary>
        /// アイテムを追加する
        /// </summary>
        /// <param name="item"></param>
        void Add(NamedBrandCollection item);
        
        /// <summary>
        /// 新規作成する。
        /// </summary>
        /// <param name="name">名前付き銘柄の名前。</param>
        /// <returns>新しく作成したNamedBrandCollection。</returns>
        NamedBrandCollection CreateNew(string name);
    }
}

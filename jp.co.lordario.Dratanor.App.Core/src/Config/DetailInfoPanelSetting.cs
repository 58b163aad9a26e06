/*
 * Holds the settings for one detail info panel: a title, a position index and a visibility flag.
 * The constructor rejects a null or empty title, and the three properties then read and write the
 * fields directly.
 */
using System;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
    /// <summary>
    /// 詳細情報パネルの設定情報を格納する値オブジェクトです。
    /// </summary>
    [Serializable]
    public class DetailInfoPanelSetting
    {
        #region フィールド
        /// <summary>
        /// パネルのタイトル
        /// </summary>
        string _title;

        /// <summary>
        /// パネルの位置
        /// </summary>
        int _index;

        /// <summary>
        /// パネルの表示状態
        /// </summary>
        bool _visible;

        #endregion
       
        #region 初期化

        /// <summary>
        /// 設定情報をインスタンス変数に格納します
        /// </summary>
        /// <exception cref="ArgumentNullException">titleがnullです。</exception>
        /// <exception cref="ArgumentException">titleが空文字です。</exception>
        public DetailInfoPanelSetting(string title, int index, bool visible)
        {
            // Title is validated only here; the Title setter assigns whatever it is given.
            if (title == null)
                throw new ArgumentNullException("title");
            // An empty title is rejected separately, so "" raises ArgumentException rather than
            // ArgumentNullException.
            if (title.Length == 0)
                throw new ArgumentException("param is empty", "title");

            this._title = title;
            // The index is stored as given, with no range check, so negative values are kept.
            this._index = index;
            this._visible = visible;
        }

        #endregion


        #region プロパティ

        /// <summary>
        /// パネルのタイトルを取得/設定します。
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// パネルの位置を取得/設定します。
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// パネルの表示状態を取得/設定します。
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        #endregion

    }
}

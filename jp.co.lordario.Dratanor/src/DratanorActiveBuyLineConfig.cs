/*
 * Holds the visibility flag and four level colours used to draw the balance active-buy line. Every
 * value comes from the single constructor and can be replaced later through its property. No value
 * is checked. There is no parameterless constructor, so whoever creates one must supply all five
 * settings at once.
 */
using System;
using jp.co.lordario.Stock.Chart;
using Drawing = System.Drawing;

namespace jp.co.lordario.Dratanor
{
    /// <summary>
    /// 残高大底逆張りライン(ループ描画用)のカスタマイズを行うクラスです。
    /// </summary>
    [Serializable]
    public class DratanorActiveBuyLineConfig : IChartConfig
    {
        #region フィールド

        /// <summary>
        /// Level1色
        /// </summary>
        private Drawing.Color _level1;

        /// <summary>
        /// Level2色
        /// </summary>
        private Drawing.Color _level2;

        /// <summary>
        /// Level3色
        /// </summary>
        private Drawing.Color _level3;

        /// <summary>
        /// Level4色
        /// </summary>
        private Drawing.Color _level4;

        /// <summary>
        /// 描画するかどうか
        /// </summary>
        private bool _visible;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="DratanorActiveBuyLineConfig"/>クラスを初期化します。
        /// </summary>
        public DratanorActiveBuyLineConfig(bool visible, Drawing.Color c1, Drawing.Color c2, Drawing.Color c3, Drawing.Color c4)
        {
            // The colours are stored by position, c1 becoming Level1 through c4 becoming Level4.
            // Swapping arguments silently swaps the level colours, and colours are accepted as
            // passed.
            _visible = visible;
            _level1 = c1;
            _level2 = c2;
            _level3 = c3;
            _level4 = c4;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Level1色
        /// </summary>
        public Drawing.Color Level1 { get { return _level1; } set { _level1 = value; } }

        /// <summary>
        /// Level2色
        /// </summary>
        public Drawing.Color Level2 { get { return _level2; } set { _level2 = value; } }

        /// <summary>
        /// Level3色
        /// </summary>
        public Drawing.Color Level3 { get { return _level3; } set { _level3 = value; } }

        /// <summary>
        /// Level4色
        /// </summary>
        public Drawing.Color Level4 { get { return _level4; } set { _level4 = value; } }

        /// <summary>
        /// 描画するかどうか
        /// </summary>
        public bool Visible { get { return _visible; } set { _visible = value; } }
        #endregion
    }
}

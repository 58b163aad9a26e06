/*
 * Holds two arrays of description strings, one for the pre-main conditions and one for the
 * unqualified conditions, for callers to read by index. Both constructors reject null with
 * ArgumentNullException. The string[] constructor keeps the given arrays, while the
 * StringCollection constructor copies the items into new arrays of matching length.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    /// <summary>
    /// 売買条件コントロールクラスのクラスオブジェクト
    /// </summary>
    public class ConditionText
    {
        /// <summary>
        /// 条件説明文
        /// </summary>
        private string[] _preMain;

        /// <summary>
        /// 条件説明文
        /// </summary>
        private string[] _unqualified;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="preMain">条件文</param>
        /// <param name="unqqalified">条件文</param>
        public ConditionText(string[] preMain, string[] unqqalified)
        {
            if (preMain == null)
                throw new ArgumentNullException("preMain");

            if (unqqalified == null)
                throw new ArgumentNullException("unqualified");

            // Stores the caller's arrays themselves, so later edits to them show through PreMain
            // and Unqualified.
            _preMain = preMain;
            _unqualified = unqqalified;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="preMain">条件文</param>
        /// <param name="unqualified">条件文</param>
        public ConditionText(StringCollection preMain, StringCollection unqualified)
        {
            if (preMain == null)
                throw new ArgumentNullException("preMain");

            if (unqualified == null)
                throw new ArgumentNullException("unqualified");

            // Each array is sized to its collection's Count, so CopyTo from index 0 fills it
            // exactly; an empty collection gives an empty array.
            _preMain = new string[preMain.Count];
            _unqualified = new string[unqualified.Count];

            preMain.CopyTo(_preMain, 0);
            unqualified.CopyTo(_unqualified, 0);
        }

        /// <summary>
        /// 予備条件
        /// </summary>
        public string[] PreMain
        {
            get { return _preMain; }
        }

        /// <summary>
        /// 見送り条件
        /// </summary>
        public string[] Unqualified
        {
            get { return _unqualified; }
        }
    }
}

/*
 * Turns a collection of analyzer items into an array of name/data pairs. Each item that is not
 * read-only is serialized through DratanorAnalysisConditionXmlWriter. Read-only items are dropped,
 * so the result can be shorter than the input, and the output keeps the input's order.
 */
using System;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
    public class XmlWriterHelper
    {
        public XmlWriterHelper()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException on null input. An empty input, or one holding only
        /// read-only items, yields a zero-length array rather than null.
        /// </summary>
        public ConditionDictonary[] WriteConditions(DratanorAnalyzerCollection items)
        {
            if (items == null) { throw new ArgumentNullException("items"); }

            if (items.Count == 0) { return new ConditionDictonary[0]; }

            // 条件名称と条件式文字列を保持するための一時コレクション
            System.Collections.Specialized.StringCollection koumokuCollection = new System.Collections.Specialized.StringCollection();
            // Kept in step with koumokuCollection: both get exactly one Add per kept item, so
            // index n in each refers to the same item.
            System.Collections.Specialized.StringCollection jyokenmeiCollection = new System.Collections.Specialized.StringCollection();

            DratanorAnalysisConditionXmlWriter aWriter = new DratanorAnalysisConditionXmlWriter();

            // 解析条件を全てXML化して保持
            foreach (DratanorAnalyzerItem anItem in items)
            {
                // 共有モードの解析条件なら
                if (!anItem.ReadOnly)
                {
                    // 条件式文字列を変換し、保持する
                    koumokuCollection.Add(aWriter.Write(anItem));
                    // 条件名称も保持しておく
                    jyokenmeiCollection.Add(anItem.Name);
                }
            }

            // 返却する情報のXMLThin形式での格納場所
            ConditionDictonary[] saryXMLCondition = new ConditionDictonary[koumokuCollection.Count];
            if (saryXMLCondition.Length > 0)
            {
                // For example, items A (editable), B (read-only) and C (editable) give a
                // two-element array: [0] is A and [1] is C.
                for (int nIndex = 0; nIndex < saryXMLCondition.Length; nIndex += 1)
                {
                    ConditionDictonary aXMLCondition = new ConditionDictonary();

                    // 条件名称をコピー
                    aXMLCondition.Name = jyokenmeiCollection[nIndex];
                    // 条件式文字列をコピー
                    aXMLCondition.Data = koumokuCollection[nIndex];
                    // XML化した情報を格納
                    saryXMLCondition[nIndex] = aXMLCondition;
                }
            }
            return saryXMLCondition;
        }
    }
}

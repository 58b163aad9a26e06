/*
 * Parses a condition-text XML document once, and on each Read gathers the PreMain and Unqualified
 * Text entries of the first Condition element whose Type attribute parses to the requested
 * analysis type.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    /// <summary>
    /// 分析条件の表示文言XML (ConditionText/Condition[@Type]/PreMain|Unqualified/Text) を読み込みます。
    /// </summary>
    public class ConditionTextXmlReader
    {
        private XmlDocument _doc = new XmlDocument();

        /// <summary>
        /// 指定したXML文字列を読み込んでこのクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="xmlText">表示文言XML</param>
        public ConditionTextXmlReader(string xmlText)
        {
            if (xmlText == null)
            {
                throw new ArgumentNullException("xmlText");
            }
            // LoadXml throws XmlException on malformed text, so a bad document fails here rather
            // than in Read.
            _doc.LoadXml(xmlText);
        }

        /// <summary>
        /// 指定した条件の種類の文言を返却します。文言がない種類は空の文言を返却します。
        /// </summary>
        /// <param name="type">条件の種類</param>
        public ConditionText Read(EnumAnalysisType type)
        {
            StringCollection preMain = new StringCollection();
            StringCollection unqualified = new StringCollection();
            foreach (XmlElement con in _doc.DocumentElement.SelectNodes("Condition"))
            {
                // Enum.Parse throws if Type is missing or names no member; the match is exact
                // equality, not a flag test.
                if ((EnumAnalysisType)Enum.Parse(typeof(EnumAnalysisType), con.GetAttribute("Type")) != type)
                {
                    continue;
                }
                foreach (XmlNode n in con.SelectNodes("PreMain/Text"))
                {
                    preMain.Add(n.InnerText);
                }
                foreach (XmlNode n in con.SelectNodes("Unqualified/Text"))
                {
                    unqualified.Add(n.InnerText);
                }
                // Only the first matching Condition is used and later duplicates are ignored; with
                // no match both lists stay empty.
                break;
            }
            return new ConditionText(preMain, unqualified);
        }
    }
}

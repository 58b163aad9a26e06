/*
 * Turns an XML analysis-condition document into a DratanorAnalyzerItem that holds two
 * DratanorAnalysisCondition objects, one for AnalysisMode.IndexMode and one for
 * AnalysisMode.NormalMode. Both Build overloads check their argument and then hand off to
 * FillConditionData. FillConditionData binds the prefix "inv" to the root element's namespace and
 * calls CreateCondition once per mode. CreateCondition reads the shared root attributes, then
 * calls one Get* reader per condition section. Each reader picks the child element whose
 * AnalysisMode attribute matches the mode and reads its Use, Percent, Days and Value attributes
 * through small helpers with optional defaults. The namespace manager and the mode are passed down
 * as arguments and the builder keeps no state between calls, so one instance can be reused.
 */
using System;
using System.Xml;
using System.IO;
using jp.co.lordario.Dratanor.Analysis;
using System.Configuration;

namespace jp.co.lordario.Dratanor.Config
{
  /// <summary>
  /// Zizai分析条件ビルダのXML実装クラス
  /// </summary>
  public class DratanorAnalysisConditionBuilderXML
  {
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    public DratanorAnalysisConditionBuilderXML()
    {
    }

    /// <summary>
    /// 指定されたファイルパスを元に条件データを作成します
    /// </summary>
    /// <param name="fileName">パス</param>
    /// <returns></returns>
    private DratanorAnalyzerItem FillConditionData(string fileName)
    {
      // Load parses the whole file into memory, so malformed XML fails here with an XmlException
      // before any condition is read.
      XmlDocument doc = new XmlDocument();
      doc.Load(fileName);

      // The file path hands off to the DOM overload, so files and in-memory documents go through
      // the same reading code.
      DratanorAnalyzerItem item = FillConditionData(doc);

      return item;
    }

    /// <summary>
    /// Builds both mode-specific conditions from a loaded DOM and is where both Build overloads end
    /// up.
    /// </summary>
    private DratanorAnalyzerItem FillConditionData(XmlDocument doc)
    {
      if (doc == null) { throw new ArgumentNullException("doc"); }

      // The manager uses the document's own name table, so the names in the XPath queries match
      // the atomized names in the DOM.
      XmlNamespaceManager nsmng = new XmlNamespaceManager(doc.NameTable);
      // Every query below uses the "inv:" prefix, which is bound here to the root element's
      // namespace. All condition elements must therefore be in the same namespace as the root, or
      // they are not found and the next lookup fails with NullReferenceException.
      nsmng.AddNamespace("inv", doc.DocumentElement.NamespaceURI);
      XmlElement root = doc.DocumentElement;

      #region UnqualifiedCondition 欠格

      // C# evaluates arguments left to right, so IndexMode is built before NormalMode, and each
      // call reads the document on its own. A bad section for either mode aborts the whole build,
      // so a half-filled item is never returned.
      DratanorAnalyzerItem item = new DratanorAnalyzerItem(
        CreateCondition(root, nsmng, AnalysisMode.IndexMode),
        CreateCondition(root, nsmng, AnalysisMode.NormalMode));


      #endregion

      return item;
    }

    /// <summary>
    /// Assembles the complete condition set for one mode. The root attributes and the unqualified
    /// section are read the same way for both modes, while every other section is looked up by its
    /// AnalysisMode attribute, so a document needs each of those sections once per mode.
    /// </summary>
    private DratanorAnalysisCondition CreateCondition(
      XmlElement root,
      XmlNamespaceManager nsmng,
      AnalysisMode mode)
    {
      // UserConditionName and ReadOnly are required. If either attribute is absent, the indexer
      // returns null and reading Value throws NullReferenceException, which is not wrapped here.
      string config_name = root.Attributes["UserConditionName"].Value;
      // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0" (surrounding whitespace
      // allowed), so a value such as "True" throws FormatException.
      bool readOnly = XmlConvert.ToBoolean(root.Attributes["ReadOnly"].Value);
      // UseAtExtract is optional and defaults to true, because the null test short-circuits before
      // any parsing. Example: no attribute gives true, and UseAtExtract="0" gives false.
      bool useAtExtract =
        root.Attributes["UseAtExtract"] == null ||
        XmlConvert.ToBoolean(root.Attributes["UseAtExtract"].Value);

      // The unqualified reader takes no mode, so both conditions built from one document get their
      // own UnqualifiedCondition objects, read from the same elements.
      UnqualifiedCondition unqCond = this.GetFillUnqualified(root, nsmng);
      // Only this reader and the two balance-buy readers wrap their failures in
      // ConfigurationErrorsException. Failures in the other section readers propagate as the raw
      // NullReferenceException or FormatException.
      ActiveBuyCondition buycondition =
        this.GetActiveBuyCondition(root, nsmng, mode);
      SuddenRiseBuyCondition suddenRiseBuy =
        this.GetSuddenRiseBuy(root, nsmng, mode);
      DefectBuyCondition defecBuyCondition =
        this.GetDefectBuyCondition(root, nsmng, mode);
      ReverseBuyCondition reverseBuyCondition =
        this.GetReverseBuyCondition(root, nsmng, mode);
      SuddenFallSelCondition suddenFallselCondition =
        this.GetSuddenFallSelCondition(root, nsmng, mode);
      ReverseSelCondition reverseSelCondition =
        this.GetReverseSelCondition(root, nsmng, mode);
      DefectSelCondition defectSelCondition =
        this.GetDefectSelCondition(root, nsmng, mode);
      BalanceBuyCondition balancebuycondition =
        this.GetBalanceBuyCondition(root, nsmng, mode);
      BalanceBuyConditionMid balancebuymid =
        this.GetBalanceBuyMid(root, nsmng, mode);

      // The argument order differs from the read order: the two balance-buy conditions are passed
      // before the three sell conditions even though they were read last. Any reordering must
      // follow the constructor's parameter list, not the sequence of reads above.
      DratanorAnalysisCondition cond =
        new DratanorAnalysisCondition(
          config_name,
          mode,
          unqCond,
          buycondition,
          suddenRiseBuy,
          defecBuyCondition,
          reverseBuyCondition,
          balancebuycondition,
          balancebuymid,
          suddenFallselCondition,
          reverseSelCondition,
          defectSelCondition,
          readOnly,
          useAtExtract);
      return cond;
    }

    #region Condition Get Utility #################################

    /// <summary>
    /// XMLノードのUse属性を取得します。(デフォルト値はfalseです)
    /// </summary>
    /// <param name="node">node.</param>
    /// <returns>属性値を返します。</returns>
    private bool GetUseValue(XmlNode node)
    {
      // A missing Use attribute means the condition is off. Callers that want a missing flag to
      // mean on use the overload that takes a default.
      return GetUseValue(node, false);
    }


    /// <summary>
    /// XMLノードのUse属性を取得します。
    /// </summary>
    /// <param name="node">node.</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>属性値を返します。</returns>
    private bool GetUseValue(XmlNode node, bool defaultValue)
    {
      // node must not be null. An absent condition element arrives here as null and throws
      // NullReferenceException, which is why optional elements are either checked for null or
      // replaced by an attribute-less dummy element before this call.
      XmlAttribute att = node.Attributes["Use"];
      if (att != null)
      {
        // Nothing is lowercased here, unlike the direct Use reads for the defect-buy pre condition
        // and in GetFillUnqualified. A Use value read through this helper must already be
        // lowercase, or 1/0.
        return XmlConvert.ToBoolean(att.Value);
      }
      return defaultValue;
    }


    /// <summary>
    /// XMLノードの属性値を取得します
    /// </summary>
    /// <param name="node">XMLノード</param>
    /// <param name="attName">属性名</param>
    /// <returns>属性値を返します。</returns>
    /// <remarks>属性がない場合は{0}を返却します</remarks>
    private double GetDoubleValue(XmlNode node, string attName)
    {
      // A missing attribute reads as 0, so an absent Percent or Value cannot be told apart from an
      // explicit zero.
      return GetDoubleValue(node, attName, 0);
    }

    /// <summary>
    /// XMLノードの属性値を取得します
    /// </summary>
    /// <param name="node">XMLノード</param>
    /// <param name="attName">属性名</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>属性値を返します。</returns>
    private double GetDoubleValue(XmlNode node, string attName, double defaultValue)
    {
      XmlAttribute att = node.Attributes[attName];
      if (att != null)
      {
        // XmlConvert parses with invariant culture, so decimals need a period whatever the
        // machine's locale; "0,04" throws FormatException.
        return XmlConvert.ToDouble(att.Value);
      }
      return defaultValue;
    }

    /// <summary>
    /// XMLノードの属性値を取得します
    /// </summary>
    /// <param name="node">XMLノード</param>
    /// <param name="attName">属性名</param>
    /// <returns>属性値を返します。</returns>
    private int GetIntValue(XmlNode node, string attName)
    {
      // There is no default: a missing attribute makes the indexer return null and reading Value
      // throws NullReferenceException. Callers use this overload only where the attribute is
      // required.
      return XmlConvert.ToInt32(node.Attributes[attName].Value);
    }

    /// <summary>
    /// XMLノードの属性値を取得します
    /// </summary>
    /// <param name="node">XMLノード</param>
    /// <param name="attName">属性名</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>属性値を返します。</returns>
    private int GetIntValue(XmlNode node, string attName, int defaultValue)
    {
      // Same lookup as the defaulting double reader, but parsed as a 32-bit integer. Fractional
      // text such as "2.5", or a number outside Int32 range, throws instead of being rounded or
      // clamped.
      XmlAttribute att = node.Attributes[attName];
      if (att != null)
      {
        return XmlConvert.ToInt32(att.Value);
      }
      return defaultValue;
    }

    /// <summary>
    /// パーセンテージ属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <returns>パーセンテージ属性値</returns>
    private double GetPercentValue(XmlNode node)
    {
      // Percent is returned exactly as written, with no scaling. Example: Percent="0.04" yields
      // 0.04.
      return GetDoubleValue(node, "Percent");
    }

    /// <summary>
    /// パーセンテージ属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>パーセンテージ属性値</returns>
    private double GetPercentValue(XmlNode node, double defaultValue)
    {
      return GetDoubleValue(node, "Percent", defaultValue);
    }

    /// <summary>
    /// 日数値属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <returns>日数値属性値</returns>
    private int GetDaysValue(XmlNode node)
    {
      // Through this overload Days is mandatory, because it uses the integer reader that has no
      // default.
      return GetIntValue(node, "Days");
    }

    /// <summary>
    /// 日数値属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>日数値属性値</returns>
    private int GetDaysValue(XmlNode node, int defaultValue)
    {
      // Example: GetDaysValue(dummy, 7) returns 7, because an element with no Days attribute takes
      // the default.
      return GetIntValue(node, "Days", defaultValue);
    }

    /// <summary>
    /// 金額属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <returns>金額属性値</returns>
    private double GetValueValue(XmlNode node)
    {
      // Reads the attribute literally named Value as a double, giving 0 when it is missing.
      return GetDoubleValue(node, "Value");
    }

    /// <summary>
    /// 金額属性値を取得します
    /// </summary>
    /// <param name="node">属性ノード</param>
    /// <param name="defaultValue">値が存在しない場合のデフォルト値.</param>
    /// <returns>金額属性値</returns>
    private double GetValueValue(XmlNode node, double defaultValue)
    {
      return GetDoubleValue(node, "Value", defaultValue);
    }

    #endregion


    /// <summary>
    /// 指定されたファイルを元に、分析条件を作成します。
    /// </summary>
    /// <param name="filePath">パス</param>
    /// <returns>分析条件を返します。</returns>
    public DratanorAnalyzerItem Build(string filePath)
    {
      #region Validation

      // All checks run before any I/O, so a null, empty or nonexistent path fails with a specific
      // ArgumentNullException, ArgumentException or FileNotFoundException instead of a generic
      // load error.
      if (filePath == null) { throw new ArgumentNullException("filePath"); }
      if (filePath.Length == 0 ) { throw new ArgumentException("param is empty", "filePath"); }
      // File.Exists also returns false for a directory path, so that case is reported as
      // FileNotFoundException too.
      if (! File.Exists(filePath))
      { throw new FileNotFoundException("指定された分析条件ファイルは存在しません。", filePath); }

      #endregion

      return this.FillConditionData(filePath);
    }

    /// <summary>
    /// 指定されたDOMを元に、分析条件を作成します。
    /// </summary>
    /// <param name="doc">DOM</param>
    /// <returns>分析条件を返します。</returns>
    public DratanorAnalyzerItem Build(System.Xml.XmlDocument doc)
    {
      #region Validation

      // Lets a caller that already holds a parsed document skip the file checks. The document
      // still needs a root element carrying UserConditionName and ReadOnly, plus every required
      // section.
      if (doc == null) { throw new ArgumentNullException("doc"); }

      #endregion

      return this.FillConditionData(doc);
    }

    /// <summary>
    /// Reads the defect sell section for one mode: a pre condition, one main condition and sixteen
    /// unqualified conditions. Elements 1 to 10 are mandatory. Elements 11 to 16 may be absent and
    /// then get fixed fallback objects, so documents without them still load.
    /// </summary>
    private DefectSelCondition GetDefectSelCondition(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {

      // mode.Name is placed between single quotes in the predicate, so it must match the
      // AnalysisMode attribute text exactly. SelectSingleNode returns the first match, or null
      // when there is none, and the next line then throws NullReferenceException.
      XmlNode target = root.SelectSingleNode(string.Format("inv:DefectSelCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      // The pre condition comes from the dfPre element itself, not from a numbered child, unlike
      // most other sections.
      XmlNode child = target.SelectSingleNode("inv:dfPre", nsmng);

      // 初期固定
      SingleValueCondition pre = new SingleValueCondition(GetUseValue(child), GetValueValue(child));

      child = target.SelectSingleNode("inv:dfMain", nsmng);
      XmlNode cond1 = child.SelectSingleNode("inv:dfmCondition1", nsmng);
      // Days is mandatory here, while Use and Percent fall back to false and 0.
      DaysAndPercentCondition main = new DaysAndPercentCondition(GetUseValue(cond1), GetDaysValue(cond1), GetPercentValue(cond1));


      child = target.SelectSingleNode("inv:dfUnqualified", nsmng);
      cond1 = child.SelectSingleNode("inv:dfuCondition1", nsmng);
      // Each dfuConditionN is read with the attributes its constructor type needs: Days for
      // DayCondition, Percent or Value for SingleValueCondition. Changing an element's attributes
      // therefore means changing its reader line.
      DayCondition dfuCondition1 = new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition2", nsmng);
      SingleValueCondition dfuCondition2 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition3", nsmng);
      DaysAndPercentCondition dfuCondition3 = new DaysAndPercentCondition(GetUseValue(cond1), GetDaysValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition4", nsmng);
      SingleValueCondition dfuCondition4 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition5", nsmng);
      SingleValueCondition dfuCondition5 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition6", nsmng);
      DayCondition dfuCondition6 = new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition7", nsmng);
      SingleValueCondition dfuCondition7 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition8", nsmng);
      SingleValueCondition dfuCondition8 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition9", nsmng);
      DaysAndValueCondition dfuCondition9 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition10", nsmng);
      SingleValueCondition dfuCondition10 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition11", nsmng);
      SingleValueCondition dfuCondition11;
      // A missing dfuCondition11 becomes a disabled condition with value 0, which is what the
      // helpers would return for an element with no attributes. Elements 12 and 13 follow the same
      // pattern.
      if (cond1 == null) {
        dfuCondition11 = new SingleValueCondition(false, 0);
      }
      else {
        dfuCondition11 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition12", nsmng);
      SingleValueCondition dfuCondition12;
      if (cond1 == null)
      {
        dfuCondition12 = new SingleValueCondition(false, 0);
      }
      else
      {
        dfuCondition12 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition13", nsmng);
      SingleValueCondition dfuCondition13;
      if (cond1 == null)
      {
        dfuCondition13 = new SingleValueCondition(false, 0);
      }
      else
      {
        dfuCondition13 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition14", nsmng);
      DayCondition dfuCondition14;
      if (cond1 == null)
      {
        // A missing dfuCondition14 gives Use false and 2 days, and a present element without Days
        // also falls back to 2. The buy-side reader differs: it defaults to Use true when the
        // element is absent and requires Days when the element is present.
        dfuCondition14 = new DayCondition(false, 2);
      }
      else
      {
        dfuCondition14 = new DayCondition(GetUseValue(cond1, false), GetDaysValue(cond1, 2));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition15", nsmng);
      PercentCondition dfuCondition15;
      if (cond1 == null)
      {
        // The 0.04 fallback for elements 15 and 16 applies only when the whole element is absent.
        // A present element without a Percent attribute reads 0 instead.
        dfuCondition15 = new PercentCondition(false, 0.04);
      }
      else
      {
        dfuCondition15 = new PercentCondition(GetUseValue(cond1), GetPercentValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition16", nsmng);
      PercentCondition dfuCondition16;
      if (cond1 == null)
      {
        dfuCondition16 = new PercentCondition(false, 0.04);
      }
      else
      {
        dfuCondition16 = new PercentCondition(GetUseValue(cond1), GetPercentValue(cond1));
      }


      // Constructor arguments follow element order: pre, main, then dfuCondition1 to
      // dfuCondition16.
      DefectSelCondition defect = new DefectSelCondition(pre, main,
        dfuCondition1, dfuCondition2, dfuCondition3, dfuCondition4, dfuCondition5,
        dfuCondition6, dfuCondition7, dfuCondition8, dfuCondition9, dfuCondition10,
        dfuCondition11,
        dfuCondition12,
        dfuCondition13, dfuCondition14, dfuCondition15, dfuCondition16);

      return defect;
    }

    /// <summary>
    /// Reads the reverse sell section: a pre condition from rvPre/rvpCondition1, a days-and-value
    /// main condition and seven unqualified conditions. Every element is mandatory and none has a
    /// fallback. The element names are the same as in the reverse buy section; only the outer
    /// element and the AnalysisMode attribute tell them apart.
    /// </summary>
    private ReverseSelCondition GetReverseSelCondition(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {
      XmlNode target = root.SelectSingleNode(string.Format("inv:ReverseSelCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      XmlNode child = target.SelectSingleNode("inv:rvPre", nsmng);
      XmlNode conditionNode = child.SelectSingleNode("inv:rvpCondition1", nsmng);
      SingleValueCondition rvPre = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));

      // The compound path reaches rvMain's child in one query. If rvMain is missing, the result is
      // simply null and the failure shows up inside GetUseValue.
      conditionNode = target.SelectSingleNode("inv:rvMain/inv:rvmCondition1", nsmng);
      DaysAndValueCondition rvpMain = new DaysAndValueCondition(GetUseValue(conditionNode),
        GetDaysValue(conditionNode), GetValueValue(conditionNode));

      child = target.SelectSingleNode("inv:rvUnqualified", nsmng);
      conditionNode = child.SelectSingleNode("inv:rvuCondition1", nsmng);
      // The unqualified conditions from rvuCondition1 to rvuCondition7 are held in cond2 to cond8,
      // so each variable suffix is one higher than its element number.
      SingleValueCondition cond2 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition2", nsmng);
      DayCondition cond3 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition3", nsmng);
      SingleValueCondition cond4 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition4", nsmng);
      SingleValueCondition cond5 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition5", nsmng);
      DayCondition cond6 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition6", nsmng);
      DayCondition cond7 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition7", nsmng);
      DayCondition cond8 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));

      ReverseSelCondition rv = new ReverseSelCondition(rvPre, rvpMain,
        cond2, cond3, cond4, cond5, cond6, cond7, cond8);
      return rv;

    }

    /// <summary>
    /// Reads the SuddenFallSelCondition section: pre from sfPre/sfpCondition1, main from
    /// sfMain/sfmCondition1 as a Value, and four unqualified conditions. Every element is required.
    /// </summary>
    private SuddenFallSelCondition GetSuddenFallSelCondition(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {
      XmlNode target = root.SelectSingleNode(string.Format("inv:SuddenFallSelCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      XmlNode child;

      XmlNode conditionNode = target.SelectSingleNode("inv:sfPre/inv:sfpCondition1", nsmng);
      SingleValueCondition sfpPre = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));

      conditionNode = target.SelectSingleNode("inv:sfMain/inv:sfmCondition1", nsmng);
      // cond1 holds the main condition, so the constructor receives pre, main, then cond2 to
      // cond5, which come from sfuCondition1 to sfuCondition4.
      SingleValueCondition cond1 = new SingleValueCondition(GetUseValue(conditionNode), GetValueValue(conditionNode));
      child = target.SelectSingleNode("inv:sfUnqualified", nsmng);
      conditionNode = child.SelectSingleNode("inv:sfuCondition1", nsmng);
      SingleValueCondition cond2 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:sfuCondition2", nsmng);
      SingleValueCondition cond3 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:sfuCondition3", nsmng);
      SingleValueCondition cond4 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:sfuCondition4", nsmng);
      DayCondition cond5 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));

      SuddenFallSelCondition sf = new SuddenFallSelCondition(sfpPre, cond1, cond2, cond3, cond4, cond5);
      return sf;
    }

    /// <summary>
    /// Matches GetReverseSelCondition line for line but reads the ReverseBuyCondition element, so a
    /// change to the shared rv* layout has to be made in both readers.
    /// </summary>
    private ReverseBuyCondition GetReverseBuyCondition(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {
      XmlNode target = root.SelectSingleNode(string.Format("inv:ReverseBuyCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      XmlNode child = target.SelectSingleNode("inv:rvPre", nsmng);
      XmlNode conditionNode = child.SelectSingleNode("inv:rvpCondition1", nsmng);
      SingleValueCondition rvPre = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));

      conditionNode = target.SelectSingleNode("inv:rvMain/inv:rvmCondition1", nsmng);
      DaysAndValueCondition rvpMain = new DaysAndValueCondition(GetUseValue(conditionNode),
        GetDaysValue(conditionNode), GetValueValue(conditionNode));

      child = target.SelectSingleNode("inv:rvUnqualified", nsmng);
      conditionNode = child.SelectSingleNode("inv:rvuCondition1", nsmng);
      SingleValueCondition cond2 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition2", nsmng);
      DayCondition cond3 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition3", nsmng);
      SingleValueCondition cond4 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition4", nsmng);
      SingleValueCondition cond5 = new SingleValueCondition(GetUseValue(conditionNode), GetPercentValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition5", nsmng);
      DayCondition cond6 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition6", nsmng);
      DayCondition cond7 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));
      conditionNode = child.SelectSingleNode("inv:rvuCondition7", nsmng);
      DayCondition cond8 = new DayCondition(GetUseValue(conditionNode), GetDaysValue(conditionNode));

      ReverseBuyCondition rv = new ReverseBuyCondition(rvPre, rvpMain,
        cond2, cond3, cond4, cond5, cond6, cond7, cond8);
      return rv;

    }

    /// <summary>
    /// Reads the DefectBuyCondition section, which uses the same element layout as
    /// GetDefectSelCondition. The differences are that the pre condition is parsed directly and
    /// dfuCondition14 has different fallbacks.
    /// </summary>
    private DefectBuyCondition GetDefectBuyCondition(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {
      XmlNode target = root.SelectSingleNode(string.Format("inv:DefectBuyCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      // Unlike the sell reader, dfPre's Use and Value are parsed directly below. Both attributes
      // are required, and Use is lowercased first, so "True" is accepted.
      XmlNode child = target.SelectSingleNode("inv:dfPre", nsmng);

      // 初期固定
      SingleValueCondition pre =
        new SingleValueCondition(
        XmlConvert.ToBoolean(child.Attributes["Use"].Value.ToLower()),
        XmlConvert.ToDouble(child.Attributes["Value"].Value));

      child = target.SelectSingleNode("inv:dfMain", nsmng);
      XmlNode cond1 = child.SelectSingleNode("inv:dfmCondition1", nsmng);
      DaysAndPercentCondition main =
        new DaysAndPercentCondition(
        GetUseValue(cond1), GetDaysValue(cond1), GetPercentValue(cond1));


      child = target.SelectSingleNode("inv:dfUnqualified", nsmng);
      cond1 = child.SelectSingleNode("inv:dfuCondition1", nsmng);
      DayCondition dfuCondition1 = new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition2", nsmng);
      SingleValueCondition dfuCondition2 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition3", nsmng);
      DaysAndPercentCondition dfuCondition3 = new DaysAndPercentCondition(GetUseValue(cond1), GetDaysValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition4", nsmng);
      SingleValueCondition dfuCondition4 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition5", nsmng);
      SingleValueCondition dfuCondition5 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition6", nsmng);
      DayCondition dfuCondition6 = new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition7", nsmng);
      SingleValueCondition dfuCondition7 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition8", nsmng);
      SingleValueCondition dfuCondition8 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition9", nsmng);
      DaysAndValueCondition dfuCondition9 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition10", nsmng);
      SingleValueCondition dfuCondition10 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));

      cond1 = child.SelectSingleNode("inv:dfuCondition11", nsmng);
      SingleValueCondition dfuCondition11;
      if (cond1 == null)
      {
        dfuCondition11 = new SingleValueCondition(false, 0);
      }
      else
      {
        dfuCondition11 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition12", nsmng);
      SingleValueCondition dfuCondition12;
      if (cond1 == null)
      {
        dfuCondition12 = new SingleValueCondition(false, 0);
      }
      else
      {
        dfuCondition12 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition13", nsmng);
      SingleValueCondition dfuCondition13;
      if (cond1 == null)
      {
        dfuCondition13 = new SingleValueCondition(false, 0);
      }
      else
      {
        dfuCondition13 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition14", nsmng);
      DayCondition dfuCondition14;
      if (cond1 == null)
      {
        // An absent dfuCondition14 is enabled with 2 days. A present element goes through the
        // readers that take no default, so it must carry Days, and its Use reads as false when
        // that attribute is missing.
        dfuCondition14 = new DayCondition(true, 2);
      }
      else
      {
        dfuCondition14 = new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition15", nsmng);
      PercentCondition dfuCondition15;
      if (cond1 == null)
      {
        // The same 0.04 fallback as the sell reader, applied only when the whole element is
        // absent.
        dfuCondition15 = new PercentCondition(false, 0.04);
      }
      else
      {
        dfuCondition15 = new PercentCondition(GetUseValue(cond1), GetPercentValue(cond1));
      }

      cond1 = child.SelectSingleNode("inv:dfuCondition16", nsmng);
      PercentCondition dfuCondition16;
      if (cond1 == null)
      {
        dfuCondition16 = new PercentCondition(false, 0.04);
      }
      else
      {
        dfuCondition16 = new PercentCondition(GetUseValue(cond1), GetPercentValue(cond1));
      }

      DefectBuyCondition defect = new DefectBuyCondition(pre, main,
        dfuCondition1, dfuCondition2, dfuCondition3, dfuCondition4, dfuCondition5, 
        dfuCondition6, dfuCondition7, dfuCondition8, dfuCondition9, dfuCondition10,
        dfuCondition11, dfuCondition12, 
        dfuCondition13, dfuCondition14, dfuCondition15, dfuCondition16);

      return defect;
    }

    /// <summary>
    /// Reads the SuddenRiseBuyCondition section: a days-and-percent pre condition, two main
    /// conditions and thirteen unqualified conditions, all required elements.
    /// </summary>
    private SuddenRiseBuyCondition GetSuddenRiseBuy(XmlElement root, XmlNamespaceManager nsmng, AnalysisMode mode)
    {
      XmlNode target = root.SelectSingleNode(string.Format("inv:SuddenRiseBuyCondition[@AnalysisMode='{0}']", mode.Name), nsmng);
      XmlNode child = target.SelectSingleNode("inv:srPre", nsmng);

      // 初期固定
      XmlNode cond = child.SelectSingleNode("inv:srpCondition1", nsmng);
      DaysAndPercentCondition pre = new DaysAndPercentCondition(GetUseValue(cond), GetDaysValue(cond), GetPercentValue(cond));

      child = target.SelectSingleNode("inv:srMain", nsmng);
      cond = child.SelectSingleNode("inv:srmCondition1", nsmng);
      SingleValueCondition mini_stage1 = new SingleValueCondition(
          GetUseValue(cond),
          GetPercentValue(cond));

      cond = child.SelectSingleNode("inv:srmCondition2", nsmng);
      // srmCondition2 reads Value1 and Value2 directly with no defaults, so if either is missing
      // it throws NullReferenceException. Use and Percent still go through the defaulting helpers.
      TowValueAndPercentCondition mini_stage2 = new TowValueAndPercentCondition(
          GetUseValue(cond),
          XmlConvert.ToDouble(cond.Attributes["Value1"].Value),
          XmlConvert.ToDouble(cond.Attributes["Value2"].Value),
          GetPercentValue(cond));
      
      child = target.SelectSingleNode("inv:srUnqualified", nsmng);
      cond = child.SelectSingleNode("inv:sruCondition1", nsmng);
      SingleValueCondition this_decline = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition2", nsmng);
      // Each element has a fixed choice of Value or Percent: sruCondition2 and sruCondition3 read
      // Value, and sruCondition4 reads Percent, even though all three become SingleValueCondition.
      SingleValueCondition vwap3Value = new SingleValueCondition(GetUseValue(cond), GetValueValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition3", nsmng);
      SingleValueCondition vwap4Value = new SingleValueCondition(GetUseValue(cond), GetValueValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition4", nsmng);
      SingleValueCondition vwap5Value = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition5", nsmng);
      SingleValueCondition min_decline_5day = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition6", nsmng);
      DayCondition weeklyrise = new DayCondition(GetUseValue(cond), GetDaysValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition7", nsmng);
      DaysAndPercentCondition vce = new DaysAndPercentCondition(GetUseValue(cond), GetDaysValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition8", nsmng);
      SingleValueCondition dayoverPercent = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition9", nsmng);
      SingleValueCondition pricechangePercent = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition10", nsmng);
      DaysAndValueCondition preppsValue = new DaysAndValueCondition(GetUseValue(cond), GetDaysValue(cond), GetValueValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition11", nsmng);
      DaysAndValueCondition prebpsValue = new DaysAndValueCondition(GetUseValue(cond), GetDaysValue(cond), GetValueValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition12", nsmng);
      SingleValueCondition perValue = new SingleValueCondition(GetUseValue(cond), GetValueValue(cond));
      cond = child.SelectSingleNode("inv:sruCondition13", nsmng);
      // sruCondition13 reads Percent while sruCondition12 reads Value. The XML must carry the
      // attribute each line expects, or the missing one reads as 0.
      SingleValueCondition pbrValue = new SingleValueCondition(GetUseValue(cond), GetPercentValue(cond));

      // The constructor takes the sixteen objects in the order they were read.
      SuddenRiseBuyCondition suddenRiseBuy = new SuddenRiseBuyCondition(pre,
          mini_stage1,
          mini_stage2
          , this_decline, vwap3Value, vwap4Value, vwap5Value, min_decline_5day,
          weeklyrise, vce, dayoverPercent, pricechangePercent, preppsValue,
          prebpsValue, perValue, pbrValue);

      return suddenRiseBuy;

    }

    /// <summary>
    /// Reads the ActiveBuyCondition section. Any exception raised while reading, whether a missing
    /// element, a missing required attribute or a bad number, is rethrown as
    /// ConfigurationErrorsException with the original as InnerException.
    /// </summary>
    private ActiveBuyCondition GetActiveBuyCondition(XmlElement root, XmlNamespaceManager mng, AnalysisMode mode)
    {
      try
      {
        string xpath = string.Format("inv:ActiveBuyCondition[@AnalysisMode='{0}']", mode.Name);
        XmlNode target = root.SelectSingleNode(xpath, mng);
        XmlNode child = target.SelectSingleNode("inv:acPre", mng);

        // 初期固定
        SingleValueCondition pre = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));

        child = target.SelectSingleNode("inv:acMain", mng);

        // The CombineC1C2 attribute on acMain is required and is lowercased before parsing; it
        // becomes the last constructor argument.
        bool useAndCombine = XmlConvert.ToBoolean(child.Attributes["CombineC1C2"].Value.ToLower());

        XmlNode cond1 = child.SelectSingleNode("inv:acmCondition1", mng);
        SingleValueCondition main1 = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));
        cond1 = child.SelectSingleNode("inv:acmCondition2", mng);
        // acmCondition2 carries two numbers, Value and Value2, and both default to 0.
        TowValueCondition main2 = new TowValueCondition(GetUseValue(cond1), GetValueValue(cond1), GetDoubleValue(cond1, "Value2"));
        cond1 = child.SelectSingleNode("inv:acmCondition3", mng);
        SingleValueCondition main3 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));
        cond1 = child.SelectSingleNode("inv:acmCondition4", mng);
        SingleValueCondition main4 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));

        // acMain's ParentNode is the ActiveBuyCondition element, so acUnqualified is looked up as
        // a sibling of acMain, the same as querying target directly.
        child = child.ParentNode.SelectSingleNode("inv:acUnqualified", mng);
        cond1 = child.SelectSingleNode("inv:acuCondition1", mng);
        SingleValueCondition cond2 = new SingleValueCondition(GetUseValue(cond1), GetPercentValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition2", mng);
        DayCondition dayCondition= new DayCondition(GetUseValue(cond1), GetDaysValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition3", mng);
        DaysAndValueCondition un3 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition4", mng);
        DaysAndValueCondition un4 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition5", mng);
        DaysAndValueCondition un5 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition6", mng);
        DaysAndValueCondition un6 = new DaysAndValueCondition(GetUseValue(cond1), GetDaysValue(cond1), GetValueValue(cond1));
        cond1 = child.SelectSingleNode("inv:acuCondition7", mng);
        SingleValueCondition aveday = new SingleValueCondition(GetUseValue(cond1), GetValueValue(cond1));

        ActiveBuyCondition active = new ActiveBuyCondition(pre, main1, main2, main3, main4,
          cond2, dayCondition, un3, un4, un5, un6, aveday, useAndCombine);

        return active;
      }
      catch (Exception ex)
      {
        throw new ConfigurationErrorsException("大底逆張り買いの条件を読み込めませんでした。", ex);
      }
    }

    /// <summary>
    /// 急騰直前買い の条件を取得します。
    /// </summary>
    /// <param name="root">xml root</param>
    /// <param name="mng">namespace manager</param>
    /// <returns></returns>
    private BalanceBuyCondition GetBalanceBuyCondition(XmlElement root, XmlNamespaceManager mng, AnalysisMode mode)
    {
      // Reads the BalanceBuyCondition section and wraps any failure in
      // ConfigurationErrorsException. bbuCondition1 to bbuCondition17 are required elements.
      // bbuCondition18 to bbuCondition20 are optional and take defaults through a dummy element.
      try
      {
        // Unlike the other readers, this query starts with //, which searches the whole document
        // rather than only root's direct children, so a BalanceBuyCondition at any depth matches.
        // The element name must match exactly, so BalanceBuyCondition2 elements are not picked up.
        string xpath = string.Format("//inv:BalanceBuyCondition[@AnalysisMode='{0}']", mode.Name);
        XmlNode target = root.SelectSingleNode(xpath, mng);
        XmlNode child = target.SelectSingleNode("inv:bbPre/inv:bbpCondition1", mng);
        // The dummy element is never attached to the document and has no attributes, so every
        // helper called on it returns its default. One instance serves all three optional elements
        // below.
        XmlNode node = root.OwnerDocument.CreateElement("dummy");

        SingleValueCondition pre = new SingleValueCondition(GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbMain/inv:bbmCondition1", mng);
        SingleValueCondition main = new SingleValueCondition(GetUseValue(child), GetValueValue(child));

        // target is reassigned to bbUnqualified, so the following queries are relative to that
        // element.
        target = target.SelectSingleNode("inv:bbUnqualified", mng);
        child = target.SelectSingleNode("inv:bbuCondition1", mng);
        SingleValueCondition qual_price_1 = new SingleValueCondition(GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbuCondition2", mng);
        SingleValueCondition qual_price_2 = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition3", mng);
        SingleValueCondition qual_per = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition4", mng);
        SingleValueCondition qual_pbr = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition5", mng);
        SingleValueCondition qual_increase_ratio = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition6", mng);
        SingleValueCondition unqual_buy_ratio
          = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition7", mng);
        // bbuCondition7 and bbuCondition10 carry only a Use flag and are built as plain
        // AnalysisConditionBase objects.
        AnalysisConditionBase dayorweek_min = new AnalysisConditionBase(GetUseValue(child));
        child = target.SelectSingleNode("inv:bbuCondition8", mng);
        DayCondition dayorweekmindiff = new DayCondition(GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbuCondition9", mng);
        SingleValueCondition vwapdiff = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition10", mng);
        AnalysisConditionBase minormax = new AnalysisConditionBase(GetUseValue(child));
        child = target.SelectSingleNode("inv:bbuCondition11", mng);
        DayCondition minormaxday = new DayCondition(GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbuCondition12", mng);
        DayCondition minormaxwithoutexday = new DayCondition(GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbuCondition13", mng);
        DayCondition abovewithoutday = new DayCondition(GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbuCondition14", mng);
        DayCondition below_wo_post_day = new DayCondition(GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbuCondition15", mng);
        SingleValueCondition midvalue2off = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition16", mng);
        SingleValueCondition midper2off = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbuCondition17", mng);
        SingleValueCondition midpbr2off = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));

        child = target.SelectSingleNode("inv:bbuCondition18", mng);
        if (child == null) { child = node; }
        // Each attribute falls back on its own. Example: with no bbuCondition18 element, the dummy
        // yields Use true and Percent 0.01; with an element that has only Use="false", the result
        // is Use false and Percent 0.01.
        SingleValueCondition sbuyc65Criterion = new SingleValueCondition(GetUseValue(child, true), GetPercentValue(child, 0.01));

        child = target.SelectSingleNode("inv:bbuCondition19", mng);
        if (child == null) { child = node; }
        SingleValueCondition sbuyc65P = new SingleValueCondition(GetUseValue(child, true), GetPercentValue(child, 0.04));
        child = target.SelectSingleNode("inv:bbuCondition20", mng);
        if (child == null) { child = node; }
        // Example: a missing bbuCondition20 gives an enabled DayCondition of 7 days.
        DayCondition sbuyc65CriterionDate = new DayCondition(GetUseValue(child, true), GetDaysValue(child, 7));

        // The 22 arguments follow element order: pre, main, then bbuCondition1 to bbuCondition20.
        BalanceBuyCondition bb1 = new BalanceBuyCondition(pre, main,
          qual_price_1, qual_price_2, qual_per, qual_pbr, qual_increase_ratio, unqual_buy_ratio,
          dayorweek_min, dayorweekmindiff, vwapdiff, minormax, minormaxday,
          minormaxwithoutexday, abovewithoutday, below_wo_post_day,
          midvalue2off, midper2off, midpbr2off, sbuyc65Criterion, sbuyc65P, sbuyc65CriterionDate);

        return bb1;
      }
      catch (Exception ex)
      {
        throw new ConfigurationErrorsException("急騰直前買いの条件を読みこめませんでした。", ex);
      }
    }

    /// <summary>
    /// 急騰直前買い2 の条件を取得します。
    /// </summary>
    /// <param name="root">xml root</param>
    /// <param name="mng">namespace manager</param>
    /// <returns></returns>
    private BalanceBuyConditionMid GetBalanceBuyMid(XmlElement root, XmlNamespaceManager mng, AnalysisMode mode)
    {
      // Reads the BalanceBuyCondition2 section into a BalanceBuyConditionMid and, like the first
      // balance reader, wraps any failure in ConfigurationErrorsException. bbu2Condition1 to
      // bbu2Condition15 are required; bbu2Condition16 to bbu2Condition22 fall back to defaults
      // through an attribute-less dummy element when absent.
      try
      {
        XmlNode node = root.OwnerDocument.CreateElement("dummy");

        // This query looks only at root's direct children, unlike the // search in
        // GetBalanceBuyCondition.
        string xpath = string.Format("inv:BalanceBuyCondition2[@AnalysisMode='{0}']", mode.Name);
        XmlNode target = root.SelectSingleNode(xpath, mng);
        XmlNode child = target.SelectSingleNode("inv:bb2Pre/inv:bbp2Condition1", mng);

        SingleValueCondition pre = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bb2Main/inv:bbm2Condition1", mng);
        // Percent defaults to 0.48 while Use still defaults to false, so a main element with no
        // attributes reads as disabled with 0.48.
        SingleValueCondition main = new SingleValueCondition(GetUseValue(child), GetPercentValue(child, 0.48));

        target = target.SelectSingleNode("inv:bb2Unqualified", mng);
        child = target.SelectSingleNode("inv:bbu2Condition1", mng);
        SingleValueCondition qual_price_1 = new SingleValueCondition(GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition2", mng);
        SingleValueCondition qual_price_2 = new SingleValueCondition(GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition3", mng);
        SingleValueCondition qual_per = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition4", mng);
        SingleValueCondition qual_pbr = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition5", mng);
        SingleValueCondition qual_increase_ratio = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition6", mng);
        // bbu2Condition6 keeps only its Use flag.
        AnalysisConditionBase unqual_buy_ratio
          = new AnalysisConditionBase(GetUseValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition7", mng);
        SingleValueCondition dayorweek_min = new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition8", mng);
        SingleValueCondition dayorweekmindiff = new SingleValueCondition(
          GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition9", mng);
        SingleValueCondition daily_change_value = new SingleValueCondition(
          GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition10", mng);
        DayCondition daily_change_day = new DayCondition(
          GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition11", mng);
        DayCondition dayorweekmindiffday = new DayCondition(
          GetUseValue(child), GetDaysValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition12", mng);
        // If the Value attribute is missing, bbu2Condition12 reads 2, but the element itself is
        // still required.
        SingleValueCondition p2 = new SingleValueCondition(
          GetUseValue(child), GetValueValue(child, 2));
        child = target.SelectSingleNode("inv:bbu2Condition13", mng);
        SingleValueCondition sg_count =
          new SingleValueCondition(GetUseValue(child), GetValueValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition14", mng);
        SingleValueCondition sg2_ratio =
          new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition15", mng);
        SingleValueCondition active_day_vol =
          new SingleValueCondition(GetUseValue(child), GetPercentValue(child));
        child = target.SelectSingleNode("inv:bbu2Condition16", mng);
        if (child == null) { child = node; }
        // bbu2Condition16 to bbu2Condition18 default Use to true, so an absent element gives an
        // enabled condition: Percent 0.05, 2 days and 20 days respectively.
        SingleValueCondition sbuyc65Criterion = new SingleValueCondition(GetUseValue(child, true), GetPercentValue(child, 0.05));

        child = target.SelectSingleNode("inv:bbu2Condition17", mng);
        if (child == null) { child = node; }
        DayCondition sbuyc65P = new DayCondition(GetUseValue(child, true), GetDaysValue(child, 2));
        child = target.SelectSingleNode("inv:bbu2Condition18", mng);
        if (child == null) { child = node; }
        DayCondition sbuyc65Day = new DayCondition(GetUseValue(child, true), GetDaysValue(child, 20));
        child = target.SelectSingleNode("inv:bbu2Condition19", mng);
        if (child == null) { child = node; }
        // Use has no true fallback here, so a missing bbu2Condition19 is disabled but still
        // carries 60 days and value 2.0. Elements 20 to 22 follow the same pattern, with Percent
        // fallbacks of 0.04, 0.01 and 0.03.
        DaysAndValueCondition sc65CriterionTime = new DaysAndValueCondition(GetUseValue(child), GetDaysValue(child, 60), GetValueValue(child,2.0d));
        child = target.SelectSingleNode("inv:bbu2Condition20", mng);
        if (child == null) { child = node; }
        PercentCondition itemsTotalTurnoverValue = new PercentCondition(GetUseValue(child), GetPercentValue(child, 0.04));
        child = target.SelectSingleNode("inv:bbu2Condition21", mng);
        if (child == null) { child = node; }
        PercentCondition trustedItemsLendBalanceRatio = new PercentCondition(GetUseValue(child), GetPercentValue(child, 0.01));
        child = target.SelectSingleNode("inv:bbu2Condition22", mng);
        if (child == null) { child = node; }
        PercentCondition junkyCompaniesRatio = new PercentCondition(GetUseValue(child), GetPercentValue(child, 0.03));

        // The 24 arguments follow the read order: pre, main, then bbu2Condition1 to
        // bbu2Condition22.
        BalanceBuyConditionMid mid = new BalanceBuyConditionMid(pre, main,
          qual_price_1, qual_price_2, qual_per, qual_pbr, qual_increase_ratio, unqual_buy_ratio,
          dayorweek_min, dayorweekmindiff, daily_change_value, daily_change_day,
          dayorweekmindiffday, p2, sg_count, sg2_ratio, active_day_vol, sbuyc65Criterion, sbuyc65P, sbuyc65Day,
          sc65CriterionTime, itemsTotalTurnoverValue, trustedItemsLendBalanceRatio, junkyCompaniesRatio);

        return mid;
      }
      catch (Exception ex)
      {
        throw new ConfigurationErrorsException("急騰直前買い2の条件を読み込めませんでした。", ex);
      }
    }


    /// <summary>
    /// Reads the UnqualifiedCondition section, which does not depend on the mode. All four elements
    /// and all their attributes are required and are parsed directly with no defaults, so any
    /// omission throws, and none of it is wrapped in ConfigurationErrorsException.
    /// </summary>
    private UnqualifiedCondition GetFillUnqualified(XmlElement root, XmlNamespaceManager nsmng)
    {

      XmlNode target = root.SelectSingleNode("inv:UnqualifiedCondition", nsmng);
      XmlNode child = target.SelectSingleNode("inv:PriceCondition", nsmng);

      // Use is lowercased before parsing, so "True" and "TRUE" are accepted. Days and ZeroDays
      // must be integers.
      UnqualifiedPriceCondition price_cond = new UnqualifiedPriceCondition(
        XmlConvert.ToBoolean(child.Attributes["Use"].Value.ToLower()),
        XmlConvert.ToInt32(child.Attributes["Days"].Value),
        XmlConvert.ToInt32(child.Attributes["ZeroDays"].Value));

      child = target.SelectSingleNode("inv:FluctuationCondition", nsmng);

      UnqualifiedFluctuationCondition flucCondition = new UnqualifiedFluctuationCondition(
        XmlConvert.ToBoolean(child.Attributes["Use"].Value.ToLower()),
        XmlConvert.ToInt32(child.Attributes["Days"].Value),
        XmlConvert.ToDouble(child.Attributes["Percent"].Value));

      child = target.SelectSingleNode("inv:VolumeCondition", nsmng);

      // The volume element reads Value as a double, while the fluctuation element reads Percent;
      // each element must carry the attribute its line names.
      UnqualifiedVolumeCondition volCondition = new UnqualifiedVolumeCondition(
        XmlConvert.ToBoolean(child.Attributes["Use"].Value.ToLower()),
        XmlConvert.ToInt32(child.Attributes["Days"].Value),
        XmlConvert.ToDouble(child.Attributes["Value"].Value));

      child = target.SelectSingleNode("inv:LowPriceCondition", nsmng);
      UnqalifiedMinPriceCondition minCondition = new UnqalifiedMinPriceCondition(
        XmlConvert.ToBoolean(child.Attributes["Use"].Value.ToLower()),
        XmlConvert.ToDouble(child.Attributes["Value"].Value));

      // Arguments go price, fluctuation, volume, then minimum price, the same order as the reads.
      UnqualifiedCondition unq = new UnqualifiedCondition(price_cond, flucCondition, volCondition, minCondition);

      return unq;
    }
  }
}

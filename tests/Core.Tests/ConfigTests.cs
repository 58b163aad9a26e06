using System;
using System.IO;
using System.Xml;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Config;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void DataConfigLoadsAndSaves()
    {
        string dir = CoreData.DefaultDir();
        var mng = CoreData.Manager(dir);
        var cfg = mng.GetDataConfig();
        Assert.Equal(25, cfg.MLine.Day);
        Assert.Equal(2, cfg.PriceAvesD.Count);
        cfg.MLine.Day = 30;
        mng.SaveDataConfig(cfg);
        mng.ClearCache();
        Assert.Equal(30, mng.GetDataConfig().MLine.Day);
    }

    [Fact]
    public void ConditionsAreListedLoadedSavedAndDeleted()
    {
        string dir = CoreData.DefaultDir();
        File.Delete(Path.Combine(dir, "標準型.condition"));
        var mng = CoreData.Manager(dir);

        // the standard condition is copied from its template on first use
        var std = mng.GetAnalyzer(null);
        Assert.Equal("標準型", std.Name);
        Assert.True(File.Exists(Path.Combine(dir, "標準型.condition")));

        std.NormalAnalyzer.Condition.SuddenFallSel.Pre.Value = 0.2;
        mng.SaveAnalysisCondition(std, "自分用");
        var list = mng.GetAnalyzers();
        Assert.Equal(2, list.Count);
        var mine = list[list.IndexOf("自分用")];
        Assert.Equal(0.2, mine.NormalAnalyzer.Condition.SuddenFallSel.Pre.Value);

        // the XML-string form the web service exchanges
        var doc = new XmlDocument();
        doc.LoadXml(new DratanorAnalysisConditionXmlWriter().Write(mine));
        Assert.Equal(0.2, new DratanorAnalysisConditionBuilderXML().Build(doc).NormalAnalyzer.Condition.SuddenFallSel.Pre.Value);

        // a read-only condition is not written to a file
        mine.ReadOnly = true;
        Assert.Throws<ArgumentException>(() => mng.SaveAnalysisCondition(mine, "自分用"));

        // removing it from the list deletes its file
        list.Remove(mine);
        Assert.False(File.Exists(Path.Combine(dir, "自分用.condition")));

        // a name with a dot is kept whole in its file name
        mng.SaveAnalysisCondition(std, "自分用1.5");
        Assert.Equal("自分用1.5", CoreData.Manager(dir).GetAnalyzer("自分用1.5").Name);
        File.Delete(Path.Combine(dir, "自分用1.5.condition"));

        File.Delete(Path.Combine(dir, "標準型.condition"));
        File.Delete(Path.Combine(dir, "GoldenAnalysisCondition.config"));
        Assert.Throws<AnalysisConditionNotFoundException>(() => CoreData.Manager(dir).GetAnalyzer(null));
    }
}

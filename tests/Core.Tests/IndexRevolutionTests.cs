/*
 * Saves an index-revolution condition in which only the sudden-fall sell is enabled, then reloads
 * it by name. It builds ten days of extracted rows from a CoreData series that drops on its last
 * day, writes them to XML, and classifies the rows with the reloaded condition. Extract works on
 * the builder's own data set and adds its results there as ExtractedDataEx rows.
 */
using System.IO;
using jp.co.lordario;
using jp.co.lordario.Dratanor.IndexRevolution;
using Xunit;

public class IndexRevolutionTests
{
    static IndexRevolutionCondition SuddenFallOnly(string name)
    {
        // These switched-off, zero-valued parts are shared by every disabled sub-condition; only
        // the sudden-fall sell gets true and a 0.1 second value.
        var di = new DoubleIntCondition(false, 0, 0);
        var d1 = new Double1Condition(false, 0);
        var d2 = new Double2Condition(false, 0, 0);
        return new IndexRevolutionCondition(name,
            new ActiveBuyCondition1(false, "理想買い1", di, d1), new ActiveBuyCondition2(false, "理想買い2", d2, d1),
            new ReverseBuyCondition(false, "返し買い", di, d1), new ReadyToGoCondition(false, "待ち伏せ買い", d1, d1, new NoValueCondition(false)),
            new DefectBuyCondition(false, "欠陥買い", d2, d1, di), new SuddenRiseBuyCondition(false, "投げ買い", d2, d1, d1),
            new SuddenFallSelCondition(true, "投げ売り", di, new Double1Condition(true, 0.1)), new ReverseSelCondition(false, "返し売り", di, d1));
    }

    [Fact]
    public void BuilderRowsAreClassifiedWithAStoredCondition()
    {
        string dir = CoreData.DefaultDir();
        var store = new AnalysisConditionFactoryXml(dir);
        store.Save(SuddenFallOnly("急落"));
        var cond = store.GetCondition("急落");
        // Con2 is the second condition passed to SuddenFallSelCondition, so it holds the 0.1 set
        // above. A name never saved throws FileNotFoundException.
        Assert.Equal(0.1, cond.SuddenFall.Con2.Value);
        Assert.Throws<FileNotFoundException>(() => store.GetCondition("無い"));

        string file = Path.Combine(dir, "ir.xml");
        var builder = new IndexRevolutionXmlDataBuilder(CoreData.Manager(dir).GetDataConfig(), file);
        var data = CoreData.Daily(CoreData.Brand("1301"), CoreData.Days - 1);
        // The span covers indexes 120 to 129, ten weekdays, so ten rows are expected.
        builder.Build(data, new DateSpan(CoreData.Day(CoreData.Days - 10), CoreData.Day(CoreData.Days - 1)));
        Assert.Equal(10, builder.DataSet.ExtractedData.Count);
        builder.Commit();
        Assert.True(File.Exists(file));

        new IndexRevolutionAnalyzer(cond).Extract(builder.DataSet);
        var ex = (IndexRevolutionDataSet.ExtractedDataExRow)builder.DataSet.ExtractedDataEx.Rows[0];
        // Of those ten rows, only the drop day at index 129 qualifies.
        Assert.Equal(1, builder.DataSet.ExtractedDataEx.Count);
        Assert.Equal(CoreData.Day(CoreData.Days - 1), ex.MarketDate);
        Assert.Equal((int)EnumIndexRevolutionAnalysisType.SuddenFallSel, ex.Category);
    }
}

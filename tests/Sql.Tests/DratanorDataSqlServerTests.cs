/*
 * Exercises the extracted-data and index-revolution data classes against the database shared by
 * the sql collection. The remote manager test reads rows seeded for three fixed days and shows
 * that its Delete leaves them in place; the other tests write rows on later days, so the seeded
 * data other tests read stays as it was. Ids flattens a data set to its brand IDs in row order for
 * comparison.
 */
using System;
using System.Linq;
using jp.co.lordario;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Data.SqlServer;
using jp.co.lordario.Dratanor.Data.SqlServer.Remoting;
using jp.co.lordario.Dratanor.IndexRevolution;
using Xunit;

namespace Sql.Tests
{
	/// <summary>Dratanor.Data.SqlServer over a real connection to the stand-in.</summary>
	[Collection("sql")]
	public class DratanorDataSqlServerTests
	{
		/// <summary>
		/// The seeded days holding extracted data, in ascending order.
		/// </summary>
		static readonly DateTime D9 = new DateTime(2026, 12, 9), D10 = new DateTime(2026, 12, 10), D11 = new DateTime(2026, 12, 11);
		readonly StandIn _db;
		public DratanorDataSqlServerTests(StandIn db) { _db = db; }

		[Fact]
		public void RemoteFrontReadsVersion2ExtractedDataAndChangesNothing()
		{
			RemoteExtractedDataManager m = new RemoteExtractedDataManager();
			Assert.Equal(new[] { D9, D10, D11 }, m.GetDateList());
			// With a count of 2 only the latest two days come back, still in ascending order.
			Assert.Equal(new[] { D10, D11 }, m.GetDateList(2));
			DratanorExtractedDataSet ds = m.GetExtractedDataSet(new DateSpan(D11, D11));
			Assert.Equal(new[] { "7203A", "9984A" }, ds.ExtractData.Cast<DratanorExtractedDataSet.ExtractDataRow>().Select(r => r.BrandID));
			DratanorExtractedDataSet.ExtractDataRow row = (DratanorExtractedDataSet.ExtractDataRow)ds.ExtractData.Rows[0];
			Assert.Equal("トヨタ", row.BrandName);
			Assert.Equal(2911, row.ClosePrice);
			// Delete through the remote front leaves all three days listed, so this read-only path
			// changes nothing.
			m.Delete(new DateSpan(D9, D11));
			Assert.Equal(3, m.GetDateList().Length);
		}

		[Fact]
		public void ExtractedDataMangerWritesReadsAndDeletes()
		{
			DateTime d14 = new DateTime(2026, 12, 14), d15 = new DateTime(2026, 12, 15);
			ExtractedDataManger m = new ExtractedDataManger(_db.Connect(), 3);
			DratanorExtractedDataSet ds = new DratanorExtractedDataSet();
			ds.ExtractData.AddExtractDataRow(d14, "6501", "6501A", "A", "東証一部", "日立", 1, "買い", 3900, 2000000, 1.5, 4, -1, 0.5, -1, -2, 10, 8, "K1", "条件1");
			DratanorExtractedDataSet.ExtractDataRow sony = ds.ExtractData.AddExtractDataRow(d14, "6758", "6758A", "A", "東証一部", "ソニー", 1, "買い", 3300, 2500000, 0.5, 2, -1, 0.5, -1, -2, 10, 8, "K1", "条件1");
			ds.ExtractData.AddExtractDataRow(d15, "6758", "6758A", "A", "東証一部", "ソニー", 1, "買い", 3350, 2600000, 1.5, 3, -1, 0.5, -1, -2, 10, 8, "K1", "条件1");
			m.UpdateExtractedDataSet(ds);
			// The data set is saved twice with one row changed in between; the second save updates
			// that row rather than adding another, so d14 still has two rows and the close price
			// read back is 3310.
			sony.ClosePrice = 3310;
			m.UpdateExtractedDataSet(ds);
			Assert.Equal(new[] { d14, d15 }, m.GetDateList());
			DratanorExtractedDataSet got = m.GetExtractedDataSet(new DateSpan(d14, d14));
			Assert.Equal(new[] { 3900.0, 3310.0 }, got.ExtractData.Cast<DratanorExtractedDataSet.ExtractDataRow>().Select(r => r.ClosePrice));
			// Deleting a one-day span removes that day's rows only; d15 stays.
			m.Delete(new DateSpan(d14, d14));
			Assert.Equal(new[] { d15 }, m.GetDateList());
		}

		[Fact]
		public void IndexRevolutionDataManagerPagesAndWritesIndexRows()
		{
			IndexRevolutionDataManager m = new IndexRevolutionDataManager(_db.Connect());
			// Only the first three dates are checked, since the list can also hold later dates
			// written by tests.
			Assert.Equal(new[] { D9, D10, D11 }, m.GetDateList().Take(3));
			// Twenty-one index rows over the three seeded days.
			Assert.Equal(21, m.GetDataSet(new DateSpan(D9, D11)).ExtractedData.Count);
			// From code 4000 onward, at most three brands, across markets.
			Assert.Equal(new[] { "4502A", "6501A", "6758A" }, Ids(m.GetDataSet(D11, "4000", 3)));
			// The overload with a market code keeps that market only: from 1000, market B has just
			// 3003B, although five were allowed.
			Assert.Equal(new[] { "3003B" }, Ids(m.GetDataSet(D11, "1000", "B", 5)));
			Assert.Equal(-8.0, ((IndexRevolutionDataSet.ExtractedDataRow)m.GetDataSet(D11, "4502A").ExtractedData.Rows[0]).MRnF);
			// GetNextDataSet starts after the given code, so 6501 itself is left out.
			Assert.Equal(new[] { "6758A", "7203A" }, Ids(m.GetNextDataSet(D11, "6501", 2)));
			// GetPrevDataSet returns the earlier brands nearest first: 4502A before 3003B.
			Assert.Equal(new[] { "4502A", "3003B" }, Ids(m.GetPrevDataSet(D11, "6501", 2)));
			// Fewer rows than the count come back when the list runs out: market A has only 1332A
			// before 3003.
			Assert.Equal(new[] { "1332A" }, Ids(m.GetPrevDataSet(D11, "3003", "A", 5)));

			DateTime d16 = new DateTime(2026, 12, 16);
			IndexRevolutionDataSet ds = new IndexRevolutionDataSet();
			ds.ExtractedData.AddExtractedDataRow(d16, "7203A", "7203", "トヨタ", "A", "東証一部", 2950, 1.2, 1800000, 1.1, -1, 0.5, 1, 3, 0.5, 1, 5, 4, 4, 3, 10, 0.1, 1, -1, 2);
			// UpdateDataSet returns the number of rows written, here the one row for d16.
			Assert.Equal(1, m.UpdateDataSet(ds));
			Assert.Equal(new[] { "7203A" }, Ids(m.GetDataSet(d16, "7203", 1)));
		}

		[Fact]
		public void IndexRevolutionAnalyzerSqlExtractsMatchingRows()
		{
			// Only the first active-buy rule is enabled, with its own thresholds; every other rule
			// is built with its default constructor.
			IndexRevolutionCondition cond = new IndexRevolutionCondition("大底",
				new ActiveBuyCondition1(true, "大底逆張り買い1", new DoubleIntCondition(true, 5.0, 10), new Double1Condition(true, 5.0)),
				new ActiveBuyCondition2(), new ReverseBuyCondition(), new ReadyToGoCondition(), new DefectBuyCondition(),
				new SuddenRiseBuyCondition(), new SuddenFallSelCondition(), new ReverseSelCondition());
			// Over the three seeded days only 4502A passes; its ExtractedDataEx row records which
			// rule matched and the condition name.
			IndexRevolutionDataSet ds = new IndexRevolutionAnalyzerSql(cond, _db.Connect()).Extract(new DateSpan(D9, D11));
			Assert.Equal(new[] { "4502A" }, Ids(ds));
			IndexRevolutionDataSet.ExtractedDataExRow ex = (IndexRevolutionDataSet.ExtractedDataExRow)ds.ExtractedDataEx.Rows[0];
			Assert.Equal((int)EnumIndexRevolutionAnalysisType.ActiveBuy1, ex.Category);
			Assert.Equal("大底", ex.ConditionName);
			// The same span restricted to Index brands yields no rows.
			Assert.Empty(Ids(new IndexRevolutionAnalyzerSql(cond, _db.Connect()).Extract(new DateSpan(D9, D11), BrandAttribute.Index)));
		}

		static string[] Ids(IndexRevolutionDataSet ds)
		{
			return ds.ExtractedData.Cast<IndexRevolutionDataSet.ExtractedDataRow>().Select(r => r.BrandID).ToArray();
		}
	}
}

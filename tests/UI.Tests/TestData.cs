/*
 * Writes small market and brand XML files to a fresh temp folder and loads them into shared
 * dictionaries once, in the static constructor. Daily builds synthetic weekday records for brand
 * 7203 from those dictionaries. OnDialog arms a timer that finds a modal dialog once it opens and
 * acts on it, and PumpUntil pumps messages so such timers and other queued work can run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.Xml;
using Xunit;

// The WinForms tests share the one X display and open modal dialogs: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UI.Tests
{
    /// <summary>Small XML dictionaries read by Stock.Data.Xml, stock data, and helpers for modal dialogs.</summary>
    static class TestData
    {
        const string Markets = "<MarketDictionary><Market Code='T1' Name='東証1部'/><Market Code='OS' Name='大証'/></MarketDictionary>";
        const string BrandFmt = "<Brand Code='{0}' SymbolName='{1}' CompanyName='{1}' Kana='' Url='' PriceUnit='1' VolumeUnit='100' Attribute='{2}' UpdateTime='2024-01-01T00:00:00'>{3}</Brand>";

        public static MarketDictionary MarketDic;
        public static BrandDictionary BrandDic;

        static TestData()
        {
            // The GUID-named folder keeps repeated runs from reading each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // {0} is the brand code, so "7201" gives BrandID 7201T1.
            string t1 = "<Item BrandID='{0}T1' MarketCode='T1'/>";
            // 7267 is listed on both markets and 9984 only on OS, so tests get brands with one or
            // two listings.
            string brands = "<BrandDictionary>"
                + string.Format(BrandFmt, "1001", "日経平均", 0x20, "<Item BrandID='1001A' MarketCode='T1'/>")
                + string.Format(BrandFmt, "7201", "日産自動車", 0, string.Format(t1, "7201"))
                + string.Format(BrandFmt, "7203", "トヨタ自動車", 0, string.Format(t1, "7203"))
                + string.Format(BrandFmt, "7267", "本田技研工業", 0, string.Format(t1, "7267") + "<Item BrandID='7267OS' MarketCode='OS'/>")
                + string.Format(BrandFmt, "9984", "ソフトバンク", 0x40, "<Item BrandID='9984OS' MarketCode='OS'/>")
                + "</BrandDictionary>";
            File.WriteAllText(Path.Combine(dir, "market.xml"), Markets);
            File.WriteAllText(Path.Combine(dir, "brand.xml"), brands);
            MarketDic = new MarketDictionary(Path.Combine(dir, "market.xml"));
            // The brand dictionary takes the market dictionary, so markets must load first.
            BrandDic = new BrandDictionary(Path.Combine(dir, "brand.xml"), MarketDic);
        }

        /// <summary>Daily data of 7203 from 2024/01/04, one record a weekday, close 1000, 1010, ...</summary>
        public static StockData Daily(int count)
        {
            IStockRecord[] recs = new IStockRecord[count];
            DateTime d = new DateTime(2024, 1, 4);
            // Friday steps 3 days to Monday, and other days step 1. From Thursday 2024/01/04,
            // i=0..4 give the 4th, 5th, 8th, 9th and 10th.
            for (int i = 0; i < count; i++, d = d.AddDays(d.DayOfWeek == DayOfWeek.Friday ? 3 : 1))
            {
                double c = 1000 + i * 10;
                // For i=2, c is 1020, giving 1015, 1040, 1000, 1020 and volume 10002.
                recs[i] = new StockRecord(d, c - 5, c + 20, c - 20, c, 10000 + i, 1, EnumCapitalMoveFlag.None, true);
            }
            // Takes the first match for 7203.
            Brand b = BrandDic.FindByCode("7203")[0];
            return new StockData(new StockRecordArrayReader(b, EnumStockDataType.Day, recs), false, false);
        }

        /// <summary>Runs act on the next open form of type T (a modal dialog) from a timer of this thread.</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            OnDialog<T>(act, f => true);
        }

        public static void OnDialog<T>(Action<T> act, Func<Form, bool> which) where T : Form
        {
            // This Forms timer ticks on this thread's message loop, so it fires inside a modal
            // loop. Call OnDialog before the code that shows the dialog.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible && which(f))
                    {
                        // Stopping first keeps later ticks from acting again on this dialog or on
                        // one that act opens.
                        t.Stop();
                        t.Dispose();
                        act((T)f);
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>Pumps this thread's messages until done() or 10 seconds.</summary>
        public static void PumpUntil(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // After 10 seconds it returns without error, so callers must check the result
            // themselves.
            while (!done() && sw.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}

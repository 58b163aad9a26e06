// SQL Server stand-in: the in-memory tables, their seed files and the generator of the stock rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SqlServerStandIn
{
	/// <summary>A column: name and type (s nvarchar, i int, f float, d datetime).</summary>
	class Col
	{
		public string Name;
		public char Type;
		public Col(string name, char type) { Name = name; Type = type; }
	}

	class ResultSet
	{
		public Col[] Cols;
		public List<object[]> Rows = new List<object[]>();
		public ResultSet(Col[] cols) { Cols = cols; }

		public int Ix(string name)
		{
			for(int i = 0; i < Cols.Length; i++)
				if(string.Equals(Cols[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new SqlError(207, "Invalid column name '" + name + "'.");
		}
	}

	class SqlError : Exception
	{
		public int Number;
		public SqlError(int number, string message) : base(message) { Number = number; }
	}

	class Table : ResultSet
	{
		public string Name;
		public Table(string name, string spec)
			: base(spec.Split(' ').Select(c => new Col(c.Substring(0, c.Length - 2), c[c.Length - 1])).ToArray())
		{
			Name = name;
		}

		/// <summary>A value in the column's own type; null and missing values become the type's default.</summary>
		public static object Coerce(char type, object v)
		{
			if(v is string && type != 's')
				v = Parse(type, (string)v);
			switch(type)
			{
				case 's': return v == null ? "" : v.ToString().TrimEnd(' ');
				case 'i': return v == null ? 0 : Convert.ToInt32(v);
				case 'f': return v == null ? 0.0 : Convert.ToDouble(v);
				default: return v == null ? new DateTime(1900, 1, 1) : Convert.ToDateTime(v);
			}
		}

		static object Parse(char type, string s)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			switch(type)
			{
				case 'i': return int.Parse(s, c);
				case 'f': return double.Parse(s, c);
				default: return DateTime.Parse(s, c);
			}
		}

		/// <summary>A row whose columns are taken by name from <paramref name="values"/>.</summary>
		public object[] NewRow(Func<string, object> values)
		{
			return Cols.Select(c => Coerce(c.Type, values(c.Name))).ToArray();
		}

		/// <summary>Replaces the row with the same key columns, or adds it. Returns 1, the rows written.</summary>
		public int Upsert(object[] row, params string[] keys)
		{
			int[] ix = keys.Select(Ix).ToArray();
			int at = Rows.FindIndex(r => ix.All(i => Equals(r[i], row[i])));
			if(at >= 0)
				Rows[at] = row;
			else
				Rows.Add(row);
			return 1;
		}
	}

	/// <summary>The databases' tables, loaded from data/*.tsv; DayStock comes from data/prices.tsv.</summary>
	class Db
	{
		const string Stock = "brandID:s marketDate:d openPrice:f highPrice:f lowPrice:f closePrice:f volume:f adjust:f flag:i";
		public readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);

		public Db()
		{
			Add("MarketDictionary", "marketCode:s marketName:s");
			Add("BrandDictionary", "code:s symbolName:s companyName:s kana:s url:s priceUnit:f volumeUnit:f lastUpdateTime:d attribute:i");
			Add("BrandIDDictionary", "brandID:s code:s marketCode:s lastUpdateTime:d deleted:i");
			Add("DayStock", Stock);
			Add("WeekStock", Stock);
			Add("MonthStock", Stock);
			Add("DratanorExtractedData", "version:i marketDate:d analysisKey:s analysisName:s brandID:s brandCode:s brandName:s marketCode:s marketName:s analysisResult:i analysisResultName:s closePrice:f beforeRate:f volume:f mLineDays:i mRnF:f gFluc:f mDiss:f lDiss:f sBrisk:f mBrisk:f");
			Add("IndexData", "marketDate:d brandID:s brandCode:s brandName:s marketCode:s marketName:s closePrice:f beforeRate:f volume:f volumeRate:f beforeHighRate:f beforeLowRate:f mTrend:i mLineDays:i mRnF:f gFluc:f sBrisk:f mBrisk:f beforeSBrisk:f beforeMBrisk:f maxMBrisk:f mBriskReduce:f mDiss:f lDiss:f brandAttribute:i");
		}

		void Add(string name, string spec)
		{
			Tables.Add(name, new Table(name, spec));
		}

		public Table T(string name)
		{
			Table t;
			if(!Tables.TryGetValue(name, out t))
				throw new SqlError(208, "Invalid object name '" + name + "'.");
			return t;
		}

		/// <summary>Table of a stock data type letter D, W or M.</summary>
		public Table Stocks(string letter)
		{
			switch(letter.Trim().ToUpperInvariant())
			{
				case "D": return T("DayStock");
				case "W": return T("WeekStock");
				case "M": return T("MonthStock");
			}
			throw new SqlError(50000, "Unknown data type '" + letter + "'.");
		}

		/// <summary>Reads every seed file of <paramref name="dir"/>: a header line of column names, then tab-separated rows.</summary>
		public void Load(string dir)
		{
			foreach(Table t in Tables.Values)
			{
				string file = Path.Combine(dir, t.Name + ".tsv");
				if(File.Exists(file))
				{
					foreach(Dictionary<string, object> r in ReadTsv(file))
						t.Rows.Add(t.NewRow(n => r.ContainsKey(n) ? r[n] : null));
				}
			}
			Generate(ReadTsv(Path.Combine(dir, "prices.tsv")), ReadTsv(Path.Combine(dir, "calendar.tsv")).First());
		}

		static List<Dictionary<string, object>> ReadTsv(string file)
		{
			string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#').ToArray();
			string[] head = lines[0].Split('\t');
			return lines.Skip(1).Select(l =>
			{
				string[] v = l.Split('\t');
				Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				for(int i = 0; i < head.Length && i < v.Length; i++)
					d[head[i]] = v[i];
				return d;
			}).ToList();
		}

		/// <summary>
		/// Daily rows of each brand of prices.tsv on every trading day of the calendar (weekdays
		/// except the closed month-days), a random walk from the brand's seed; then the weekly and
		/// monthly rows built from them (first open, highest high, lowest low, last close, summed
		/// volume, multiplied adjust, dated the last day of the week or month).
		/// </summary>
		void Generate(List<Dictionary<string, object>> prices, Dictionary<string, object> cal)
		{
			DateTime start = Convert.ToDateTime(cal["start"], CultureInfo.InvariantCulture);
			DateTime end = Convert.ToDateTime(cal["end"], CultureInfo.InvariantCulture);
			string[] closed = ((string)cal["closed"]).Split(',');
			List<DateTime> days = new List<DateTime>();
			for(DateTime d = start; d <= end; d = d.AddDays(1))
			{
				if(d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday
					&& !closed.Contains(d.ToString("MM-dd")))
					days.Add(d);
			}
			Table day = T("DayStock");
			foreach(Dictionary<string, object> p in prices)
			{
				string id = (string)p["brandID"];
				double vol = double.Parse((string)p["volatility"], CultureInfo.InvariantCulture);
				double baseVolume = double.Parse((string)p["volume"], CultureInfo.InvariantCulture);
				int decimals = int.Parse((string)p["decimals"]);
				double close = double.Parse((string)p["startPrice"], CultureInfo.InvariantCulture);
				Random rnd = new Random(int.Parse((string)p["seed"]));
				foreach(DateTime d in days)
				{
					double open = Math.Round(close * (1 + vol * (rnd.NextDouble() - 0.5) / 2), decimals);
					double c = Math.Round(close * (1 + vol * (rnd.NextDouble() - 0.5)), decimals);
					double high = Math.Round(Math.Max(open, c) * (1 + vol * rnd.NextDouble() / 2), decimals);
					double low = Math.Round(Math.Min(open, c) * (1 - vol * rnd.NextDouble() / 2), decimals);
					double v = Math.Round(baseVolume * (0.5 + rnd.NextDouble()));
					day.Rows.Add(new object[] { id, d, open, high, low, c, v, 1.0, 0 });
					close = c;
				}
			}
			Build(day, T("WeekStock"), d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7)));
			Build(day, T("MonthStock"), d => new DateTime(d.Year, d.Month, 1));
		}

		static void Build(Table src, Table dst, Func<DateTime, DateTime> period)
		{
			foreach(var g in src.Rows.GroupBy(r => new { id = (string)r[0], p = period((DateTime)r[1]) }))
			{
				object[][] rs = g.OrderBy(r => (DateTime)r[1]).ToArray();
				dst.Rows.Add(new object[] {
					g.Key.id, rs.Last()[1], rs[0][2], rs.Max(r => (double)r[3]), rs.Min(r => (double)r[4]),
					rs.Last()[5], rs.Sum(r => (double)r[6]), rs.Aggregate(1.0, (a, r) => a * (double)r[7]),
					rs.Aggregate(0, (a, r) => a | (int)r[8]) });
			}
		}
	}
}

// SQL Server stand-in: the stored procedures of the stock and screening databases and the few plain
// statements (select * / update / delete with a where of and-ed comparisons), all computed from the tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	/// <summary>What a statement gives back: result sets and, for a write, the count of rows.</summary>
	class Result
	{
		public List<ResultSet> Sets = new List<ResultSet>();
		public int Count = -1;
		public Result() { }
		public Result(ResultSet rs) { Sets.Add(rs); }
		public Result(int count) { Count = count; }
	}

	/// <summary>Parameter values by name (without '@', any case); a missing one is error 201.</summary>
	class Args : Dictionary<string, object>
	{
		public string Proc;
		public Args() : base(StringComparer.OrdinalIgnoreCase) { }

		public object V(string name)
		{
			object v;
			if(!TryGetValue(name, out v))
				throw new SqlError(201, string.Format("Procedure or function '{0}' expects parameter '@{1}', which was not supplied.", Proc, name));
			return v;
		}
		public string S(string name) { return (string)Table.Coerce('s', V(name)); }
		public int I(string name) { return (int)Table.Coerce('i', V(name)); }
		public DateTime D(string name) { return (DateTime)Table.Coerce('d', V(name)); }
		/// <summary>A parameter with a NULL default: null when not supplied.</summary>
		public string Opt(string name) { object v; return TryGetValue(name, out v) && v != null ? S(name) : null; }
	}

	class Procedures
	{
		class Proc
		{
			public string[] Params;
			public Func<Args, Result> Run;
		}

		readonly Db _db;
		readonly Dictionary<string, Proc> _procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
		static readonly Col[] BrandCols = Cols("code:s companyName:s symbolName:s marketCode:s marketName:s brandID:s kana:s url:s priceUnit:f volumeUnit:f lastUpdateTime:d attribute:i");
		const string ExCols = "marketDate analysisKey analysisName brandID brandCode brandName marketCode marketName analysisResult analysisResultName closePrice beforeRate volume mLineDays mRnF gFluc mDiss lDiss sBrisk mBrisk";

		static Col[] Cols(string spec)
		{
			return new Table("", spec).Cols;
		}

		public Procedures(Db db)
		{
			_db = db;
			// Stock database: brands, stock data.
			Add("SelectBrandByBrandID", "id", a => Brands(r => r.id == a.S("id"), true));
			Add("SelectBrandByCodeAndMarket", "code marketCode marketName", a => Brands(r => r.code == a.S("code")
				&& (r.market == a.S("marketCode") || a.S("marketCode") == "" && r.marketName == a.S("marketName"))));
			Add("SelectBrandByCode", "code", a => Brands(r => r.code == a.S("code")));
			Add("SelectBrandByName", "name exactly", a => Brands(r => a.I("exactly") != 0
				? r.symbol == a.S("name") || r.company == a.S("name")
				: r.symbol.Contains(a.S("name")) || r.company.Contains(a.S("name"))));
			Add("SelectByCodeOrName", "key", a => Brands(r => r.code.Contains(a.S("key")) || r.symbol.Contains(a.S("key")) || r.company.Contains(a.S("key"))));
			Add("SelectNextBrandByCode", "code", a => NextCode(a.S("code"), false));
			Add("SelectPrevBrandByCode", "code", a => NextCode(a.S("code"), true));
			Add("SelectBrandByMarketCode", "marketCode", a => Brands(r => a.Opt("marketCode") == null || r.market == a.S("marketCode")));
			Add("SelectBrandByAttribute", "attribute", a => Brands(r => (r.attribute & a.I("attribute")) != 0));
			Add("AddBrand", "code symbolName companyName kana url priceUnit volumeUnit lastUpdateTime attribute", a => Insert("BrandDictionary", a, "code"));
			Add("AddBrandID", "code marketCode brandID lastUpdateTime", a => Insert("BrandIDDictionary", a, "brandID"));
			Add("UpdateBrandDictionary", "code companyName symbolName kana url priceUnit volumeUnit lastUpdateTime attribute", a => Update("BrandDictionary", a, "code"));
			Add("UpdateBrandIDDictionary", "brandID marketCode lastUpdateTime", a => Update("BrandIDDictionary", a, "brandID"));
			Add("SelectStockData", "brandID dataType startDate endDate", a => Select(_db.Stocks(a.S("dataType")),
				r => (string)r[0] == a.S("brandID") && (DateTime)r[1] >= a.D("startDate") && (DateTime)r[1] <= a.D("endDate"), r => r[1]));
			Add("GetLastDate", "dataType", a => LastDate(_db.Stocks(a.S("dataType"))));
			Add("UpdateStockRecord", "dataType brandID marketDate openPrice highPrice lowPrice closePrice volume adjust flag", a =>
			{
				Table t = _db.Stocks(a.S("dataType"));
				return new Result(t.Upsert(t.NewRow(a.V), "brandID", "marketDate"));
			});
			Add("GetADayStockRecordList", "dataType marketDate", a => DayRecords(a, null));
			Add("GetADayStockRecord", "dataType marketDate brandID", a => DayRecords(a, a.S("brandID")));
			// Screening database: extracted data, index data.
			Add("GetDratanorExtractedDataBySpan", "startDate lastDate version", a => Select(Extracted(a), ExCols,
				r => InSpan(r[1], a, "startDate", "lastDate"), r => r[1], r => r[4]));
			Add("GetDratanorExtractedDataDateList", "version", a => DateList(Extracted(a).Rows.Select(r => r[1])));
			Add("DeleteExtractedData", "startDate endDate version", a => new Result(_db.T("DratanorExtractedData").Rows.RemoveAll(
				r => (int)r[0] == a.I("version") && InSpan(r[1], a, "startDate", "endDate"))));
			Add("AddDratanorExtractedItem", "version " + ExCols, a =>
			{
				Table t = _db.T("DratanorExtractedData");
				return new Result(t.Upsert(t.NewRow(a.V), "version", "marketDate", "brandID", "analysisKey"));
			});
			Add("GetIndexDataBySpan", "startDate lastDate", a => Select(_db.T("IndexData"), r => InSpan(r[0], a, "startDate", "lastDate"), r => r[0], r => r[2]));
			Add("AddIndexData", string.Join(" ", _db.T("IndexData").Cols.Select(c => c.Name)), a =>
			{
				Table t = _db.T("IndexData");
				return new Result(t.Upsert(t.NewRow(a.V), "marketDate", "brandID"));
			});
			Add("GetIndexDataByDateAndBrand", "marketDate startBrandCode maxCount marketCode", a =>
				IndexRows(a, r => string.CompareOrdinal((string)r[2], a.S("startBrandCode")) >= 0, false, a.I("maxCount")));
			Add("GetSingleIndexRevolutionData", "marketDate brandID", a => IndexRows(a, r => (string)r[1] == a.S("brandID"), false, int.MaxValue));
			Add("GetIndexDataDateList", "", a => DateList(_db.T("IndexData").Rows.Select(r => r[0])));
			Add("GetNextOrPrevIndexData", "marketDate currentBrandCode nextOrPrev marketCode", a =>
			{
				int sign = a.S("nextOrPrev") == "p" ? -1 : 1;
				return IndexRows(a, r => sign * string.CompareOrdinal((string)r[2], a.S("currentBrandCode")) > 0, sign < 0, int.MaxValue);
			});
		}

		void Add(string name, string parameters, Func<Args, Result> run)
		{
			_procs.Add(name, new Proc { Params = parameters.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), Run = run });
		}

		/// <summary>Runs a procedure with named arguments, or with positional ones (keys "#0", "#1"...).</summary>
		public Result Call(string name, Args args)
		{
			Proc p;
			name = name.Replace("[", "").Replace("]", "");
			if(name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
				name = name.Substring(4);
			if(!_procs.TryGetValue(name, out p))
				throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
			Args named = new Args { Proc = name };
			foreach(KeyValuePair<string, object> kv in args)
			{
				int pos;
				string key = kv.Key.TrimStart('@');
				if(key.StartsWith("#") && int.TryParse(key.Substring(1), out pos))
				{
					if(pos >= p.Params.Length)
						throw new SqlError(8144, "Procedure or function " + name + " has too many arguments specified.");
					key = p.Params[pos];
				}
				named[key] = kv.Value;
			}
			// Any named argument that the procedure does not list is passed on and then ignored,
			// whereas SQL Server rejects a parameter name the procedure does not declare.
			return p.Run(named);
		}

		#region brands
		class BrandRow
		{
			public string id, code, market, marketName, symbol, company;
			public int attribute;
			public bool deleted;
			public object[] Row;
		}

		/// <summary>BRANDROWs of BrandIDDictionary joined with BrandDictionary and MarketDictionary, by code and market.</summary>
		IEnumerable<BrandRow> BrandRows()
		{
			Table ids = _db.T("BrandIDDictionary"), brands = _db.T("BrandDictionary"), markets = _db.T("MarketDictionary");
			return from i in ids.Rows
				join b in brands.Rows on (string)i[1] equals (string)b[0]
				join m in markets.Rows on (string)i[2] equals (string)m[0]
				orderby (string)b[0], (string)m[0]
				select new BrandRow {
					id = (string)i[0], code = (string)b[0], market = (string)m[0], marketName = (string)m[1],
					symbol = (string)b[1], company = (string)b[2], attribute = (int)b[8], deleted = (int)i[4] != 0,
					Row = new object[] { b[0], b[2], b[1], m[0], m[1], i[0], b[3], b[4], b[5], b[6], b[7], b[8] } };
		}

		/// <summary>The matching brands; a deleted brand ID is found only by its ID.</summary>
		Result Brands(Func<BrandRow, bool> where, bool withDeleted = false)
		{
			ResultSet rs = new ResultSet(BrandCols);
			rs.Rows.AddRange(BrandRows().Where(r => (withDeleted || !r.deleted) && where(r)).Select(r => r.Row));
			return new Result(rs);
		}

		/// <summary>Every market row of the next code after <paramref name="code"/> ("" → the first), or of the previous one ("" → the last).</summary>
		Result NextCode(string code, bool prev)
		{
			IEnumerable<string> codes = BrandRows().Where(r => !r.deleted).Select(r => r.code).Distinct();
			string found = prev
				? codes.LastOrDefault(c => code == "" || string.CompareOrdinal(c, code) < 0)
				: codes.FirstOrDefault(c => string.CompareOrdinal(c, code) > 0);
			return Brands(r => r.code == found);
		}

		Result Insert(string table, Args a, string key)
		{
			Table t = _db.T(table);
			object[] row = t.NewRow(n => a.ContainsKey(n) ? a[n] : null);
			int k = t.Ix(key);
			// SQL Server's message for this error also names the constraint and the duplicate key
			// value; here it names only the table.
			if(t.Rows.Any(r => Equals(r[k], row[k])))
				throw new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object 'dbo." + table + "'.");
			t.Rows.Add(row);
			return new Result(1);
		}

		/// <summary>Sets every given column of the rows whose key equals the key argument.</summary>
		Result Update(string table, Args a, string key)
		{
			Table t = _db.T(table);
			int k = t.Ix(key), n = 0;
			foreach(object[] r in t.Rows.Where(r => Equals(r[k], a.S(key))))
			{
				foreach(KeyValuePair<string, object> kv in a)
					r[t.Ix(kv.Key)] = Table.Coerce(t.Cols[t.Ix(kv.Key)].Type, kv.Value);
				n++;
			}
			return new Result(n);
		}
		#endregion

		#region stock and screening data
		static Result Select(ResultSet t, Func<object[], bool> where, params Func<object[], object>[] order)
		{
			return Select(t, null, where, order);
		}

		/// <summary>The rows of <paramref name="t"/> that match, sorted, with the named columns only (all when null).</summary>
		static Result Select(ResultSet t, string columns, Func<object[], bool> where, params Func<object[], object>[] order)
		{
			int[] ix = columns == null ? Enumerable.Range(0, t.Cols.Length).ToArray() : columns.Split(' ').Select(t.Ix).ToArray();
			ResultSet rs = new ResultSet(ix.Select(i => t.Cols[i]).ToArray());
			IEnumerable<object[]> rows = t.Rows.Where(where);
			if(order.Length > 0)
			{
				IOrderedEnumerable<object[]> o = rows.OrderBy(order[0], Comparer.Instance);
				foreach(Func<object[], object> f in order.Skip(1))
					o = o.ThenBy(f, Comparer.Instance);
				rows = o;
			}
			rs.Rows.AddRange(rows.Select(r => ix.Select(i => r[i]).ToArray()));
			return new Result(rs);
		}

		static Result LastDate(Table t)
		{
			ResultSet rs = new ResultSet(Cols("lastDate:d"));
			if(t.Rows.Count > 0)
				rs.Rows.Add(new object[] { t.Rows.Max(r => (DateTime)r[1]) });
			return new Result(rs);
		}

		/// <summary>Each brand's row on one date: code, market code, brand name, then the stock columns.</summary>
		Result DayRecords(Args a, string brandID)
		{
			Table t = _db.Stocks(a.S("dataType"));
			ResultSet rs = new ResultSet(Cols("code:s marketCode:s brandName:s").Concat(t.Cols.Skip(1)).ToArray());
			rs.Rows.AddRange(from r in t.Rows
				where (DateTime)r[1] == a.D("marketDate") && (brandID == null || (string)r[0] == brandID)
				join b in BrandRows() on (string)r[0] equals b.id
				select new object[] { b.code, b.market, b.symbol }.Concat(r.Skip(1)).ToArray());
			return new Result(rs);
		}

		ResultSet Extracted(Args a)
		{
			Table t = _db.T("DratanorExtractedData");
			ResultSet rs = new ResultSet(t.Cols);
			rs.Rows.AddRange(t.Rows.Where(r => (int)r[0] == a.I("version")));
			return rs;
		}

		static bool InSpan(object date, Args a, string start, string end)
		{
			return (DateTime)date >= a.D(start) && (DateTime)date <= a.D(end);
		}

		static Result DateList(IEnumerable<object> dates)
		{
			ResultSet rs = new ResultSet(Cols("marketDate:d"));
			rs.Rows.AddRange(dates.Cast<DateTime>().Distinct().OrderBy(d => d).Select(d => new object[] { d }));
			return new Result(rs);
		}

		/// <summary>Index rows of the date (and market, when given) that match, by code (descending when <paramref name="desc"/>), at most <paramref name="max"/>.</summary>
		Result IndexRows(Args a, Func<object[], bool> where, bool desc, int max)
		{
			string market = a.Opt("marketCode");
			Result res = Select(_db.T("IndexData"), r => (DateTime)r[0] == a.D("marketDate") && (market == null || (string)r[4] == market) && where(r), r => r[2]);
			List<object[]> rows = res.Sets[0].Rows;
			if(desc)
				rows.Reverse();
			if(rows.Count > max)
				rows.RemoveRange(max, rows.Count - max);
			return res;
		}

		class Comparer : IComparer<object>
		{
			public static readonly Comparer Instance = new Comparer();
			public int Compare(object x, object y)
			{
				return x is string ? string.CompareOrdinal((string)x, (string)y) : ((IComparable)x).CompareTo(y);
			}
		}
		#endregion

		#region statement text
		static readonly RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		static readonly Regex ExecRe = new Regex(@"^\s*EXEC(?:UTE)?\s+([\w.\[\]]+)\s*(.*?)\s*;?\s*$", Opts);
		static readonly Regex SelectRe = new Regex(@"^\s*select\s+\*\s+from\s+\[?(\w+)\]?(?:\s+where\s+(.*?))?\s*;?\s*$", Opts);
		static readonly Regex UpdateRe = new Regex(@"^\s*update\s+\[?(\w+)\]?\s+set\s+(\w+)\s*=\s*(@\w+|'[^']*'|-?[\d.]+)(?:\s+where\s+(.*?))?\s*;?\s*$", Opts);
		static readonly Regex DeleteRe = new Regex(@"^\s*delete\s+(?:from\s+)?\[?(\w+)\]?(?:\s+where\s+(.*?))?\s*;?\s*$", Opts);
		static readonly Regex CondRe = new Regex(@"^\s*(\w+)\s*(>=|<=|<>|!=|=|<|>)\s*(@\w+|'[^']*'|-?[\d.]+)\s*$", Opts);

		/// <summary>Runs the text of a batch or of sp_executesql with its named parameters.</summary>
		public Result Execute(string text, Args vars)
		{
			Match m;
			if((m = ExecRe.Match(text)).Success)
			{
				Args args = new Args();
				string[] list = m.Groups[2].Value.Length == 0 ? new string[0] : m.Groups[2].Value.Split(',');
				for(int i = 0; i < list.Length; i++)
					args["#" + i] = Value(list[i].Trim(), vars);
				return Call(m.Groups[1].Value, args);
			}
			if((m = SelectRe.Match(text)).Success)
			{
				Table t = _db.T(m.Groups[1].Value);
				return Select(t, Where(t, m.Groups[2].Value, vars));
			}
			if((m = UpdateRe.Match(text)).Success)
			{
				Table t = _db.T(m.Groups[1].Value);
				int col = t.Ix(m.Groups[2].Value);
				object v = Table.Coerce(t.Cols[col].Type, Value(m.Groups[3].Value, vars));
				List<object[]> rows = t.Rows.Where(Where(t, m.Groups[4].Value, vars)).ToList();
				rows.ForEach(r => r[col] = v);
				return new Result(rows.Count);
			}
			if((m = DeleteRe.Match(text)).Success)
			{
				Table t = _db.T(m.Groups[1].Value);
				Func<object[], bool> w = Where(t, m.Groups[2].Value, vars);
				return new Result(t.Rows.RemoveAll(r => w(r)));
			}
			// Only EXEC, select * with an optional where, a one-column update and a delete are
			// understood; any other text, such as a column list, a join or an insert, gets error
			// 102, where SQL Server would run it.
			throw new SqlError(102, "Incorrect syntax near '" + text.Trim().Split(' ')[0] + "'.");
		}

		/// <summary>A variable's value, or a 'string' or number literal.</summary>
		static object Value(string token, Args vars)
		{
			if(token.StartsWith("@"))
			{
				object v;
				if(!vars.TryGetValue(token.Substring(1), out v))
					throw new SqlError(137, "Must declare the scalar variable \"" + token + "\".");
				return v;
			}
			if(token.StartsWith("'"))
				return token.Substring(1, token.Length - 2);
			if(token.Contains("."))
				return double.Parse(token, CultureInfo.InvariantCulture);
			int n;
			if(int.TryParse(token, out n))
				return n;
			throw new SqlError(102, "Incorrect syntax near '" + token + "'.");
		}

		/// <summary>A where clause of comparisons joined by "and"; a NULL value matches nothing.</summary>
		static Func<object[], bool> Where(Table t, string where, Args vars)
		{
			List<Func<object[], bool>> conds = new List<Func<object[], bool>>();
			if(where.Trim().Length > 0)
			{
				// Conditions are split only on "and". There is no "or", parentheses, "is null",
				// "like" or "in", all of which SQL Server accepts. A condition of any other form
				// is error 102.
				foreach(string c in Regex.Split(where, @"\s+and\s+", RegexOptions.IgnoreCase))
				{
					Match m = CondRe.Match(c);
					if(!m.Success)
						throw new SqlError(102, "Incorrect syntax near '" + c.Trim() + "'.");
					int col = t.Ix(m.Groups[1].Value);
					string op = m.Groups[2].Value;
					object raw = Value(m.Groups[3].Value, vars);
					object v = raw == null ? null : Table.Coerce(t.Cols[col].Type, raw);
					conds.Add(r =>
					{
						if(v == null)
							return false;
						int cmp = Comparer.Instance.Compare(r[col], v);
						switch(op)
						{
							case "=": return cmp == 0;
							case "<": return cmp < 0;
							case ">": return cmp > 0;
							case "<=": return cmp <= 0;
							case ">=": return cmp >= 0;
							default: return cmp != 0;
						}
					});
				}
			}
			return r => conds.All(c => c(r));
		}
		#endregion
	}
}

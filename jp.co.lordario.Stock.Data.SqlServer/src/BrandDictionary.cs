/*
 * Reads and writes brand records in SQL Server through stored procedures and turns each result row
 * into a Brand. Every read goes through CreateBrandArrayFromQueryResult, which opens the shared
 * connection when it is closed and closes it again when the query ends, even on error. The
 * single-result lookups by ID and by code plus market wrap that helper and turn an empty result
 * into null, and the public finders turn null into BrandNotFoundException. UpdateDictionary drives
 * all writes in a set order: new brands, then name changes, market changes and finally deletion
 * flags.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace jp.co.lordario.Stock.Data.SqlServer
{
	/// <summary>
	/// 銘柄辞書情報をSqlServerから取得するための機能を提供します。
	/// </summary>
	public class BrandDictionary : BrandDictionaryBase
	{
		/// <summary>
		/// Holds the one instance handed out by GetInstance; it is set on the first call and not
		/// replaced afterwards.
		/// </summary>
		[Obsolete]
		private static BrandDictionary _instance;
		/// <summary>
		/// Connection shared by every query and update; the class opens and closes it around each
		/// operation but never disposes it, so disposal stays with whoever created it.
		/// </summary>
		private SqlConnection _sqlCon = null;

		/// <summary>
		/// <see cref="BrandDictionary"/>クラスを初期化します。
		/// </summary>
		/// <param name="sqlConn">使用する接続オブジェクト。</param>
		/// <exception cref="ArgumentNullException">
		/// <i>sqlConn</i>がnullです。
		/// </exception>
		public BrandDictionary(SqlConnection sqlConn)
		{
			if(sqlConn == null)
			{
				throw new ArgumentNullException("sqlConn");
			}
			_sqlCon = sqlConn;
		}

		/// <summary>
		/// Opens the connection only when its state is Closed, so a connection that is already open
		/// is used as it is rather than opened twice.
		/// </summary>
		private void OpenSqlConnection()
		{
			if(_sqlCon == null)
			{
				throw new InvalidOperationException("データベース接続オブジェクトが指定されていないため、この操作はできません。");
			}
			if(_sqlCon.State == ConnectionState.Closed)
			{
				_sqlCon.Open();
			}
		}
		
		/// <summary>
		/// Runs query with the given parameters and builds one Brand per row by fixed column
		/// position: columns 3 and 4 form the Market, 8 and 9 are read as double, 10 as DateTime
		/// and 11 as BrandAttribute, the rest as strings. Every stored procedure called through
		/// here must return its columns in this order and with these types, and a NULL in any of
		/// them arrives as DBNull and makes the cast throw. No rows give a zero-length array, never
		/// null.
		/// </summary>
		private Brand[] CreateBrandArrayFromQueryResult(string query, params SqlParameter[] parameters)
		{
			using(SqlCommand cmd = new SqlCommand(query, _sqlCon))
			{
				// When no parameters are passed the params array is empty and nothing is added,
				// which is how GetBrandCollection() calls its procedure without arguments.
				cmd.Parameters.AddRange(parameters);
				OpenSqlConnection();
				try
				{
					// CloseConnection makes closing the reader also close the connection; the
					// outer finally closes it as well, which covers the case where ExecuteReader
					// throws before a reader exists.
					SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					try
					{			
						ArrayList al = new ArrayList(3);
						// One buffer sized to the result's column count is reused for every row,
						// since GetValues overwrites it each time.
						object[] values = new object[reader.FieldCount];
										
						while(reader.Read())
						{
							reader.GetValues(values);
							al.Add(new Brand(
								(string)values[0],
								(string)values[5],
								(string)values[2],
								(string)values[1],							
								new Market(
									(string)values[3],
									(string)values[4]),
								(double)values[8],
								(double)values[9],
								(string)values[6],
								(string)values[7],
								(DateTime)values[10],
								(BrandAttribute)values[11]));
						}
				
						Brand[] brands = new Brand[al.Count];
						al.CopyTo(brands);
						return brands;
					}
					finally
					{
						reader.Close();
					}
				}
				finally
				{
					cmd.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Always throws, with signature placed at the front of the message, so statements after a
		/// call to it are not reached.
		/// </summary>
		private void ThrowBrandNotFoundException(string signature)
		{
			throw new BrandNotFoundException(signature + "に該当する銘柄はありません。");
		}

		/// <summary>
		/// Adds a brand in two independent steps: a dictionary row via AddBrand, only if no brand
		/// with this code exists yet, and then a brand ID row via AddBrandID, only if the code is
		/// not yet registered for b.Market. A brand already known by code but listed on a new
		/// market therefore gets just the second step. b.Market must not be null, because its
		/// MarketCode is read in the second step.
		/// </summary>
		private void AddNewBrand(Brand b)
		{
			if(b == null)
			{
				throw new ArgumentNullException("b");
			}
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _sqlCon;
				cmd.CommandType = CommandType.StoredProcedure;

				// FindByCode opens and closes the connection itself, and throws
				// ArgumentNullException or ArgumentException when b.Code is null or empty, before
				// anything is written.
				Brand[] foundBrands = FindByCode(b.Code);
				if(foundBrands.Length == 0)
				{
					cmd.CommandText = "AddBrand";
					//必須(PK)
					cmd.Parameters.AddWithValue("@code", b.Code);
					//必須(NOT NULL)
					cmd.Parameters.AddWithValue("@symbolName", b.SymbolName);
					//必須(NOT NULL)
					cmd.Parameters.AddWithValue("@companyName", b.CompanyName);
					//kanaはNOT NULLで登録するため、未設定値をNULLではなくstring.Emptyにする。
					cmd.Parameters.AddWithValue("@kana", b.kana ?? string.Empty);
					//urlはNOT NULLで登録するため、未設定値をNULLではなくstring.Emptyにする。
					cmd.Parameters.AddWithValue("@url", b.URL ?? string.Empty);
					//必須
					cmd.Parameters.AddWithValue("@priceUnit", b.PriceUnit);
					//必須
					cmd.Parameters.AddWithValue("@volumeUnit", b.VolumeUnit);
					//必須
					cmd.Parameters.AddWithValue("@lastUpdateTime", b.UpdateTime);
					cmd.Parameters.AddWithValue("@attribute", b.Attribute);
									
					// The lookup above left the connection closed, so it is reopened here just
					// before the insert.
					OpenSqlConnection();
					try
					{
						cmd.ExecuteNonQuery();
					}
					finally
					{
						_sqlCon.Close();
					}
				}

				// Runs after the insert, so a brand added in the first step is still checked for
				// its market-specific ID row.
				Brand foundRecord = FindByCodeAndMarketInternal(b.Code, b.Market);
				if(foundRecord == null)
				{
					// The same command object is reused, so the AddBrand parameters must be
					// removed before the AddBrandID ones are added.
					cmd.Parameters.Clear();
					cmd.CommandText = "AddBrandID";
					cmd.Parameters.AddWithValue("@code", b.Code);
					cmd.Parameters.AddWithValue("@marketCode", b.Market.MarketCode);
					// Keeps the incoming BrandID when no brand has that ID yet; otherwise
					// CreateNewBrandID supplies a fresh one for this code and market. For example,
					// if b.BrandID is already in use, the new row gets the generated ID instead.
					// Both lookups run before OpenSqlConnection below because each one closes the
					// connection when it finishes.
					cmd.Parameters.AddWithValue("@brandID", (FindByIDInternal(b.BrandID) == null)
						? b.BrandID
						: CreateNewBrandID(b.Code, b.Market));
					cmd.Parameters.AddWithValue("@lastUpdateTime", b.UpdateTime);

					
					OpenSqlConnection();
					try
					{
						cmd.ExecuteNonQuery();
					}
					finally
					{
						_sqlCon.Close();
					}
				}
			}
		}
		/// <summary>
		/// Lookup by ID that does not throw on a miss: a null id is sent as an empty string, no
		/// match returns null, and if several rows come back only the first is used.
		/// </summary>
		private Brand FindByIDInternal(string id)
		{
			Brand[] br = CreateBrandArrayFromQueryResult(
				"EXEC SelectBrandByBrandID @id",
				new SqlParameter("@id", id ?? string.Empty));
			return (br.Length > 0) ? br[0] : null;
		}

		/// <summary>
		/// Lookup by code and market that does not throw on a miss: null strings are sent as empty
		/// strings, no match returns null, and only the first row is used. mk itself must not be
		/// null.
		/// </summary>
		private Brand FindByCodeAndMarketInternal(string code, Market mk)
		{
			Brand[] br = CreateBrandArrayFromQueryResult(
				"EXEC SelectBrandByCodeAndMarket @code, @marketCode, @marketName",
				new SqlParameter("@code", code ?? string.Empty),
				new SqlParameter("@marketCode", mk.MarketCode ?? string.Empty),
				new SqlParameter("@marketName", mk.MarketName ?? string.Empty));
			return (br.Length > 0) ? br[0] : null;
		}
		#region IBrandDictionary メンバ

		/// <summary>
		/// 引数で指定した銘柄コードに該当する銘柄を検索します。
		/// </summary>
		/// <param name="code">銘柄コード。完全一致を条件とします。</param>
		/// <returns>
		/// 引数に該当する銘柄<see cref="Brand"/>を配列にして返します。
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <i>code</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>code</i>が長さ０の文字列です。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand[] FindByCode( string code )
		{
			// Null and empty codes are rejected before any database call; a code with no match
			// returns a zero-length array rather than throwing.
			if(code == null)
			{
				throw new ArgumentNullException("code");
			}
			if(code == string.Empty)
			{
				throw new ArgumentException("param is empty", "code");
			}

			// クエリを実行
			Brand[] br = this.CreateBrandArrayFromQueryResult(
				"EXEC SelectBrandByCode @code",
				new SqlParameter("@code", code));
			return br;
		}

		/// <summary>
		/// 銘柄を銘柄コードと市場で検索します。
		/// </summary>
		/// <param name="code">銘柄コード。完全一致を条件とします。</param>
		/// <param name="market">市場</param>
		/// <returns><i>code</i>と<i>market</i>に該当する銘柄</returns>
		/// <exception cref="ArgumentNullException">
		/// <i>code</i>か<i>market</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>code</i>が長さ０の文字列です。
		/// </exception>
		/// <exception cref="BrandNotFoundException">
		/// <i>code</i>と<i>market</i>に該当する銘柄が見つかりませんでした。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand FindByCodeAndMarket(string code, Market market)
		{
			if(code == null)
			{
				throw new ArgumentNullException("code");
			}
			if(code == string.Empty)
			{
				throw new ArgumentException("param is empty", "code");
			}
			if(market == null)
			{
				throw new ArgumentNullException("market");
			}

			Brand br = FindByCodeAndMarketInternal(code, market);
			// The message names the pair as code(market), using Market's own string form.
			if(br == null)
			{
				ThrowBrandNotFoundException(string.Format("{0}({1})", code, market));
			}
			return br;

		}

		/// <summary>
		/// 引数で指定した銘柄IDに該当する銘柄を検索します。
		/// </summary>
		/// <param name="brandID">銘柄ID。完全一致を条件とします。</param>
		/// <returns>引数で指定した銘柄ID(<i>id</i>)に該当する銘柄</returns>
		/// <exception cref="ArgumentNullException">
		/// <i>brandID</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>brandID</i>が長さ０の文字列です。
		/// </exception>
		/// <exception cref="BrandNotFoundException">
		/// <i>brandID</i>に該当する銘柄が見つかりませんでした。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand FindByID(string brandID)
		{
			if(brandID == null)
			{
				throw new ArgumentNullException("brandID");
			}
			if(brandID == string.Empty)
			{
				throw new ArgumentException("param is empty", "brandID");
			}

			Brand br = FindByIDInternal(brandID);
			if(br == null)
			{
				ThrowBrandNotFoundException(brandID);
			}
			return br;
		}

		/// <summary>
		/// 銘柄を銘柄名で検索します。
		/// </summary>
		/// <param name="name">銘柄名。</param>
		/// <param name="exactly">銘柄名が完全一致するかどうか。</param>
		/// <returns>
		/// 名前が<i>name</i>と一致する銘柄の配列。
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <i>name</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>name</i>が長さ０の文字列です。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand[] FindByName(string name, bool exactly)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}
			if(name == string.Empty)
			{
				throw new ArgumentException("param is empty", "name");
			}
			
			Brand[] brands = CreateBrandArrayFromQueryResult(
				"EXEC SelectBrandByName @name,@exactly",
				new SqlParameter("@name", name),
				new SqlParameter("@exactly", (object)((exactly) ? 1 : 0)));
			return brands;
		}

		/// <summary>
		/// 指定した銘柄の次の銘柄を検索します。
		/// </summary>
		/// <param name="currentBrand">検索の基準とする銘柄。
		/// <i>currentBrand</i>がnull参照の場合は、最初の銘柄を検索します。</param>
		/// <returns>
		/// <i>currentBrand</i>の次の銘柄。
		/// 見つからなかった場合は空の配列。
		/// </returns>
		/// <remarks>
		/// <i>currentBrand</i>がnull参照の場合は、最初の銘柄を検索します。
		/// </remarks>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public Brand[] FindNext( Brand currentBrand )
		{
			// A null brand leaves code null, which FindNext(string) sends as an empty string.
			string code = null;
			if(currentBrand != null)
			{
				code = currentBrand.Code;
			}

			return FindNext (code);
		}

		/// <summary>
		/// 銘柄コードが指定した値の次の銘柄を検索します。
		/// </summary>
		/// <param name="code">検索の基準とする銘柄コード。
		/// nullまたは空文字列が指定された場合は最初の銘柄を返します。</param>
		/// <returns>
		/// 引数で指定した値の次の銘柄を配列にして返します。
		/// </returns>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand[] FindNext( string code )
		{
			// Unlike the other finders, null and empty codes are not rejected; both reach the
			// procedure as an empty string.
			Brand[] brands = CreateBrandArrayFromQueryResult(
				"EXEC SelectNextBrandByCode @code",
				new SqlParameter("@code", code ?? string.Empty));
			return brands;
		}

		/// <summary>
		/// 指定した値をキーとしてコードまたは銘柄名で銘柄を検索します。
		/// </summary>
		/// <param name="key">検索のキーとなる値。</param>
		/// <returns>キーに指定した値を含む銘柄。見つからなかった場合は空の配列。</returns>
		/// <exception cref="ArgumentNullException">
		/// <i>key</i>が空参照です。
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>key</i>が長さ０の文字列です。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand[] Find(string key)
		{
			if(key == null)
			{
				throw new ArgumentNullException("key");
			}
			if(key == string.Empty)
			{
				throw new ArgumentException("param is empty", "key");
			}
			
			Brand[] brands = CreateBrandArrayFromQueryResult(
				"EXEC SelectByCodeOrName @key",
				new SqlParameter("@key", key));
			return brands;
		}
		
		/// <summary>
		/// 指定した銘柄の前の銘柄を検索します。
		/// </summary>
		/// <param name="currentBrand">検索の基準とする銘柄。
		/// <i>currentBrand</i>がnull参照の場合は、最後の銘柄を検索します。</param>
		/// <returns>
		/// <i>currentBrand</i>の前の銘柄。
		/// 見つからなかった場合は空の配列。
		/// <i>currentBrand</i>がnull参照の場合は、
		/// 最後の要素を含む配列を戻します。</returns>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public Brand[] FindPrev( Brand currentBrand )
		{
			string code = null;
			if(currentBrand != null)
			{
				code = currentBrand.Code;
			}

			return FindPrev (code);
		}

		/// <summary>
		/// 指定した銘柄の前の銘柄を検索します。
		/// </summary>
		/// <param name="code">検索の基準とする銘柄コード。
		/// nullまたは空文字列が指定された場合は最後の銘柄を返します。</param>
		/// <returns>
		/// <i>code</i>の前の銘柄。
		/// 見つからなかった場合は空の配列。
		/// <i>code</i>がnull参照の場合は、
		/// 最後の要素を含む配列を戻します。</returns>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override Brand[] FindPrev( string code )
		{
			Brand[] brands = CreateBrandArrayFromQueryResult(
				"EXEC SelectPrevBrandByCode @code",
				new SqlParameter("@code", code ?? string.Empty));
			return brands;
		}

		#region BrandDictionaryBase member

		/// <summary>
		/// すべての銘柄情報を格納したコレクションを返します。
		/// </summary>
		/// <returns>すべての銘柄情報を格納したコレクション</returns>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override BrandCollection GetBrandCollection()
		{
			// Calls the market procedure without @marketCode, so which brands come back is decided
			// by how the procedure handles the missing argument.
			Brand[] brands = CreateBrandArrayFromQueryResult("EXEC SelectBrandByMarketCode");
			BrandCollection bc = new BrandCollection(brands);
			return bc;
		}

		/// <summary>
		/// 引数で指定した市場に属する銘柄情報を格納したコレクションを返します。
		/// </summary>
		/// <param name="marketList">市場情報を格納した配列。
		/// 取得したい銘柄の市場を<see cref="Market"/>として指定します。
		/// <i>marketList</i>にnull(<c>Nothing</c>)を指定した場合は、
		/// <see cref="BrandDictionary.GetBrandCollection()"/>メソッドと同じです。</param>
		/// <returns>
		/// 市場情報を格納したコレクション
		/// </returns>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override BrandCollection GetBrandCollection(Market[] marketList)
		{
			// A null list falls back to all brands, while an empty array gives an empty
			// collection. Each market is queried separately and its brands appended in list order,
			// so n markets mean n round trips; a null element throws NullReferenceException when
			// its MarketCode is read.
			if(marketList == null)
			{
				return GetBrandCollection();
			}

			BrandCollection bc = new BrandCollection();
			foreach(Market m in marketList)
			{
				Brand[] brands = CreateBrandArrayFromQueryResult(
					"EXEC SelectBrandByMarketCode @marketCode",
					new SqlParameter("@marketCode", m.MarketCode ?? string.Empty));
				if(brands.Length > 0)
				{
					bc.AddRange(brands);
				}
			}
			return bc;
		}

		/// <summary>
		/// 引数で指定した銘柄属性(<see cref="BrandAttribute"/>)に属する銘柄情報を格納したコレクションを返します。
		/// </summary>
		/// <param name="att"></param>
		/// <returns></returns>
		public override BrandCollection GetBrandCollection(BrandAttribute att)
		{
			// The attribute's integer value is written straight into the command text; an
			// attribute whose value is 2 produces EXEC SelectBrandByAttribute 2.
			Brand[] brands = CreateBrandArrayFromQueryResult(
				string.Format("EXEC SelectBrandByAttribute {0}", (int)att));
			BrandCollection bc = new BrandCollection(brands);
			return bc;
		}
		#endregion

		/// <summary>
		/// 銘柄辞書を更新します。
		/// </summary>
		/// <param name="srcInfo">変更情報。</param>
		/// <exception cref="ArgumentNullException">
		/// <i>editInfo</i>が空参照です。
		/// </exception>
		/// <exception cref="StockException"><see cref="StockException"/>を参照してください。</exception>
		public override void UpdateDictionary( BrandEditInfo srcInfo )
		{
			// Nothing here runs in a transaction, so an exception part way through leaves the
			// earlier additions and updates already written.
			if(srcInfo == null)
			{
				throw new ArgumentNullException("editInfo");
			}

			foreach(Brand nb in srcInfo.NewBrands)
			{
				AddNewBrand(nb);
			}
			// The comparison is >=, so a change whose After time equals its Before time is still
			// written; only an After older than its Before is skipped.
			foreach(ChangedBrand cb in srcInfo.NameChangedBrands)
			{
				// DB上の銘柄情報よりも新しいものであれば更新する。
				if(cb.After.UpdateTime >= cb.Before.UpdateTime)
				{
					UpdateBrandRecord(cb.After);
				}
			}
			foreach(ChangedBrand cb in srcInfo.MarketChangedBrands)
			{
				// DB上の銘柄情報よりも新しいものであれば更新する。
				if(cb.After.UpdateTime >= cb.Before.UpdateTime)
				{
					// Passes the whole ChangedBrand so the ID row keeps its Before brand ID and
					// only its market moves.
					UpdateBrandIDRecord(cb);
				}
			}
			// Skipped for an empty collection, so no connection is opened when there is nothing to
			// flag.
			if(srcInfo.DeleteBrands.Count > 0)
			{
				DeleteBrand( srcInfo.DeleteBrands );
			}
		}

		/// <summary>
		/// 株価変換処理などの貿易統計特殊銘柄を取得します。
		/// </summary>
		/// <seealso cref="Brand"/>
		/// <returns>株価変換処理などの貿易統計特殊銘柄。</returns>
		public override Brand GetDefaultBrand()
		{
			// Looks up a fixed brand ID. BrandNotFoundException is rethrown unchanged, while any
			// other failure, including SQL errors, is wrapped in StockException with the original
			// as inner exception.
			try
			{
				return FindByID("1001A");
			}
			catch(BrandNotFoundException)
			{
				throw;
			}
			catch(Exception ex)
			{
				throw new StockException("予期せぬエラーのため、規定銘柄を取得できませんでした。", ex);
			}
		}
		#endregion

		/// <summary>
		/// 指定した銘柄情報でデータベースを更新します。
		/// </summary>
		/// <param name="brand">更新対象の銘柄。</param>
		/// <exception cref="ArgumentNullException">
		/// <i>brand</i>が空参照です。
		/// </exception>
		/// <exception cref="StockException">
		/// データベースへの書き込み中に何らかのエラーが発生しました。
		/// </exception>
		public void UpdateBrandRecord(Brand brand)
		{
			// Updates the dictionary row identified by brand.Code with all its other fields.
			// Unlike AddNewBrand, kana and URL are passed as they are, without replacing null with
			// an empty string.
			if(brand == null)
			{
				throw new ArgumentNullException("brand");
			}

			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _sqlCon;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "UpdateBrandDictionary";
				
				//検索に使う情報（＋主キー）
				cmd.Parameters.AddWithValue("@code", brand.Code);
				//この値を更新
				cmd.Parameters.AddWithValue("@companyName", brand.CompanyName);
				cmd.Parameters.AddWithValue("@symbolName", brand.SymbolName);
				cmd.Parameters.AddWithValue("@kana", brand.kana);
				cmd.Parameters.AddWithValue("@url", brand.URL);
				cmd.Parameters.AddWithValue("@priceUnit", brand.PriceUnit);
				cmd.Parameters.AddWithValue("@volumeUnit", brand.VolumeUnit);
				cmd.Parameters.AddWithValue("@lastUpdateTime", brand.UpdateTime);
				cmd.Parameters.AddWithValue("@attribute", brand.Attribute);

				OpenSqlConnection();
				try
				{
					cmd.ExecuteNonQuery();
				}
				finally
				{
					_sqlCon.Close();
				}
			}
		}
		
		/// <summary>
		/// 指定した銘柄情報で変更後の値を使用して
		/// データベースを更新します。
		/// </summary>
		/// <param name="cb">値の変更されている銘柄情報。</param>
		/// <exception cref="ArgumentNullException">
		/// <i>db</i>が空参照です。
		/// </exception>
		/// <exception cref="StockException">
		/// データベースへの書き込み中に何らかのエラーが発生しました。
		/// </exception>
		public void UpdateBrandRecord(ChangedBrand cb)
		{
			// Checks cb before reading After, then writes only the After values.
			if(cb == null)
			{
				throw new ArgumentNullException("db");
			}
			UpdateBrandRecord(cb.After);
		}

		/// <summary>
		/// 指定した銘柄情報で変更後の値を使用して
		/// データベースを更新します。
		/// </summary>
		/// <param name="brand">値の変更されている銘柄情報。</param>
		/// <exception cref="ArgumentNullException">
		/// <i>brand</i>が空参照です。
		/// </exception>
		/// <exception cref="StockException">
		/// データベースへの書き込み中に何らかのエラーが発生しました。
		/// </exception>
		public void UpdateBrandIDRecord(Brand brand)
		{
			// Finds the ID row by brand.BrandID and sets its market code and update time to the
			// brand's own values; brand.Market must not be null.
			if(brand == null)
			{
				throw new ArgumentNullException("brand");
			}
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _sqlCon;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "UpdateBrandIDDictionary";

				cmd.Parameters.Add(new SqlParameter("@brandID", brand.BrandID));
				cmd.Parameters.Add(new SqlParameter("@marketCode", brand.Market.MarketCode));
				cmd.Parameters.Add(new SqlParameter("@lastUpdateTime", brand.UpdateTime));

				OpenSqlConnection();
				try
				{
					cmd.ExecuteNonQuery();
				}
				finally
				{
					_sqlCon.Close();
				}
			}
		}

		/// <summary>
		/// 指定した銘柄情報で変更後の値を使用して
		/// データベースを更新します。
		/// </summary>
		/// <param name="cb">値の変更されている銘柄情報。</param>
		/// <remarks>
		/// <para>
		/// このメソッドでは銘柄IDの再作成は行いません。
		/// 銘柄IDを新規に作成したい場合は
		/// <see cref="CreateNewBrandID(string,Market)"/>メソッドを使用してください。
		/// </para>
		/// <para>
		/// このメソッドは、銘柄が別の市場に移動した場合の、
		/// BrandIDDictionaryテーブルのレコード間に結果的に発生するであろう隙間を考慮に入れていません。
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">
		/// <i>cb</i>が空参照です。
		/// </exception>
		/// <exception cref="StockException">
		/// データベースへの書き込み中に何らかのエラーが発生しました。
		/// </exception>
		public void UpdateBrandIDRecord(ChangedBrand cb)
		{
			if(cb == null)
			{
				throw new ArgumentNullException("cb");
			}

			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _sqlCon;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "UpdateBrandIDDictionary";

				// The ID comes from Before and the market from After, so the existing ID row is
				// moved to the new market instead of a new ID being made.
				cmd.Parameters.Add(new SqlParameter("@brandID", cb.Before.BrandID));
				cmd.Parameters.Add(new SqlParameter("@marketCode", cb.After.Market.MarketCode));
				cmd.Parameters.Add(new SqlParameter("@lastUpdateTime", cb.After.UpdateTime));

				OpenSqlConnection();
				try
				{
					cmd.ExecuteNonQuery();
				}
				finally
				{
					_sqlCon.Close();
				}
			}		
		}
		
		/// <summary>
		/// 指定した銘柄情報と対応する銘柄IDの銘柄削除フラグを
		/// ONにしてデータベースを更新します。
		/// </summary>
		/// <param name="brands">対象となる銘柄情報。</param>
		/// <remarks>
		/// 指定した情報と一致する銘柄レコードが存在しない場合は、
		/// 例外をスローせずループを抜けます。
		/// </remarks>
		/// <exception cref="StockException">
		/// データベースへの書き込み中に何らかのエラーが発生しました。
		/// </exception>
		public void DeleteBrand( BrandCollection brands )
		{
			// Sets deleted=1 on the ID row of every brand with a plain UPDATE, reusing one
			// parameter whose value changes per brand and one connection opened for the whole
			// loop. Any failure, including a null collection, is rethrown as StockException; rows
			// flagged before the failure stay flagged.
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _sqlCon;
				// The table name comes from TableNameService, so changing that property changes
				// the table this statement updates.
				cmd.CommandText = "update " + TableNameService.BrandIDDictionaryTableName +
					" set deleted=1 where brandid = @id";

				SqlParameter p = new SqlParameter("@id", SqlDbType.NChar, 5);

				cmd.Parameters.Add(p);
				OpenSqlConnection();
				try
				{
					foreach(Brand b in brands)
					{
						p.Value = b.BrandID;
						cmd.ExecuteNonQuery();
					}
				}
				catch(Exception ex)
				{
					throw new StockException("銘柄削除フラグを設定中にエラーが発生しました。", ex);
				}
				finally
				{					
					cmd.Connection.Close();
				}
			}
		}
		
		/// <summary>
		/// 指定した接続オブジェクトを使用して、<see cref="BrandDictionary"/>クラスの新しいインスタンスを取得します。
		/// </summary>
		/// <remarks>
		/// 常に同じインスタンスを返します。
		/// </remarks>
		/// <param name="sqlCon">このインスタンスが使用する接続オブジェクト。</param>
		/// <returns>指定した接続オブジェクトを使用する、<see cref="BrandDictionary"/>クラスのインスタンス。</returns>
		[Obsolete]
		public static BrandDictionary GetInstance(SqlConnection sqlCon)
		{
			// Creates the shared instance on the first call; later calls must pass the same
			// connection object, compared by reference, or get ArgumentException. A null
			// connection on the first call fails in the constructor and leaves no instance stored.
			if(_instance == null)
			{
				_instance = new BrandDictionary(sqlCon);
			}
			else if(_instance._sqlCon != sqlCon)
			{
				throw new ArgumentException(
					"すでに存在する接続オブジェクトと指定された接続オブジェクトが異なります。", "sqlCon");
			}
			return _instance;
		}
	}
}

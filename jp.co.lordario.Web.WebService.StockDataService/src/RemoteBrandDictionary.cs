using System;
using System.Data.SqlClient;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Data.SqlServer;

namespace jp.co.lordario.Web.WebService.StockDataService
{
	/// <summary>
	/// 銘柄辞書の機能を提供するWebサービスです。
	/// </summary>
	public class RemoteBrandDictionary : MarshalByRefObject, IBrandDictionary
	{
		/// <summary>
		/// 新しいリモート銘柄辞書を初期化します。
		/// </summary>
		public RemoteBrandDictionary()
		{
		}

		/// <summary>
		/// StockDBへのコネクションを取得します。
		/// </summary>
		private SqlConnection GetConnection()
		{
			// A new, unopened connection is made for every call and is never shared between calls,
			// so concurrent remote requests do not contend for one connection.
			return new System.Data.SqlClient.SqlConnection(Util.StockDBConnectionString);
		}

		/// <summary>
		/// 引数で指定されたSqlConnectionをもとにインスタンスを作成します。
		/// </summary>
		private IBrandDictionary GetDictionary(SqlConnection con)
		{
			// The dictionary is built around the caller's connection and must not outlive the
			// using block that disposes it.
			return new BrandDictionary(con);
		}

		#region IBrandDictionary メンバ

		/// <summary>
		/// 銘柄辞書に登録されている全銘柄のコレクションを取得します。
		/// </summary>
		/// <returns>銘柄コレクションが返されます。</returns>
		public BrandCollection GetBrandCollection()
		{
			// The collection is fully returned before the connection is disposed, so the result
			// must not depend on the connection afterwards.
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection();
			}
		}

		/// <summary>
		/// 銘柄辞書に登録されている銘柄のうち、指定した属性を持つ銘柄のコレクションを取得します。
		/// </summary>
		/// <param name="att">取得する銘柄の属性</param>
		/// <returns>条件にあう銘柄コレクションが返されます。</returns>
		public BrandCollection GetBrandCollection(BrandAttribute att)
		{
			using (SqlConnection con = GetConnection())
			{
				// Same per-call connection pattern as the overload without arguments; only the
				// filter is forwarded.
				return GetDictionary(con).GetBrandCollection(att);
			}
		}

		/// <summary>
		/// 銘柄辞書に登録されている、指定した市場に上場されている銘柄のコレクションを取得します。
		/// </summary>
		/// <param name="marketList">銘柄の上場市場</param>
		/// <returns>条件にあう銘柄のコレクションが返されます。</returns>
		public BrandCollection GetBrandCollection(Market[] marketList)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection(marketList);
			}
		}

		/// <summary>
		/// 取引市場毎の銘柄コレクションを取得します。
		/// </summary>
		public MarketBrandCollection GetBrandCollection(Market market)
		{
			// This overload returns a MarketBrandCollection rather than a BrandCollection, unlike
			// the other GetBrandCollection overloads.
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection(market);
			}
		}

		/// <summary>
		/// キーワードを指定して銘柄辞書を検索します。
		/// </summary>
		/// <param name="key">検索するキーワードとなる文字列を指定します。</param>
		/// <returns>条件に合つた銘柄の配列が返されます。</returns>
		/// <remarks>名称の部分一致は検索しません。</remarks>
		public Brand[] Find(string key)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).Find(key);
			}
		}

		/// <summary>
		/// 前方一致検索を行います。
		/// </summary>
		/// <param name="currentBrand">このメソッドが返す銘柄のProper_Noより前か同じProper_Noを持つ銘柄が返される</param>
		/// <returns>銘柄の配列</returns>
		public Brand[] FindPrev(string currentBrand)
		{
			using (SqlConnection con = GetConnection())
			{
				// The argument is passed through unchanged; ordering and matching rules belong to
				// BrandDictionary.
				return GetDictionary(con).FindPrev(currentBrand);
			}
		}

		/// <summary>
		/// 辞書を更新します。
		/// </summary>
		public void UpdateDictionary(BrandEditInfo srcInfo)
		{
			// Editing is refused on this remote object; callers get NotSupportedException for
			// every input, including null.
			throw new System.NotSupportedException("サポートされていません。");
		}

		/// <summary>
		/// 辞書に未登録の銘柄コードを生成して返します。
		/// </summary>
		public string CreateNewBrandID(string code, Market market)
		{
			// Creating new IDs is refused for the same reason as UpdateDictionary, whatever code
			// and market are given.
			throw new System.NotSupportedException("サポートされていません。");
		}
		/// <summary>
		/// コードを指定して銘柄辞書から銘柄を検索します。
		/// </summary>
		/// <param name="code">検索する銘柄コード.</param>
		/// <returns>同じ銘柄コードを持つ銘柄の配列が返されます。</returns>
		public Brand[] FindByCode(string code)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByCode(code);
			}
		}

		/// <summary>
		/// コードと市場を指定して銘柄辞書から銘柄を検索します。このメソッドは、一つの銘柄を
		/// 検索するのに適しています。
		/// </summary>
		/// <param name="code">検索する銘柄コード.</param>
		/// <param name="market">検索する銘柄の上場市場</param>
		/// <returns>条件を満たす銘柄が返されます。</returns>
		public Brand FindByCodeAndMarket(string code, Market market)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByCodeAndMarket(code, market);
			}
		}

		/// <summary>
		/// 後方一致検索を行います。
		/// </summary>
		/// <param name="currentCode">このメソッドが返す銘柄のコードより後ろか、同じコードを持つ銘柄が返されます。</param>
		/// <returns>銘柄の配列</returns>
		public Brand[] FindNext(string currentCode)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindNext(currentCode);
			}
		}

		/// <summary>
		/// 銘柄IDを指定して銘柄辞書から銘柄を検索します。このメソッドは、一つの銘柄を
		/// 検索するのに適しています。
		/// </summary>
		/// <param name="brandID">検索する銘柄ID.</param>
		/// <returns>条件を満たす銘柄が返されます。見つからないときは<c>null</c> が返されます。</returns>
		public Brand FindByID(string brandID)
		{
			using (SqlConnection con = GetConnection())
			{
				// A null result from BrandDictionary is returned as is, so remote callers must
				// handle null.
				return GetDictionary(con).FindByID(brandID);
			}
		}

		/// <summary>
		/// 銘柄名称を指定して銘柄辞書から銘柄を検索します。
		/// </summary>
		/// <param name="name">検索する銘柄名称.</param>
		/// <param name="exactly">完全一致かどうかを指定します。<c>true</c> の場合は銘柄の名称が日付表記されている場合にのみ検索し、<c>false</c> の場合は銘柄の名称に日付表記がなくても検索します。</param>
		/// <returns>条件を満たす銘柄の配列が返されます。</returns>
		/// <remarks>
		/// <para>中間一致検索をします。たとえば"クボタ"を指定すると[クボタ]も[ユナイテッドクボタ]も返されます。</para>
		/// <para>日付表記検索ができます。たとえば"クボタX"を指定すると[クボタA]も[クボタL]も返されます。</para>
		/// <para>名称には全角半角や大文字小文字の混在したものを指定できます。</para>
		/// <para>しかし名寄せはしません。ア<c>「大塚家具-A」</c>と
		/// <c>「大塚家具－ａ」</c> とは別物として扱われます。</para>
		/// </remarks>
		public Brand[] FindByName(string name, bool exactly)
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByName(name, exactly);
			}
		}

		/// <summary>
		/// 銘柄名称を指定して銘柄辞書から銘柄を検索します。
		/// </summary>
		/// <param name="name">検索する銘柄名称.</param>
		/// <returns>条件を満たす銘柄の配列が返されます。</returns>
		/// <remarks>
		/// <para><c>FindByName(name,false)</c> を呼び出しているのと同じです。</para>
		/// <para>"7203"で検索すると<c>「トヨタ自動車」</c> は検索されません。</para>
		/// <para>"トヨタ自動車7203"で検索すると「トヨタ自動車」 は検索されます。</para>
		/// <para>"トヨタ自動車 7203"のように銘柄名の空白が全角でも"トヨタ自動車　7203"としてくださって検索できます。</para>
		/// </remarks>
		public Brand[] FindByName(string name)
		{
			using (SqlConnection con = GetConnection())
			{
				// This forwards to the one-argument overload of BrandDictionary rather than
				// calling FindByName(name, false) here.
				return GetDictionary(con).FindByName(name);
			}
		}

		/// <summary>
		/// 規定銘柄を取得します。
		/// </summary>
		/// <returns>規定銘柄を返します。</returns>
		public Brand GetDefaultBrand()
		{
			using (SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetDefaultBrand();
			}
		}

		#endregion
	}
}

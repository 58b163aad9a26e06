using System;
using System.Data.SqlClient;

namespace jp.co.lordario.Stock.Data.SqlServer.Remoting
{
	/// <summary>
	/// <see cref="BrandDictionary"/>のリモート化したもの
	/// </summary>
	public class RemoteBrandDictionary : MarshalByRefObject, IBrandDictionary
	{
		/// <summary>
		/// Left null by the default constructor, which makes lookups use the stockDBConnection
		/// setting.
		/// </summary>
		private string _connectionKey;
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <remarks>
		/// <see cref="Remoting.Util.GetConnectionString(System.String)"/>の引数にnullを指定したのと同じ動作をします。
		/// </remarks>
		public RemoteBrandDictionary()
		{
		}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="ckey">接続文字列に対応するキー</param>
		/// <exception cref="System.ArgumentException"><i>ckey</i>が無効な文字列です。</exception>
		public RemoteBrandDictionary(string ckey)
		{
			// Blank or whitespace-only keys are rejected because they could never name a setting.
			if(ckey == null || ckey.Trim().Length == 0)
			{
				throw new ArgumentException("param is empty","ckey");
			}
			_connectionKey = ckey;
		}
		private SqlConnection GetConnection()
		{
			return new SqlConnection(Remoting.Util.GetConnectionString(_connectionKey));
		}
		private IBrandDictionary GetDictionary(SqlConnection con)
		{
			return new BrandDictionary(con);
		}
		#region IBrandDictionary メンバ

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <returns></returns>
		public BrandCollection GetBrandCollection()
		{
			// Each remote call opens its own connection and disposes it afterwards, so no
			// connection state lives between calls on this object.
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection();
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="att">銘柄属性</param>
		/// <returns>指定した属性を持つ銘柄のコレクション</returns>
		public BrandCollection GetBrandCollection(BrandAttribute att)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection(att);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="marketList">市場情報の配列</param>
		/// <returns><i>marketList</i>に該当する銘柄の格納したコレクション</returns>
		public BrandCollection GetBrandCollection(Market[] marketList)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection(marketList);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="market">市場</param>
		/// <returns><i>market</i>が示す市場のコレクション</returns>
		public MarketBrandCollection GetBrandCollection(Market market)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetBrandCollection(market);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="key">検索キー</param>
		/// <returns>キーにマッチした銘柄</returns>
		public Brand[] Find(string key)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).Find(key);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="currentBrand">現在選択中の銘柄</param>
		/// <returns><i>currentBrand</i>の前の銘柄</returns>
		public Brand[] FindPrev(string currentBrand)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindPrev(currentBrand);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="srcInfo">変更情報</param>
		/// <exception cref="NotSupportedException">何もせず、常にこの例外をスローします。</exception>
		public void UpdateDictionary(BrandEditInfo srcInfo)
		{
			// Writing through the remote service is refused; updates must use BrandDictionary
			// directly.
			throw new NotSupportedException("サポートされていません。");
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="code">銘柄コード</param>
		/// <param name="market">市場</param>
		/// <returns>新しい銘柄ID</returns>
		/// <exception cref="NotSupportedException">何もせず、常にこの例外をスローします。</exception>
		public string CreateNewBrandID(string code, Market market)
		{
			throw new NotSupportedException("サポートされていません。");
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="code">銘柄コード</param>
		/// <returns>指定した銘柄</returns>
		public Brand[] FindByCode(string code)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByCode(code);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="code">引数で指定した銘柄コードに該当する銘柄を検索します</param>
		/// <param name="market">市場</param>
		/// <returns>引数「<c>code</c>」に該当する銘柄</returns>
		/// <exception cref="BrandNotFoundException">該当する銘柄が見つからなかった場合。</exception>
		public Brand FindByCodeAndMarket(string code, Market market)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByCodeAndMarket(code,market);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。なおこのメソッドは
		/// <i>currentCode</i>がnullや長さ0の文字列であった場合の機能は保証しません。
		/// (<see cref="RemoteBrandDictionary"/>の特殊機能)
		/// </summary>
		/// <param name="currentCode">検索の基準になる銘柄コード</param>
		/// <returns>次の銘柄。現在選択している銘柄が一番最後の要素を格納した配列の場合は何も保存されていない配列を返す。
		/// </returns>
		public Brand[] FindNext(string currentCode)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindNext(currentCode);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="brandID">銘柄ID</param>
		/// <returns>指定した銘柄</returns>
		/// <exception cref="BrandNotFoundException">該当する銘柄が見つからなかった場合。</exception>
		public Brand FindByID(string brandID)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByID(brandID);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <param name="name">銘柄名</param>
		/// <param name="exactly">完全一致するか</param>
		/// <returns>該当する銘柄</returns>
		public Brand[] FindByName(string name, bool exactly)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByName(name,exactly);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <remarks>
		/// <c>exactly</c>はfalseになります。
		/// </remarks>
		/// <param name="name">銘柄名</param>
		/// <returns>該当する銘柄</returns>
		public Brand[] FindByName(string name)
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).FindByName(name);
			}
		}

		/// <summary>
		/// <see cref="IBrandDictionary"/>を参照してください。
		/// </summary>
		/// <returns>株価変換処理などの貿易統計特殊銘柄</returns>
		public Brand GetDefaultBrand()
		{
			using(SqlConnection con = GetConnection())
			{
				return GetDictionary(con).GetDefaultBrand();
			}
		}

		#endregion
	}
}

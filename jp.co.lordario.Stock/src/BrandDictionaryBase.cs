using System;
using System.Collections.Generic;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// <see cref="IBrandDictionary"/>インタフェイスの部分実装です。
	/// このクラスは抽象クラスです。
	/// newで直接インスタンスを生成することはできません。
	/// </summary>
	public abstract class BrandDictionaryBase : IBrandDictionary
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		protected BrandDictionaryBase() {}

		#region IBrandDictionary メンバ

		/// <summary>
		/// 指定された複数の市場に所属する銘柄一覧を取得します。
		/// </summary>
		/// <param name="marketList">市場一覧を指定します。</param>
		/// <returns>該当銘柄が見つからない場合は要素数ゼロの配列が返ります。</returns>
		public abstract BrandCollection GetBrandCollection(Market[] marketList);

		/// <summary>
		/// 指定された市場に所属する銘柄一覧を取得します。
		/// </summary>
		/// <param name="market">市場を指定します。</param>
		/// <returns>該当銘柄が見つからない場合は要素数ゼロの配列が返ります。</returns>
		public MarketBrandCollection GetBrandCollection(Market market)
		{
			// Wraps the single market in an array and copies the result into a collection tagged
			// with that market.
			BrandCollection bc = this.GetBrandCollection(new Market[1] { market });
			MarketBrandCollection mbc = new MarketBrandCollection(market);
			mbc.AddRange(bc);
			return mbc;
		}

		/// <summary>
		/// 指定された指定された銘柄属性の銘柄一覧を取得します。
		/// </summary>
		/// <param name="att">銘柄属性<see cref="BrandAttribute"/>を指定します。</param>
		/// <returns>該当銘柄が見つからない場合は要素数ゼロの配列が返ります。</returns>
		public abstract BrandCollection GetBrandCollection(BrandAttribute att);

		/// <summary>
		/// 全銘柄一覧を取得します。
		/// </summary>
		/// <returns></returns>
		public abstract BrandCollection GetBrandCollection();

		/// <summary>
		/// 銘柄IDを使って、ただひとつの<see cref="Brand"/>を取得します。
		/// </summary>
		/// <param name="brandID">銘柄IDを指定します。</param>
		/// <returns>検出した銘柄を返します。</returns>
		/// <exception cref="BrandNotFoundException">指定した銘柄IDに該当する銘柄が見つからない場合。</exception>
		public abstract Brand FindByID(string brandID);

		/// <summary>
		/// 指定された市場と証券コードに該当する銘柄を取得します。
		/// </summary>
		/// <param name="code">証券コードを指定します。</param>
		/// <param name="market">市場を指定します。</param>
		/// <returns>該当銘柄が見つからない場合は<exception cref="BrandNotFoundException" />（該当銘柄なし）エラーをスローします。</returns>
		/// <exception cref="BrandNotFoundException">該当銘柄なし。</exception>
		public abstract Brand FindByCodeAndMarket(string code, Market market);

		/// <summary>
		/// 指定された証券コードに該当する銘柄一覧を取得します。
		/// </summary>
		/// <param name="code">証券コードを指定します。nullは指定できません。</param>
		/// <returns>該当銘柄なしの場合は要素数ゼロの配列が返ります。</returns>
		public abstract Brand[] FindByCode(string code);

		/// <summary>
		/// 指定された銘柄名に該当する銘柄一覧を取得します。
		/// </summary>
		/// <param name="name">銘柄名を指定します。nullは指定できません。</param>
		/// <param name="exactly">完全一致のみを使うかどうかを指定します。</param>
		/// <returns>単語に部分一致した銘柄を返します。
		/// 該当銘柄がない場合は要素数ゼロの配列が返ります。
		/// </returns>
		/// <exception cref="System.ArgumentException">指定された単語が空です。</exception>
		/// <exception cref="System.ArgumentNullException">引数にnullが指定されました。</exception>
		public abstract Brand[] FindByName(string name, bool exactly);

		/// <summary>
		/// 指定された銘柄名に該当する銘柄一覧を取得します。
		/// </summary>
		/// <param name="name">銘柄名を指定します。</param>
		/// <returns>単語に部分一致した銘柄を返します。
		/// 該当銘柄がない場合は要素数ゼロの配列が返ります。
		/// </returns>
		/// <exception cref="System.ArgumentNullException">引数にnullが指定されました。</exception>
		/// <exception cref="System.ArgumentException">指定された単語が空です。</exception>
		public Brand[] FindByName(string name)
		{
			return FindByName(name, false);
		}

		/// <summary>
		/// 指定された <paramref name="key"/> にヒットする銘柄を配列にして返します。
		/// </summary>
		/// <param name="key">検索するキーワードを指定します。nullは指定できません。</param>
		/// <returns></returns>
		public abstract Brand[] Find(string key);

		/// <summary>
		/// 指定された銘柄の次の銘柄を返します。
		/// </summary>
		/// <param name="currentCode">現在の銘柄。</param>
		/// <returns></returns>
		public abstract Brand[] FindNext(string currentCode);

		/// <summary>
		/// 指定された銘柄の前の銘柄を返します。
		/// </summary>
		/// <param name="currentBrand">現在の銘柄。</param>
		/// <returns></returns>
		public abstract Brand[] FindPrev(string currentBrand);
		/// <summary>
		/// 銘柄情報辞書を最新のものに更新します。
		/// </summary>
		/// <param name="srcInfo">編集情報を プロパティとして持つオブジェクト型を指定します。</param>
		public abstract void UpdateDictionary(BrandEditInfo srcInfo);

		/// <summary>
		/// 規定銘柄を取得します。
		/// </summary>
		/// <returns></returns>
		/// <exception cref="BrandNotFoundException">規定銘柄が見つからなかったため。</exception>
		public abstract Brand GetDefaultBrand();
		
		/// <summary>
		/// 指定された証券コードと市場が指す銘柄が存在しないか検証し、存在しないことを確認した場合、
		/// 新しい銘柄IDを作成して返します。
		/// </summary>
		/// <param name="code">証券コード</param>
		/// <param name="market">市場</param>
		/// <returns>新しい銘柄IDが返ります</returns>
		public string CreateNewBrandID(string code, Market market)
		{
			if ( code == null )
				throw new ArgumentNullException("code");
			if ( code == string.Empty )
				throw new ArgumentException("param is empty", "code");
			if ( market == null )
				throw new ArgumentNullException("market");

			try
			{
				// Returning normally means the issue exists; only BrandNotFoundException lets
				// execution continue.
				this.FindByCodeAndMarket(code, market);
				// 見つかったってことは作っちゃダメ
				throw new ArgumentException(string.Format("コード:{0} 市場:{1} はすでに存在するため、新しい銘柄IDを生成できません。",
				                                          code, market));
			}
			catch(BrandNotFoundException){}

			// 元となるコードを使ってる銘柄を見つける
			Brand[] brands = this.FindByCode(code);
			if ( brands.Length == 0 )
			{
				// 見つからなかったら単にコードと市場から作る
				return code + market.MarketCode;
			}
			else
			{
				// コードが使われてたら、コードの後ろにアルファベットをつける
				for(char ae = 'A'; ae <= 'Z'; ae++)
				{
					// Candidate IDs are code plus a letter, without the market code.
					string candidateBrandID = code + ae.ToString();
					try
					{
						this.FindByID(candidateBrandID);
						// 見つかったら次のアルファベットを見る
					}
					catch(BrandNotFoundException)
					{
						// 見つからなかったIDを返す
						return candidateBrandID;
					}
				}
				// Zまで使われている
				throw new StockException("A-Zの間で指定された銘柄の新しいIDを生成しようとしましたが、" +
					"すべて使用されているため、生成できません。");
			}
		}


		#endregion
	}
}

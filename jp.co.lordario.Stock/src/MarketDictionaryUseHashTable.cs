/*
 * Looks up Market objects in two caller-supplied Hashtables, one keyed by market name and one by
 * market code. Both tables are kept by reference, so later changes the caller makes to them are
 * visible here. GetMarketCollection lists markets from the code table only.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 内部のハッシュテーブルを介して検索を行う市場検索クラスです。
	/// </summary>
	public class MarketDictionaryUseHashTable : IMarketDictionary
	{
		private Hashtable _names;
		private Hashtable _codes;
		public MarketDictionaryUseHashTable(Hashtable names ,Hashtable codes)
		{
			if(names == null)
			{
				throw new ArgumentNullException("names");
			}
			if(codes == null)
			{
				throw new ArgumentNullException("codes");
			}
			this._names = names;
			this._codes = codes;
		}
		protected Hashtable Names
		{
			get
			{
				return this._names;
			}
		}
		protected Hashtable Codes
		{
			get
			{
				return this._codes;
			}
		}
		/// <summary>
		/// 指定名に相当する市場を取得します。
		/// </summary>
		/// <param name="marketName">市場名</param>
		/// <returns></returns>
		public Market FindByName(string marketName)
		{
			if(marketName == null)
			{
				throw new ArgumentNullException("marketName");
			}
			if(marketName == string.Empty)
			{
				throw new ArgumentException("param is empty", "marketName");
			}
			// A missing key and a value that is not a Market both give null here, and both end in
			// MarketNotFoundException rather than a null return.
			Market m = this.Names[marketName] as Market;
			if(m == null)
			{
				throw new MarketNotFoundException(marketName  + " is not found in Dictionary");
			}
			return m;
		}
		/// <summary>
		/// 指定コードに相当する市場を取得します。
		/// </summary>
		/// <param name="marketCode"></param>
		/// <returns></returns>
		public Market FindByCode(string marketCode)
		{
			if(marketCode == null)
			{
				throw new ArgumentNullException("marketCode");
			}
			if(marketCode == string.Empty)
			{
				throw new ArgumentException("param is empty", "marketCode");
			}
			Market m = this.Codes[marketCode] as Market;
			if(m == null)
			{
				throw new MarketNotFoundException(marketCode  + " is not found in Dictionary");
			}
			return m;
		}
		/// <summary>
		/// MarketCollectionクラスのコレクションを取得します。
		/// </summary>		
		/// <returns></returns>
		public MarketCollection GetMarketCollection()
		{
            // Hashtable enumeration order is unspecified, so the collection is sorted by market
            // code before it is returned.
            IDictionaryEnumerator e = this.Codes.GetEnumerator();
			MarketCollection result = new MarketCollection();
			while(e.MoveNext())
			{
				result.Add((Market)e.Value);
			}
			result.SortByMarketCode();
			return result;
		}
	}
}

/*
 * Fetches a quote for a stock code through a StockQuoteService client, created once per instance
 * and reused for every call, and turns it into seven display strings for IQuoteManager.
 */
using System;
using jp.co.lordario.Dratanor.App.Core.ws.StockQuoteService;
using jp.co.lordario.Stock.UI.FavoriteBrandControls;

namespace jp.co.lordario.Dratanor.App.Core.Helper{

	public class StockBoardQuoteManager:IQuoteManager
	{
		private StockQuoteService _sv;

		public StockBoardQuoteManager()
		{
			_sv = new StockQuoteService();
		}

		private StockQuoteService WebService{
			get {return _sv;}
		}

		#region IQuoteManager メンバ

		/// <summary>
		/// 銘柄コードから関連情報を取得する
		/// </summary>
		public string[] GetQuote(string code)
		{
			if(code == null || code.Trim().Length == 0)
				throw new ArgumentException("param requires at least 1 chars","code");

			string[] result = new string[7];

			try
			{
				StockQuote quote = this.WebService.GetQuote(code);

				if(quote == null)
				{
					for(int i=0;i< result.Length;i++)
					{
						result[i]="-";
					}
				}
				else
				{
					// Slot order is date and time, open, high, low, close, volume, change; prices
					// use N0, with no decimals, while volume and change use N, which gives the
					// culture's default number of decimals.
					result[0] = quote.MarketDate.ToString("yyyy/MM/dd HH:mm");
					result[1] = quote.OpenPrice.ToString("N0");
					result[2] = quote.HighPrice.ToString("N0");
					result[3] = quote.LowPrice.ToString("N0");
					result[4] = quote.ClosePrice.ToString("N0");
					result[5] = quote.Volume.ToString("N");
					result[6] = quote.Change.ToString("N");

				}
			}
			catch(Exception ex)
			{
				// Any failure, including one from the service call, sets only slot 0, to the
				// exception's type name; slots 1 to 6 stay null.
				result[0]=ex.GetType().ToString();
			}

			return result;
		}

		#endregion
	}
}

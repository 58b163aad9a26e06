namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// IQuoteManager の概要の説明です。
	/// </summary>
	public interface IQuoteManager
	{
		/// <summary>
		/// Returns one string per column after the name, in column order: date, open, high, low,
		/// close, volume and change.
		/// </summary>
		string [] GetQuote( string code );
	}
}

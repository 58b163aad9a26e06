/*
 * Shows a message box with the latest quote for a brand. Show calls GetQuote, which asks the stock
 * quote web service for the brand's code through a proxy created per call. BuildMessage formats
 * the result into a header line plus date, open, high, low, close with change, and volume lines.
 * Any exception, including a null brand, is caught in Show and shown as an error box with the same
 * owner.
 */
using System;
using System.Text;
using jp.co.lordario.Stock;
using System.Windows.Forms;



namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// QuoteMessageBox の概要の説明です。
	/// </summary>
	public class QuoteMessageBox
	{
		/// <summary>
		/// The constructor guarantees this is non-null, so every box has an owner.
		/// </summary>
		private IWin32Window _owner;

		#region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">この MessageBoxを所有する任意の IWin32Window オブジェクト</param>
        /// <exception cref="ArgumentNullException">owner が null です。</exception>
        public QuoteMessageBox(IWin32Window owner)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");
            _owner = owner;
        }
		#endregion


		#region properties
        /// <summary>
        /// この MessageBoxを所有する任意の IWin32Window オブジェクト
        /// </summary>
		private IWin32Window Owner
		{
			get { return _owner; }
		}
		#endregion

		#region methods
        /// <summary>
        /// 表示するメッセージを構築します
        /// </summary>
		private string BuildMessage(Brand b)
		{
			ws.StockQuoteService.StockQuote q = this.GetQuote(b);
            // A null quote produces an information box with this text, not an error box.
            if (q == null)
                return "株価を取得できませんでした。";
           
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            // A header line with code, name and market is followed by one blank line.
            stb.AppendFormat("{0} {1} {2}", q.Code, q.BrandName, q.MarketName);
			stb.Append(Environment.NewLine);
            stb.Append(Environment.NewLine);
            // N formatting uses the current culture with two decimals by default, so 1234.5 prints
            // as "1,234.50".
            stb.AppendFormat("日時:   {0:yyyy/MM/dd HH:mm}", q.MarketDate);
			stb.Append(Environment.NewLine);
			stb.AppendFormat("始値:   {0:N}", q.OpenPrice);
			stb.Append(Environment.NewLine);
			stb.AppendFormat("高値:   {0:N}", q.HighPrice);
			stb.Append(Environment.NewLine);
			stb.AppendFormat("安値:   {0:N}", q.LowPrice);
			stb.Append(Environment.NewLine);
			// The change is printed in parentheses after the close, for example "1,200.00
			// (-15.00)".
			stb.AppendFormat("終値:   {0:N} ({1:N})", q.ClosePrice, q.Change);
			stb.Append(Environment.NewLine);
			stb.AppendFormat("出来高: {0:N}", q.Volume);
			return stb.ToString();
		}

        /// <summary>
        /// 株価情報取得WebServiceより株価情報を取得します。
        /// </summary>
        private ws.StockQuoteService.StockQuote GetQuote(Brand b)
        {
            // A fresh proxy is created and disposed for each Show.
            using (ws.StockQuoteService.StockQuoteService s = new ws.StockQuoteService.StockQuoteService())
            {
                return s.GetQuote(b.Code);
            }
        }

        /// <summary>
        /// 指定された銘柄の最新の株価情報を表示するメッセージボックスを表示します。
        /// </summary>
        /// <exception cref="ArgumentNullException">銘柄が指定されていません。</exception>
		public void Show(Brand b)
		{
			try
			{
				// The throw sits inside the try, so a null brand reaches the caller as the error
				// box below, not as an exception.
				if (b == null)
					throw new ArgumentNullException("b");
				MessageBox.Show(Owner, BuildMessage(b), "株価情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				// Only the exception's Message is shown, for both service and argument failures.
				MessageBox.Show(Owner, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}

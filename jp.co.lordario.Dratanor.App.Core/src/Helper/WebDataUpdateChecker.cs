/*
 * Polls the stock data source in the background for a daily date later than the one passed to
 * Check, and raises NewDataFound when one appears. Check hands Start to a thread-pool thread and
 * returns, and Complete ends the asynchronous call and discards any exception. Handlers of
 * NewDataFound run on that worker thread.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using System.Threading;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
    public class WebDataUpdateChecker
    {
        #region フィールド
        private DateTime _lastStockDate;
        private IStockDataFactory _stockFac;
        /// <summary>
        /// Shared by all instances: Start resets it to false on entry, and setting it to true
        /// suppresses the event and ends the loop after the current wait.
        /// </summary>
        public static bool Canceled;
        #endregion

        #region イベント
        public event EventHandler NewDataFound;
        #endregion

        #region コンストラクタ
        public WebDataUpdateChecker(IStockDataFactory stockFac)
        {
            _stockFac = stockFac;
        }
        #endregion

        #region publicメソッド

        public void Check(DateTime lastStockDay)
        {
            _lastStockDate = lastStockDay;
            MethodInvoker mi = new MethodInvoker(Start);
            mi.BeginInvoke(new AsyncCallback(Complete), mi);
        }
        #endregion

        #region privateメソッド
        private void Complete(IAsyncResult ar)
        {
            try
            {
                MethodInvoker mi = ar.AsyncState as MethodInvoker;
                if (mi != null)
                {
                    mi.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Start()
        {
            Canceled = false;
            // Waits 15 seconds before the first check.
            Thread.Sleep(15 * 1000);

            do
            {
                DateTime time = DateTime.Now;
                // Outside 16:00 to 20:00 the check runs hourly, and inside that window every ten
                // minutes; for example, at 17:30 the wait is 10 minutes, while at 21:00 or at
                // exactly 16:00 it is an hour.
                if (time.TimeOfDay >= new TimeSpan(20, 00, 00)
                    || DateTime.Now.TimeOfDay <= new TimeSpan(16, 00, 00))
                {
                    Thread.Sleep(new TimeSpan(1, 0, 0));

                }
                else
                {
                    Thread.Sleep(new TimeSpan(0, 10, 0));
                }

                DateTime dt = _stockFac.GetLastDate(StockDataType.Day);
                if (dt > _lastStockDate)
                {
                    if (NewDataFound != null && !Canceled)
                    {
                        NewDataFound(this, EventArgs.Empty);
                    }
                    _lastStockDate = dt;
                    // After a new date is found, the next check waits 23 hours.
                    Thread.Sleep(new TimeSpan(23, 0, 0));
                }
            } while (!Canceled);
        }
        #endregion
    }
}

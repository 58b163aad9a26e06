/*
 * Pairs a calendar DateSpan with the number of trading sessions inside it; both are set in the
 * constructor and have no setters.
 */
using System;
using System.Xml.Serialization;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// 期間情報と立会い日数をもつ値オブジェクトです。
    /// </summary>
    [Serializable()]
	public struct SessionDateSpan
	{
		private DateSpan _dateSpan;
		private int _sessionDays;
        /// <summary>
        /// SessionDateSpanクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="sessionDays"></param>
        public SessionDateSpan(DateTime start, DateTime end, int sessionDays)
            : this(new DateSpan(start, end), sessionDays)
        {
        }

		/// <summary>
		/// SessionDateSpanクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="dateSpan"></param>
		/// <param name="sessionDays"></param>
		public SessionDateSpan(DateSpan dateSpan, int sessionDays)
        {
            // The session count may equal the span's days but not exceed them; a 7-day span
            // accepts 5 sessions and rejects 8.
            if (dateSpan.Days < sessionDays)
            {
                throw new ArgumentOutOfRangeException("sessionDays", sessionDays, "立会い日数が期間内の日数を超えています。");
            }
			this._dateSpan = dateSpan;
			this._sessionDays = sessionDays;
		}
        /// <summary>
        /// 立会い日数を取得します。
        /// </summary>
        public int Days
        {
            // Days is the session count, not DateSpan.Days; read the calendar length through
            // DateSpan.
            get
            {
                return this._sessionDays;
            }
        }
		/// <summary>
		/// 期間情報を取得します。
		/// </summary>
		public DateSpan DateSpan
		{
			get
			{
				return this._dateSpan;
            }
        }
    }
}

/*
 * An immutable value that fixes which rows of StockData a chart shows and how many day slots it
 * spans. Each constructor resolves a start and an end data index, takes the start and end dates
 * from those rows, and counts sessions as end - start + 1. Extension days add empty slots on the
 * right and push EndDate forward by calendar days. A default instance has ChartSessionDays 0,
 * which StockChartBase.ReadyToDraw rejects.
 */
using System;
using jp.co.lordario;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// チャートにおける期間を表します。
  /// </summary>
  public struct ChartSpan
  {
    /// <summary>
    /// Message for a negative exDays, shared by the three constructors that take one.
    /// </summary>
    private const string EX_DAY_EXCEPTION_MESSAGE = "拡大日数は負の整数は指定できません。";

    /// <summary>
    /// チャートにおけるセッション日数
    /// </summary>
    private int _chartSessionDays;
    /// <summary>
    /// 拡張営業日数
    /// </summary>
    private int _exDays;
    /// <summary>
    /// データソースにおける開始データインデックス
    /// </summary>
    private int _dataStartIndex;
    /// <summary>
    /// データソースにおける終了データインデックス
    /// </summary>
    private int _dataEndIndex;
    /// <summary>
    /// チャート期間の開始日
    /// </summary>
    private DateTime _startDate;
    /// <summary>
    /// チャート期間の終了日
    /// </summary>
    private DateTime _endDate;


    /// <summary>
    /// 期間および株価データを指定して
    /// チャートの期間情報を表す構造体を初期化します
    /// </summary>
    public ChartSpan(DateSpan dateSpan, StockData stockData)
    {
      if (stockData == null) throw new ArgumentNullException("stockData");
      if (dateSpan.Days < 1) throw new ArgumentOutOfRangeException("dateSpan.Days", dateSpan.Days, "");

      _dataStartIndex = stockData.IndexOf(dateSpan.Start, false);
      _dataEndIndex = stockData.IndexOf(dateSpan.End, false);
      _startDate = stockData[_dataStartIndex].MarketDate;
      _endDate = stockData[_dataEndIndex].MarketDate;
      // Example: indices 10 to 29 give 20 sessions, with both ends inclusive.
      _chartSessionDays = _dataEndIndex - _dataStartIndex + 1;
      _exDays = 0;
    }
    /// <summary>
    /// 期間および拡張する日数を指定して
    /// チャートの期間情報を表す構造体を初期化します
    /// </summary>
    public ChartSpan(DateSpan span, StockData stockData, int exDays) : this(span, stockData) 
    {
      if (exDays < 0) throw new ArgumentOutOfRangeException("exDays", exDays, EX_DAY_EXCEPTION_MESSAGE);

      // exDays is added to EndDate as calendar days but to ChartSessionDays as slots; for example,
      // 5 extension days add 5 slots after the last row.
      _endDate = _endDate.AddDays(exDays);
      _exDays = exDays;
      _chartSessionDays += exDays;
    }

    /// <summary>
    /// 制定した日数および拡張する日数を指定して
    /// チャートの期間情報を表す構造体を初期化します
    /// </summary>
    public ChartSpan(StockData stockData, int days, int exDays)
    {
      if (stockData == null) throw new ArgumentNullException("stockData");
      if (exDays < 0) throw new ArgumentOutOfRangeException("exDays", exDays, EX_DAY_EXCEPTION_MESSAGE);
      if (days < 1) throw new ArgumentOutOfRangeException("days", days, "日数は1以上を指定してください。");


      // Takes the last days rows: Count 100 and days 30 give indices 70 to 99. When days exceeds
      // Count, the start clamps to 0 and fewer sessions result.
      _dataStartIndex = stockData.Count - days;
      if (_dataStartIndex < 0) _dataStartIndex = 0;
      _dataEndIndex = stockData.Count - 1;
      _startDate = stockData[_dataStartIndex].MarketDate;
      _endDate = stockData[_dataEndIndex].MarketDate.AddDays(exDays);
      _chartSessionDays = _dataEndIndex - _dataStartIndex + 1 + exDays;
      _exDays = exDays;
    }

    /// <summary>
    /// 株価データを指定して
    /// チャートの期間情報を表す構造体を初期化します
    /// </summary>
    public ChartSpan(StockData stockData)
    {
      if (stockData == null) throw new ArgumentNullException("stockData");

      // Covers the whole data set with no extension; the session count comes from stockData.Span
      // rather than from the indices.
      _startDate = stockData.Span.DateSpan.Start;
      _endDate = stockData.Span.DateSpan.End;
      _chartSessionDays = stockData.Span.Days;
      _dataStartIndex = 0;
      _dataEndIndex = stockData.Count - 1;
      _exDays = 0;
    }

    /// <summary>
    /// 日数および拡張日数を指定して、
    /// チャートの期間を制定するのチャートの期間情報を表す構造体を初期化します
    /// </summary>
    public ChartSpan(StockData stockData, DateTime lastDate, int days, int exDays)
    {
      if (stockData == null) throw new ArgumentNullException("stockData");
      if (exDays < 0) throw new ArgumentOutOfRangeException("exDays", exDays, EX_DAY_EXCEPTION_MESSAGE);
      if (days < 1) throw new ArgumentOutOfRangeException("days", days, "日数は1以上を指定してください。");


      // Anchors the end at lastDate and counts back: end index 50 and days 20 give start 31, and
      // with exDays 3 that makes 23 sessions.
      _dataEndIndex = stockData.IndexOf(lastDate, false);

      _dataStartIndex = _dataEndIndex - (days - 1);
      // Clamping keeps the start at row 0 when there are fewer than days rows before the end.
      if (_dataStartIndex < 0) _dataStartIndex = 0;
      _startDate = stockData[_dataStartIndex].MarketDate;
      _endDate = stockData[_dataEndIndex].MarketDate.AddDays(exDays);
      _chartSessionDays = _dataEndIndex - _dataStartIndex + 1 + exDays;
      _exDays = exDays;
    }

    /// <summary>
    /// ChartSpan の値を表すクラス "開始: 終了: 日数 拡張日数:" を返します。
    /// </summary> 
    /// <returns>このインスタンスの表現。</returns>
    public override string ToString()
    {
      // The text shows both dates with their data indices, followed by the session count and the
      // extension.
      return string.Format("開:{0:yyyy/MM/dd}({1}) 終:{2:yyyy/MM/dd}({3}) {4}日(拡張:{5}日) ", _startDate, _dataStartIndex, _endDate, _dataEndIndex, _chartSessionDays, _exDays);
    }

    /// <summary>
    /// チャートにおけるセッション日数を取得します
    /// </summary>
    public int ChartSessionDays
    {
      get { return _chartSessionDays; }
    }

    /// <summary>
    /// チャート期間の開始日を取得します
    /// </summary>
    public DateTime StartDate
    {
      get { return _startDate; }
    }

    /// <summary>
    /// チャート期間の終了日を取得します
    /// </summary>
    public DateTime EndDate
    {
      get { return _endDate; }
    }

    /// <summary>
    /// データソースにおける開始データインデックスを取得します
    /// </summary>
    public int DataStartIndex
    {
      get { return _dataStartIndex; }
    }
    /// <summary>
    /// データソースにおける終了データインデックスを取得します
    /// </summary>
    public int DataEndIndex
    {
      get { return _dataEndIndex; }
    }

    /// <summary>
    /// 拡張営業日数を取得します
    /// </summary>
    public int ExtendDays
    {
      get { return _exDays; }
    }
  }
}

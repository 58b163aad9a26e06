/*
 * Draws a calendar strip along the chart with one labelled cell per month; YearCalendar reuses the
 * same pass with one cell per year by overriding IsNextTerm and GetDateText. DrawChart walks the
 * visible rows once. Whenever IsNextTerm reports a new term, it labels the finished term between
 * the previous boundary and this row's x, draws its right border and optionally a dotted scale
 * line. The last term is labelled up to the client's right edge without a border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// カレンダー（月）のチャートを提供します。このクラスは派生できます。
  /// </summary>
  public class MonthCalendar : StockChartBase
  {
    /// <summary>
    /// スケールチャートの設定
    /// </summary>
    private ScaleChartConfig _config;

    /// <summary>
    /// スケールライン用のペン
    /// </summary>
    private Pen _scalePen;

    /// <summary>
    /// テキスト出力用の文字書式
    /// </summary>
    private StringFormat _strFmt;

    /// <summary>
    /// カレンダー（月）のチャート クラスのインスタンスを初期化
    /// </summary>
    /// <param name="config">スケールチャートの設定</param>
    public MonthCalendar(ScaleChartConfig config)
      : base(config != null ? config.Visible : false)
    {
      if (config == null) throw new ArgumentNullException("config");
      _config = config;
      // _pen draws borders and the brush draws text; the string format centres labels and never
      // wraps them.
      _pen = new Pen(_config.BorderColor);
      _brush = new SolidBrush(_config.ForeColor);
      _scalePen = new Pen(_config.ScaleLineColor);
      _scalePen.DashStyle = DashStyle.Dot;
      _strFmt = new StringFormat(StringFormatFlags.NoWrap);
      _strFmt.Alignment = StringAlignment.Center;
      _strFmt.LineAlignment = StringAlignment.Center;
    }

    /// <summary>
    /// 枠線を描画
    /// </summary>
    private void DrawBorder(Graphics g)
    {
      g.DrawLine(_pen, _clientRect.Left, _clientRect.Top, _clientRect.Right, _clientRect.Top);
      g.DrawLine(_pen, _clientRect.Left, _clientRect.Bottom, _clientRect.Right, _clientRect.Bottom);
    }

    /// <summary>
    /// カレンダー（月）のチャートを描画
    /// </summary>
    /// <param name="g">描画に用いる Graphics</param>
    protected override void DrawChart(Graphics g)
    {
      DrawBorder(g);

      DateTime beforeDate = _stockData[_chartSpan.DataStartIndex].MarketDate;
      float beforeX, currentX;
      beforeX = currentX = _clientRect.Left;
      for (int i = _chartSpan.DataStartIndex + 1; i <= _chartSpan.DataEndIndex; i++)
      {
        if (IsNextTerm(beforeDate, _stockData[i].MarketDate))
        {
          // The boundary x sits at the left edge of row i: start 40, row 62, _pixelPerDay 4 and
          // left 0 give x 88.
          currentX = _clientRect.Left + (i - _chartSpan.DataStartIndex) * _pixelPerDay;
          DrawDateText(g, GetDateText(beforeDate), beforeX, currentX, true);
          beforeDate = _stockData[i].MarketDate;
          if (_config.ScaleLineVisible) DrawScaleLine(g, currentX);
          beforeX = currentX;
        }
      }
      DrawDateText(g, GetDateText(beforeDate), beforeX, _clientRect.Right, false);
    }

    /// <summary>
    /// 描画に必要な情報が揃っているか調べます
    /// </summary>
    protected override bool ReadyToDraw()
    {
      // Requires only data, a positive session count and a client area, so labels are drawn
      // without any price range.
      return _stockData != null && _chartSpan.ChartSessionDays > 0 && _clientRect.Width > 0 && _clientRect.Height > 0;
    }

    protected virtual bool IsNextTerm(DateTime beforeDate, DateTime currentDate)
    {
      // True when the month differs and the date is later, so the first row of a later month
      // begins a new cell.
      return beforeDate.Month != currentDate.Month && currentDate.Date > beforeDate.Date;
    }

    /// <summary>
    /// 日付テキストを描画
    /// </summary>
    protected virtual void DrawDateText(Graphics g, string text, float x1, float x2, bool drawRightSideLine)
    {
      RectangleF rc = new RectangleF(x1, _clientRect.Top, x2 - x1, _clientRect.Height + 2);
      // A label is drawn only when its measured width fits the cell, so narrow cells stay blank
      // but still get their border.
      if (g.MeasureString(text, _config.Font).Width < rc.Width) g.DrawString(text, _config.Font, _brush, rc, _strFmt);
      if (drawRightSideLine) g.DrawLine(_pen, x2, _clientRect.Top, x2, _clientRect.Bottom);
    }

    /// <summary>
    /// 日付から表示テキストを取得
    /// </summary>
    /// <param name="date">日付</param>
    /// <returns></returns>
    protected virtual string GetDateText(DateTime date)
    {
      // Two-digit month; for example, 3 becomes "03".
      return date.ToString("MM");
    }

    /// <summary>
    /// 目盛り線を描画
    /// </summary>
    /// <param name="x">x座標を表すスクリーン座標の値</param>
    protected void DrawScaleLine(Graphics g, float x)
    {
      // The dotted line runs from the top of the full area down to the client area's top.
      g.DrawLine(_scalePen, x, _rect.Top, x, _clientRect.Top);
    }
  }

  /// <summary>
  /// カレンダー（年）のチャートを提供します。
  /// </summary>
  public class YearCalendar : MonthCalendar
  {
    /// <summary>
    /// カレンダー（年）のチャート クラスのインスタンスを初期化
    /// </summary>
    /// <param name="config">スケールチャートの設定</param>
    public YearCalendar(ScaleChartConfig config)
      : base(config)
    {
    }

    /// <summary>
    /// 日付から表示テキストを取得
    /// </summary>
    /// <param name="date">日付</param>
    /// <returns></returns>
    protected override string GetDateText(DateTime date)
    {
      return date.Year.ToString();
    }

    protected override bool  IsNextTerm(DateTime beforeDate, DateTime currentDate)
    {
      // Any change of year starts a new cell, which GetDateText labels with the year number.
      return beforeDate.Year != currentDate.Year;
    }
  }
}

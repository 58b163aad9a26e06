using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 株価チャートにおける基本クラスを提供します。このクラスは抽象クラスです。
  /// </summary>
  public abstract class StockChartBase : ChartBase, IStockChart
  {
    /// <summary>
    /// 1日当たりのピクセル数
    /// </summary>
    protected float _pixelPerDay;

    /// <summary>
    /// 1株当たりのピクセル数
    /// </summary>
    protected float _pixelPerPrice;

    /// <summary>
    /// 1ピクセル当たりの日数
    /// </summary>
    protected float _dayPerPixel;

    /// <summary>
    /// 1ピクセル当たりの価格
    /// </summary>
    protected float _pricePerPixel;

    /// <summary>
    /// 株価データソース
    /// </summary>
    protected StockData _stockData;

    /// <summary>
    /// 株価チャートにおける期間
    /// </summary>
    protected ChartSpan _chartSpan;

    /// <summary>
    /// 株価チャートにおける価格レンジ
    /// </summary>
    protected PriceRange _chartPriceRange;

    /// <summary>
    /// 描画ブラシ
    /// </summary>
    protected Brush _brush;

    /// <summary>
    /// 描画ペン
    /// </summary>
    protected Pen _pen;

    /// <summary>
    /// 株価データをチャートへ描画します。
    /// </summary>
    protected abstract void DrawChart(Graphics g);

    #region "Const Methods..."

    /// <summary>
    /// StockChartBaseクラスの新しいインスタンスを初期化します。
    /// </summary>
    protected StockChartBase(bool visible)
      : base(visible)
    {
    }

    /// <summary>
    /// 株価チャートを描画します
    /// </summary>
    /// <param name="g">描画を行う System.Drawing.Graphics</param>
    public override void Draw(System.Drawing.Graphics g)
    {
      // Any failure while drawing, including the null check in the base, surfaces as a
      // ChartException that wraps the cause.
      try
      {
        base.Draw(g);

        // When the sizes, range, span or data are not set, or the chart is hidden, drawing is
        // skipped without an error.
        if (ReadyToDraw() == false) return;

        // Scales are recomputed on every draw, so changing the rectangles, span or range takes
        // effect on the next Draw.
        CalcuratePixelInterval();

        DrawChart(g);
      }
      catch (Exception e)
      {
        throw new ChartException("チャートを描画できません。", e);
      }
    }

    /// <summary>
    /// 描画に必要な情報が揃っているか調べます
    /// </summary>
    /// <returns></returns>
    protected virtual bool ReadyToDraw()
    {
      return
        _rect.Width > 0 &&
        _rect.Height > 0 &&
        _clientRect.Width > 0 &&
        _clientRect.Height > 0 &&
        _chartPriceRange.Range > 0 &&
        _chartSpan.ChartSessionDays > 0 &&
        _stockData != null &&
        _visible;
    }

    /// <summary>
    /// ピクセル間隔を計算する
    /// </summary>
    protected virtual void CalcuratePixelInterval()
    {
      // Example: a 600-pixel client width over 120 session days gives 5 pixels per day and 0.2
      // days per pixel.
      _pixelPerDay = _clientRect.Width / (float)_chartSpan.ChartSessionDays;
      _dayPerPixel = _chartSpan.ChartSessionDays / (float)_clientRect.Width;
      // ReadyToDraw requires Range > 0, so the Middle branch is reached only when a derived
      // ReadyToDraw drops that check.
      if (_chartPriceRange.Range == 0)  _pixelPerPrice = (float)(_clientRect.Height / _chartPriceRange.Middle);
      else _pixelPerPrice = (float)(_clientRect.Height / _chartPriceRange.Range);
      _pricePerPixel = (float)(_chartPriceRange.Range / _clientRect.Height);
    }

    /// <summary>
    /// オーバーライドされた場合は、派生クラスで消去処理を行います
    /// </summary>
    /// <param name="g">描画に用いる Graphics</param>
    /// <param name="color">背景色</param>
    public override void Clear(Graphics g, Color color)
    {
      if (g == null) return;
      g.Clear(color);
    }

    /// <summary>
    /// Y座標を計算します
    /// </summary>
    /// <param name="value">データ値</param>
    /// <returns></returns>
    protected virtual float GetYPosition(double value)
    {
      // Screen Y grows downward, so the range High maps to the client top. Example: High 1000, 2
      // px per price, value 990 gives top + 20.
      return (float)((_chartPriceRange.High - value) * _pixelPerPrice + _clientRect.Top);
    }

    #endregion

    #region "Properties..."

    /// <summary>
    /// 株価チャートに用いる株価データを取得または設定します
    /// </summary>
    public StockData StockData
    {
      get { return _stockData; }
      set { _stockData = value; }
    }

    /// <summary>
    /// 株価チャートにおける期間を取得または設定します
    /// </summary>
    public ChartSpan ChartSpan
    {
      get { return _chartSpan; }
      set { _chartSpan = value; }
    }

    /// <summary>
    /// 株価チャートにおける価格レンジを取得または設定します
    /// </summary>
    public PriceRange ChartPriceRange
    {
      get { return _chartPriceRange; }
      set { _chartPriceRange = value; }
    }

    /// <summary>
    /// 1日枠の比含むマージン。
    /// デフォルトは0.15(15%)。
    /// </summary>
    public static float DayBoxMargin
    {
      // Fraction of the day width left empty on each side of a box. Example: 10 px per day leaves
      // 1.5 px each side and a 7 px box.
      get { return 0.15F; }
    }

    /// <summary>
    /// 1日当たりのピクセル数
    /// </summary>
    public float PixelPerDay
    {
      get { return _pixelPerDay; }
    }

    /// <summary>
    /// 1株当たりのピクセル数
    /// </summary>
    public float PixelPerPrice
    {
      get { return _pixelPerPrice; }
    }

    /// <summary>
    /// 1ピクセル当たりの日数
    /// </summary>
    public float DayPerPixel
    {
      get { return _dayPerPixel; }
    }

    /// <summary>
    /// 1ピクセル当たりの価格
    /// </summary>
    public float PircePerPixel
    {
      get { return _pricePerPixel; }
    }

    #endregion

  }
}

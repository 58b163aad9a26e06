using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// 株価チャートにおける基本クラスを提供します。このクラスは抽象クラスです。
  /// </summary>
  public abstract class ChartBase : IChart
  {

    /// <summary>
    /// 描画領域の矩形
    /// </summary>
    protected Rectangle _rect;

    /// <summary>
    /// 描画クライアント領域の矩形
    /// </summary>
    protected Rectangle _clientRect;

    /// <summary>
    /// 可視性
    /// </summary>
    protected bool _visible;

    /// <summary>
    /// ChartBaseクラスの新しいインスタンスを初期化します。
    /// </summary>
    public ChartBase(bool visible)
    {
      // Derived charts may still overwrite _visible after this, as CandleChart does from its
      // config.
      _visible = visible;
    }

    /// <summary>
    /// 株価チャートを描画します
    /// </summary>
    /// <param name="g">描画を行う System.Drawing.Graphics</param>
    public virtual void Draw(System.Drawing.Graphics g)
    {
      // Throws on a null Graphics even though the base draws nothing, so every override calling
      // base gets the same check.
      if (g == null) throw new ArgumentNullException("g");
    }

    /// <summary>
    /// オーバーライドされた場合は、派生クラスで消去処理を行います
    /// </summary>
    /// <param name="g">描画に用いる Graphics</param>
    /// <param name="color">背景色</param>
    public virtual void Clear(Graphics g, Color color)
    {
      // Skips drawing when the client area is empty, because filling a zero-size rectangle is
      // pointless.
      if (g == null || _clientRect.Width <= 0 || _clientRect.Height <= 0) return;
      g.FillRectangle(new SolidBrush(color), _clientRect);
    }

    /// <summary>
    /// グラフの表示を取得または設定します
    /// </summary>
    public bool Visible
    {
      get { return _visible; }
      set { _visible = value; }
    }

    /// <summary>
    /// グラフの描画領域を取得または設定します
    /// </summary>
    public Rectangle Rect
    {
      get { return _rect; }
      set { _rect = value; }
    }

    /// <summary>
    /// グラフの描画クライアント領域を取得または設定します
    /// </summary>
    public Rectangle ClientRect
    {
      get { return _clientRect; }
      set { _clientRect = value; }
    }
  }
}

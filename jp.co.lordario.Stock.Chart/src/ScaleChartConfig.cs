using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// スケールチャートにおける共通設定機能を提供します。
  /// このクラスはシリアル化可能です。
  /// </summary>
  /// <example>
  /// スケールチャート（カレンダー）の構成は以下となる。
  /// ScaleChartConfig sc1 = new ScaleChartConfig(true,true,scaleLineColor,borderColor,foreColor,font);
  /// ScaleChartConfig sc2 = new ScaleChartConfig(true,true,textColor,font);
  /// YearCalendar calendar = new YearCalendar(sc2);
  /// </example>
  [Serializable]
  public class ScaleChartConfig : StockChartConfig
  {
    #region "Fields..."

    /// <summary>
    /// スケールラインの可視性
    /// </summary>
    private bool _scaleLineVisible;

    /// <summary>
    /// スケールラインの色
    /// </summary>
    private Color _scaleLineColor;

    /// <summary>
    /// 描画に使用する色
    /// </summary>
    private Color _foreColor;

    /// <summary>
    /// 描画に使用するフォント
    /// </summary>
    private Font _font;
    #endregion
    #region "Const Methods..."

    /// <summary>
    /// 株価チャートにおけるスケールチャートの共通機能
    /// （可視性、スケールラインの可視性、スケールラインの色、枠線の色、テキストの色、フォント）を初期化します。
    /// </summary>
    public ScaleChartConfig(bool visible, bool scaleLineVisible, Color scaleLineColor, Color borderColor, Color foreColor, Font font)
      : base(visible, borderColor)
    {
      if (font == null) throw new ArgumentNullException("font");

      _scaleLineVisible = scaleLineVisible;
      _scaleLineColor = scaleLineColor;
      _font = font;
      _foreColor = foreColor;
    }

    /// <summary>
    /// One colour serves for the scale line, border and text.
    /// </summary>
    public ScaleChartConfig(bool visible, bool scaleLineVisible, Color foreColor, Font font)
      : this(visible, scaleLineVisible, foreColor, foreColor, foreColor, font)
    {
    }


    #endregion

    #region "Properties..."

    /// <summary>
    /// スケールライン（縦）の可視性を取得または設定します
    /// </summary>
    public bool ScaleLineVisible
    {
      get { return _scaleLineVisible; }
      set { _scaleLineVisible = value; }
    }

    /// <summary>
    /// スケールテキスト（横）の可視性を設定します
    /// </summary>
    public bool ScaleTextVisible
    {
      // The text visibility is the base Visible, so hiding the text hides the whole calendar.
      get { return Visible; }
      set { Visible = value; }
    }

    /// <summary>
    /// スケールライン（縦）の描画色を設定します。
    /// </summary>
    public Color ScaleLineColor
    {
      get { return _scaleLineColor; }
      set { _scaleLineColor = value; }
    }

    /// <summary>
    /// 枠線の描画色を設定します。
    /// </summary>
    public Color BorderColor
    {
      get { return LineColor; }
      set { LineColor = value; }
    }
    /// <summary>
    /// 描画に使用するフォントを取得または設定します
    /// </summary>
    public Font Font
    {
      get { return _font; }
      set
      {
        // The font belongs to the caller and may be shared with other configs, so the old one
        // is not disposed here.
        _font = value;
      }
    }

    /// <summary>
    /// 描画に使用する色を設定します。
    /// </summary>
    public Color ForeColor
    {
      get { return _foreColor; }
      set { _foreColor = value; }
    }

    #endregion
  }
}

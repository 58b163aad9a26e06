using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// <see cref="BrandInfoChart"/> を初期化するための設定を表現します。
    /// </summary>
    [Serializable]
    public class BrandInfoChartConfig : IChartConfig {
        /// <summary>
        /// This class holds only settings; BrandInfoChart builds the Font from FontName and
        /// FontSize.
        /// </summary>
        private bool _visible;
        private string _fontName;
        private int _fontSize;
        private Color _gradColor1;
        private Color _gradColor2;
        private Color _foreColor;

        /// <summary>
        /// BrandInfoChartConfigクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        /// <param name="fontName">文字表示用フォント名を表す文字列</param>
        /// <param name="fontSize">文字表示用フォントのサイズ</param>
        /// <param name="foreColor">文字表示用フォント色</param>
        /// <param name="bgColor">背景色</param>
        public BrandInfoChartConfig(bool visible, string fontName, int fontSize, Color foreColor, Color bgColor)
            : this(visible, fontName, fontSize, foreColor, bgColor, bgColor) {
        }

        /// <summary>
        /// BrandInfoChartConfigクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        /// <param name="fontName">文字表示用フォント名を表す文字列</param>
        /// <param name="fontSize">文字表示用フォントのサイズ</param>
        /// <param name="foreColor">文字表示用フォント色</param>
        /// <param name="gradColor1">背景グレーデーション開始色</param>
        /// <param name="gradColor2">背景グレーデーション終了色</param>
        public BrandInfoChartConfig(bool visible, string fontName, int fontSize,
            Color foreColor, Color gradColor1, Color gradColor2) {
            _visible = visible;
            _fontName = fontName;
            _fontSize = fontSize;
            _gradColor1 = gradColor1;
            _gradColor2 = gradColor2;
            _foreColor = foreColor;
        }

        /// <summary>
        /// チャートがユーザーにより可視として定義されているかどうかを示す値を取得または設定します。
        /// </summary>
        public bool Visible {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// 文字表示用フォント名を表す文字列を取得または設定します。
        /// </summary>
        public string FontName {
            get { return _fontName; }
            set { _fontName = value; }
        }

        /// <summary>
        /// 文字表示用フォントのサイズを取得または設定します。
        /// </summary>
        public int FontSize {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        /// <summary>
        /// 文字表示用フォント色を取得または設定します。
        /// </summary>
        public Color ForeColor {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        /// <summary>
        /// 背景グレーデーション開始色を取得または設定します。
        /// </summary>
        public Color BackgroundColor1 {
            get { return _gradColor1; }
            set { _gradColor1 = value; }
        }

        /// <summary>
        /// 背景グレーデーション終了色を取得または設定します。
        /// </summary>
        public Color BackgroundColor2 {
            get { return _gradColor2; }
            set { _gradColor2 = value; }
        }
    }
}

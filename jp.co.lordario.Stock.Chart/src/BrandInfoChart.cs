/*
 * Paints a header-style panel. It fills the chart's client rectangle with one colour or a linear
 * gradient, runs the base drawing, then draws one text string in that rectangle. The text is
 * centred vertically, and horizontally unless TextAlign is changed. All constructors fill the same
 * fields. The config-based one builds its Font from a name and size, while the others take a Font
 * as given. Colours, gradient direction, text and alignment can be changed through properties at
 * any time and are used on the next Draw call. Draw creates its brushes on every call and disposes
 * of them at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// 画面に表示する会社情報等を表現します。
    /// </summary>
    public class BrandInfoChart : ChartBase {
        private string _text;
        private Font _font;
        private Color _foreColor;
        private Color _backColor1;
        private Color _backColor2;
        private LinearGradientMode _gradMode;
        /// <summary>
        /// Every DrawString call uses this StringFormat, and TextAlign reads and writes its
        /// Alignment directly, so the horizontal alignment is kept here rather than in a separate
        /// field.
        /// </summary>
        private StringFormat _sf;

        /// <summary>
        /// BrandInfoChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示する/しないを表す設定を自動的設定するならば true 手動で設定するならば false</param>
        /// <param name="font">文字表示用フォント</param>
        /// <param name="foreColor">文字表示用フォント色</param>
        /// <param name="backColor">背景色</param>
        public BrandInfoChart(bool visible, Font font, Color foreColor, Color backColor)
            : this(visible, font, foreColor, backColor, backColor) {
        }

        /// <summary>
        /// BrandInfoChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="visible">表示する/しないを表す設定を自動的設定するならば true 手動で設定するならば false</param>
        /// <param name="font">文字表示用フォント</param>
        /// <param name="foreColor">文字表示用フォント色</param>
        /// <param name="backColor1">背景グラデーション開始色</param>
        /// <param name="backColor2">背景グラデーション終了色</param>
        public BrandInfoChart(bool visible, Font font, Color foreColor, Color backColor1, Color backColor2)
            : base(visible) {
            _font = font;
            _foreColor = foreColor;
            _backColor1 = backColor1;
            _backColor2 = backColor2;
            // The text starts as null and stays so until it is set through Text.
            _text = null;
            // The gradient runs top to bottom by default, and GradientMode can change it before
            // the next draw.
            _gradMode = LinearGradientMode.Vertical;

            // Both alignments start centred so the text sits in the middle of ClientRect.
            _sf = new StringFormat();
            _sf.Alignment = StringAlignment.Center;
            _sf.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// BrandInfoChartクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="config">BrandInfoChartクラスの初期化を行う設定</param>
        public BrandInfoChart(BrandInfoChartConfig config)
            : base(config != null && config.Visible) {
            // The base constructor has already run, with visible false, when config is null, so
            // the null check can only come here, before any config member is read.
            if (config == null) throw new ArgumentNullException("config");

            // The Font is built from the config's name and size, and the int FontSize is passed as
            // the size.
            _font = new Font(config.FontName, config.FontSize);
            _foreColor = config.ForeColor;
            _backColor1 = config.BackgroundColor1;
            _backColor2 = config.BackgroundColor2;
            _gradMode = LinearGradientMode.Vertical;

            _sf = new StringFormat();
            _sf.Alignment = StringAlignment.Center;
            _sf.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// 現在のオブジェクト情報をもとにチャートを描画します。
        /// </summary>
        /// <param name="g">描画を行うオブジェクト</param>
        public override void Draw(Graphics g) {
            Brush foreBrush = null;
            Brush backBrush = null;
            try {
                foreBrush = new SolidBrush(this.ForeColor);
                // A solid brush is used when both colours match or when the rectangle has no width
                // or height, because LinearGradientBrush throws on an empty rectangle; this keeps
                // zero-sized layouts from failing.
                if (BackColor1 == BackColor2 || ClientRect.Width < 1 || ClientRect.Height < 1) {
                    backBrush = new SolidBrush(BackColor1);
                } else {
                    backBrush = new LinearGradientBrush(ClientRect, BackColor1, BackColor2, GradientMode);
                }
                // The background is filled before base.Draw and before the text, so both are
                // painted over it.
                g.FillRectangle(backBrush, ClientRect);

                base.Draw(g);

                // Text is skipped when there is no font or the rectangle is empty; the finally
                // block still disposes both brushes on this early return.
                if (_font == null || ClientRect.Width < 1 || ClientRect.Height < 1)
                    return;
                g.DrawString(Text, Font, foreBrush, ClientRect, _sf);
            } finally {
                // Both brushes are released here even if FillRectangle or DrawString throws.
                if (foreBrush != null)
                    foreBrush.Dispose();
                if (backBrush != null)
                    backBrush.Dispose();
            }
        }

        /// <summary>
        /// 文字表示に使用するフォントを取得または設定します。
        /// </summary>
        public Font Font {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// 文字表示に使用する前景色を取得または設定します。
        /// </summary>
        public Color ForeColor {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        /// <summary>
        /// 背景色を取得または設定します。
        /// </summary>
        public Color BackColor1 {
            get { return _backColor1; }
            set { _backColor1 = value; }
        }

        /// <summary>
        /// 背景グラデーション終了色を取得または設定します。
        /// </summary>
        public Color BackColor2 {
            get { return _backColor2; }
            set { _backColor2 = value; }
        }

        /// <summary>
        /// 表示する文字列を取得または設定します。
        /// </summary>
        public string Text {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// グラデーションの方向を示す値を取得または設定します。
        /// </summary>
        public LinearGradientMode GradientMode {
            get { return _gradMode; }
            set { _gradMode = value; }
        }


        /// <summary>
        /// 文字の水平方向の配置設定を取得または設定します。
        /// </summary>
        public StringAlignment TextAlign {
            // Only the horizontal placement is exposed; vertical placement stays centred.
            get { return _sf.Alignment; }
            set { _sf.Alignment = value; }
        }
    }
}

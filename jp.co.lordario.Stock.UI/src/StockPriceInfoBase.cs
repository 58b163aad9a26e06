/*
 * Draws a detail panel into its own Bitmap, assigned to Image: a title strip at the top and a
 * detail area below, rebuilt whenever the size changes. The constructor calls the virtual
 * InitDefaultFields before any subclass constructor body runs and before _initialized is set, so
 * ResetLayout ignores size changes made during setup; it then does the first layout itself.
 * ResetLayout guards ResetRect with _resetting, because ResetRect may set Height, which raises
 * OnSizeChanged and would re-enter. Most appearance setters only store their value, which takes
 * effect on the next ResetRect, Clear or Draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 詳細情報パネルの基底クラスです。タイトルバーと詳細部を自身のビットマップ (Image) に描画します。
	/// サブクラスは InitDefaultFields で項目を用意し、ResetRect で矩形と高さを決め、Draw で値を描画します。
	/// </summary>
	public class StockPriceInfoBase : PictureBox
	{
		/// <summary>
		/// The Title setter maps null to String.Empty, so DrawString always receives a string.
		/// </summary>
		private string _title = String.Empty;
		private int _titleHeight;
		private int _itemHeight;
		private int _fixedAreaWidth;
		private StringFormat _fixedTextFormat;
		private StringFormat _varTextFormat;
		private Font _titleFont;
		private Font _detailFont;
		private Color _titleForeColor;
		private Color _titleBackGroundColor;
		private Color _titleGradationColor1;
		private Color _titleGradationColor2;
		private LinearGradientMode _gradientMode;
		private Color _detailForeColor;
		private Color _detailBackgroundColor;
		private Color _highColor;
		private Color _lowColor;
		private bool _hideDetail;
		private int _index;
		/// <summary>
		/// _initialized is false until InitDefaultFields returns; _resetting is true only while
		/// ResetRect runs.
		/// </summary>
		private bool _initialized;
		private bool _resetting;
		/// <summary>
		/// Created on the first ContextMenuVisible = true and reused afterwards.
		/// </summary>
		private ContextMenuStrip _menu;

		/// <summary>コンテキストメニューの「上へ移動」で発生します。</summary>
		public event EventHandler MoveUp;
		/// <summary>コンテキストメニューの「下へ移動」で発生します。</summary>
		public event EventHandler MoveDown;

		public StockPriceInfoBase()
		{
			InitDefaultFields();
			_initialized = true;
			ResetLayout();
		}

		#region 描画
		/// <summary>
		/// 既定値を設定します。コンストラクタから呼ばれます。
		/// </summary>
		protected virtual void InitDefaultFields()
		{
			// Both formats start with near horizontal alignment and centred lines. Both gradient
			// colours are non-empty, so DrawTitle uses the gradient, and TitleBackGroundColor only
			// shows once one of them is set to Color.Empty.
			_titleHeight = 20;
			_itemHeight = 15;
			_fixedTextFormat = CreateFormat(StringAlignment.Near);
			_varTextFormat = CreateFormat(StringAlignment.Near);
			_titleFont = Control.DefaultFont;
			_detailFont = Control.DefaultFont;
			_titleForeColor = Color.Black;
			_titleBackGroundColor = Color.Silver;
			_titleGradationColor1 = Color.WhiteSmoke;
			_titleGradationColor2 = Color.Silver;
			_gradientMode = LinearGradientMode.Vertical;
			_detailForeColor = Color.Black;
			_detailBackgroundColor = Color.White;
			_highColor = Color.Red;
			_lowColor = Color.Blue;
		}

		/// <summary>
		/// 項目名を描画します。
		/// </summary>
		protected virtual void DrawFixedText()
		{
		}

		/// <summary>
		/// True once ResetRect has created the bitmap.
		/// </summary>
		protected virtual bool IsReadyToDraw
		{
			get { return this.Image != null; }
		}

		/// <summary>
		/// サブクラスが矩形と高さを決めた後に呼ばれ、ビットマップを作り直してタイトルと項目名を描画します。
		/// 詳細を隠しているときはタイトルだけの高さになります。
		/// </summary>
		protected virtual void ResetRect()
		{
			// With HideDetail the height is forced to TitleHeight before the bitmap is sized, e.g.
			// TitleHeight 20 gives a 20-pixel control and bitmap; the resize this raises stops at
			// the _resetting guard.
			if(_hideDetail)
			{
				this.Height = TitleHeight;
			}

			Image old = this.Image;
			// The Bitmap constructor throws on a zero width or height, so a 0x0 control still gets
			// a 1x1 bitmap. The new bitmap is assigned before the old one is disposed, so Image
			// never refers to a disposed bitmap.
			this.Image = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
			if(old != null)
			{
				old.Dispose();
			}

			DrawTitle();
			DrawFixedText();
		}

		private void DrawTitle()
		{
			// An empty rectangle is skipped; LinearGradientBrush rejects one with no width or
			// height.
			Rectangle rect = TitleRect;
			if(rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}

			Graphics g = Graphics.FromImage(this.Image);
			// If either gradient colour is Color.Empty, the title is filled with the solid
			// TitleBackGroundColor instead.
			Brush back = (_titleGradationColor1.IsEmpty || _titleGradationColor2.IsEmpty)
				? (Brush)new SolidBrush(_titleBackGroundColor)
				: new LinearGradientBrush(rect, _titleGradationColor1, _titleGradationColor2, _gradientMode);
			SolidBrush fore = new SolidBrush(_titleForeColor);
			// Only vertical centring is set; horizontal alignment keeps the StringFormat default,
			// independent of FixedAlign.
			StringFormat fmt = new StringFormat();
			fmt.LineAlignment = StringAlignment.Center;
			// The brushes, format and Graphics made here are disposed even if drawing throws; the
			// fonts belong to the properties and are not disposed.
			try
			{
				g.FillRectangle(back, rect);
				g.DrawString(_title, _titleFont, fore, rect, fmt);
			}
			finally
			{
				fmt.Dispose();
				fore.Dispose();
				back.Dispose();
				g.Dispose();
			}
		}

		private void ResetLayout()
		{
			if(!_initialized || _resetting)
			{
				return;
			}

			_resetting = true;
			try
			{
				ResetRect();
			}
			finally
			{
				_resetting = false;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Each resize rebuilds the bitmap, so values painted by Draw are gone until Draw runs
			// again.
			ResetLayout();
		}

		/// <summary>
		/// 背景、タイトル、項目名を描き直します。データは必要ありません。
		/// </summary>
		public virtual void Clear()
		{
			// Refresh repaints at once, so the rebuilt bitmap shows without waiting for the next
			// paint.
			ResetLayout();
			this.Refresh();
		}

		/// <summary>
		/// 指定されたインデックスのデータを描画します。
		/// </summary>
		public virtual void Draw(int dataIndex)
		{
			// The base version ignores dataIndex and only repaints the current Image.
			this.Refresh();
		}
		#endregion

		#region コンテキストメニュー
		private void CreateContextMenu()
		{
			_menu = new ContextMenuStrip();
			// The handlers are read at click time, so subscribers added after the menu was built
			// are still raised; with none attached, a click does nothing.
			_menu.Items.Add("上へ移動", null, delegate { if(MoveUp != null) MoveUp(this, EventArgs.Empty); });
			_menu.Items.Add("下へ移動", null, delegate { if(MoveDown != null) MoveDown(this, EventArgs.Empty); });
		}

		public bool ContextMenuVisible
		{
			get { return this.ContextMenuStrip != null; }
			set
			{
				if(value && _menu == null)
				{
					CreateContextMenu();
				}
				// Hiding the menu detaches it but keeps _menu, so showing it again reuses the same
				// instance.
				this.ContextMenuStrip = value ? _menu : null;
			}
		}
		#endregion

		#region プロパティ
		public string Title
		{
			get { return _title; }
			set { _title = (value == null) ? String.Empty : value; }
		}

		/// <summary>並び順のキーです。</summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		/// <summary>
		/// true のとき詳細部を隠し、タイトルだけを表示します。
		/// </summary>
		public bool HideDetail
		{
			get { return _hideDetail; }
			set
			{
				// Clear relayouts at once, so turning the flag on shrinks Height to TitleHeight;
				// turning it off leaves Height as it is unless an override of ResetRect sets it.
				_hideDetail = value;
				Clear();
			}
		}

		public int TitleHeight
		{
			get { return _titleHeight; }
			// TitleRect and DetailRect use the new value at once, but the bitmap is redrawn only
			// on the next layout.
			set { _titleHeight = value; }
		}

		public int ItemHeight
		{
			get { return _itemHeight; }
			set { _itemHeight = value; }
		}

		public Rectangle TitleRect
		{
			get { return new Rectangle(0, 0, this.Width, TitleHeight); }
		}

		public Rectangle DetailRect
		{
			// The height is clamped at zero, e.g. Height 15 with TitleHeight 20 gives 0 rather
			// than -5.
			get { return new Rectangle(0, TitleHeight, this.Width, Math.Max(0, this.Height - TitleHeight)); }
		}

		public int FixedAreaWidth
		{
			get { return _fixedAreaWidth; }
			set { _fixedAreaWidth = value; }
		}

		public StringAlignment FixedAlign
		{
			get { return _fixedTextFormat.Alignment; }
			// Changes the shared StringFormat in place, so FixedTextFormat reflects it
			// immediately.
			set { _fixedTextFormat.Alignment = value; }
		}

		public StringAlignment VarAlign
		{
			get { return _varTextFormat.Alignment; }
			set { _varTextFormat.Alignment = value; }
		}

		/// <summary>項目名の書式です (FixedAlign、上下中央)。</summary>
		protected StringFormat FixedTextFormat
		{
			get { return _fixedTextFormat; }
		}

		/// <summary>値の書式です (VarAlign、上下中央)。</summary>
		protected StringFormat VarTextFormat
		{
			get { return _varTextFormat; }
		}

		/// <summary>
		/// Each call returns a new instance, so the fixed and value formats can be aligned
		/// independently.
		/// </summary>
		private static StringFormat CreateFormat(StringAlignment align)
		{
			StringFormat fmt = new StringFormat();
			fmt.Alignment = align;
			fmt.LineAlignment = StringAlignment.Center;
			return fmt;
		}

		public Font TitleFont
		{
			get { return _titleFont; }
			set { _titleFont = value; }
		}

		public Font DetailFont
		{
			get { return _detailFont; }
			set { _detailFont = value; }
		}

		public Color TitleForeColor
		{
			get { return _titleForeColor; }
			set { _titleForeColor = value; }
		}

		public Color TitleBackGroundColor
		{
			get { return _titleBackGroundColor; }
			set { _titleBackGroundColor = value; }
		}

		public Color TitleGradationColor1
		{
			get { return _titleGradationColor1; }
			set { _titleGradationColor1 = value; }
		}

		public Color TitleGradationColor2
		{
			get { return _titleGradationColor2; }
			set { _titleGradationColor2 = value; }
		}

		public LinearGradientMode GradientMode
		{
			get { return _gradientMode; }
			set { _gradientMode = value; }
		}

		public Color DetailForeColor
		{
			get { return _detailForeColor; }
			set { _detailForeColor = value; }
		}

		public Color DetailBackgroundColor
		{
			get { return _detailBackgroundColor; }
			set { _detailBackgroundColor = value; }
		}

		public Color HighColor
		{
			get { return _highColor; }
			set { _highColor = value; }
		}

		public Color LowColor
		{
			get { return _lowColor; }
			set { _lowColor = value; }
		}
		#endregion
	}
}

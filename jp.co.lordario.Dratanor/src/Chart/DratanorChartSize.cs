/*
 * Lays out a chart canvas into title, main price, volume, month and year areas, plus left and
 * right price-label strips. Init builds the rectangles bottom-up from the canvas: the year row at
 * the bottom, the month row above it, the volume area above that, and the main area between the
 * title and the volume area. The stored rectangles are computed only in Init, so after changing a
 * size setting, call Reset to recompute them.
 */
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
	public class DratanorChartSize : IDratanorChartSize
	{
		protected System.Drawing.Rectangle _canvasRect;
		protected System.Drawing.Rectangle _yearRect;
		protected System.Drawing.Rectangle _monthRect;
		protected System.Drawing.Rectangle _volRect;
		protected System.Drawing.Rectangle _mainRect;
		protected System.Drawing.Rectangle _titleRect;

        private int _priceTextWidth = 60;
        private int _monthLineHeight = 20;
        private int _margin = 5;
        private int _titleHeight = 25;
		private float _volChartHeightRate = 0.2f;

		/// <summary>
		/// This constructor skips Init, leaving every rectangle empty until Reset is called.
		/// </summary>
		public DratanorChartSize() { }
        public DratanorChartSize(System.Drawing.Rectangle canvasRect)
        {
            this._canvasRect = canvasRect;

            Init();
        }

		protected virtual void Init()
		{
            // With an 800x600 canvas at the origin and the defaults, year is (60, 575, 680, 20)
            // and month sits directly above at (60, 555, 680, 20).
            _yearRect = new System.Drawing.Rectangle(PriceTextWidth, _canvasRect.Bottom - (CalenderLineHeight + Margin), _canvasRect.Width - PriceTextWidth * 2, CalenderLineHeight);
            _monthRect = new System.Drawing.Rectangle(_yearRect.Left, _yearRect.Top - CalenderLineHeight, _yearRect.Width, CalenderLineHeight);
			// The volume height is the rate times the space between the month row and the title:
			// (int)(0.2 * (555 - 25 - 5)) = 105, giving top 450.
			_volRect = new System.Drawing.Rectangle(_monthRect.Left, _monthRect.Top - (int)(this.VolumeChartHeightRate * (_monthRect.Top - TitleHeight - Margin)), _monthRect.Width, (int)(this.VolumeChartHeightRate * (_monthRect.Top - TitleHeight - Margin)));
            // The main area starts below the title and two margins and stops 15 pixels above the
            // volume area: top 35, height 450 - 35 - 15 = 400.
            _mainRect = new System.Drawing.Rectangle(_volRect.Left, _canvasRect.Top + (TitleHeight + Margin * 2), _volRect.Width, _volRect.Top - (TitleHeight + Margin * 2) - 15);
            _titleRect = new System.Drawing.Rectangle(0, 0, _canvasRect.Width, TitleHeight);
		}

        public float VolumeChartHeightRate
        {
            get { return _volChartHeightRate; }
            set 
            {
                // Only rates strictly between 0 and 1 are kept; others are ignored.
                if(value > 0f && value < 1f)
                {
                    _volChartHeightRate = value;
                }                
            }
        }

        public void Reset(System.Drawing.Rectangle canvasRect)
        {
            _canvasRect = canvasRect;

            Init();
        }

		#region IStockChartSize メンバ

		public System.Drawing.Rectangle YearChartRect
		{
			get { return _yearRect; }
		}

		public System.Drawing.Rectangle MonthChartRect
		{
			get { return _monthRect; }
		}

		public System.Drawing.Rectangle VolumeChartRect
		{
			get { return _volRect; }
		}

		public System.Drawing.Rectangle MainChartRect
		{
			get { return _mainRect; }
		}

		public System.Drawing.Rectangle LeftPriceRect
		{
			get { return new Rectangle(0, _mainRect.Top, PriceTextWidth, _mainRect.Height); }
		}

		public System.Drawing.Rectangle RightPriceRect
		{
			get { return new Rectangle(_canvasRect.Right - PriceTextWidth, _mainRect.Top, PriceTextWidth, _mainRect.Height); }
		}

		public System.Drawing.Rectangle TitleRect
		{
			get { return _titleRect; }
		}

        #endregion

        #region IStockChartSize メンバ


        public System.Drawing.Rectangle CanvasRect
        {
            get { return _canvasRect; }
        }

        public int PriceTextWidth
        {
            get { return this._priceTextWidth; }
            set { this._priceTextWidth = value; }
        }

        public int CalenderLineHeight
        {
            get { return this._monthLineHeight; }
            set { this._monthLineHeight = value; }
        }

        public int Margin
        {
            get { return this._margin; }
            set { this._margin = value; }
        }

        public int TitleHeight
        {
            get { return this._titleHeight; }
            set { this._titleHeight = value; }
        }

        #endregion
    }
}

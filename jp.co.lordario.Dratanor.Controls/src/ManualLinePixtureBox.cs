/*
 * The overlay starts hidden and disabled. Assigning Parent places it inside a chart, shows it and
 * subscribes it to the chart's mouse, size and redraw events. While IsDrawable is true, a
 * left-button press records the start pixel and data point, and dragging draws a preview from
 * there to the pointer. Releasing stores the line's start and end dates and prices and redraws all
 * lines. The painter keeps two lists: Prices holds the stored lines, and Lines holds pixel
 * segments that DrawAllLines rebuilds from Prices. The overlay's own mouse events are passed on to
 * the parent chart.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using jp.co.lordario.Dratanor.Chart;
using System.Drawing.Drawing2D;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls
{
    /// <summary>
    /// A transparent overlay on a DratanorChartBox for drawing trend lines by hand. Lines are stored
    /// as date and price pairs and are projected to pixels again on every redraw, so they follow
    /// chart scrolling and resizing.
    /// </summary>
    public class ManualLinePixtureBox : PictureBox
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the stored line list, the pixel line list and the pen settings. Every drawing call
        /// here goes through it.
        /// </summary>
        private ManualLinePainter _painter;
        private bool _isDrawable;

        /// <summary>
        /// _startPoint is the press position in pixels, used for the drag preview.
        /// _startMouseEventArgs keeps the data index and price at the press, which are stored when
        /// the button is released.
        /// </summary>
        private Point _startPoint;
        private ChartMouseMoveEventArgs _startMouseEventArgs;

        private DratanorChartBox _chart;
        private bool _isDrawing;
        private bool _smoothing;

        public ManualLinePixtureBox()
        {
            InitializeComponent();
            this.Enabled = false;
            this.Visible = false;

            _painter = new ManualLinePainter();

            base.MouseDown += new MouseEventHandler(ManualLinePixtureBox_MouseDown);
            base.MouseMove += new MouseEventHandler(ManualLinePixtureBox_MouseMove);
            base.MouseUp += new MouseEventHandler(ManualLinePixtureBox_MouseUp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Property

        /// <summary>
        /// LinePinterを取得します
        /// </summary>
        private ManualLinePainter LinePainter
        {
            get { return _painter; }
        }

        /// <summary>
        /// 線が引けるかどうかを取得または設定します
        /// </summary>
        public bool IsDrawable
        {
            get { return _isDrawable; }
            set
            {
                _isDrawable = value;

                // Turning drawing on creates a bitmap at the control's size if there is none.
                // Turning it off erases the image and also clears all stored lines.
                if (value && base.Image == null)
                    base.Image = new Bitmap(base.Width, base.Height);

                if (!value && base.Image != null)
                    Clear();
                
            }
        }

        /// <summary>
        /// 線を引いている最中かどうかを取得します
        /// </summary>
        private bool IsDrawing
        {
            get { return _isDrawing; }
            set { _isDrawing = value; }
        }

        /// <summary>
        /// Graphicsを作ります
        /// </summary>
        /// <returns></returns>
        private Graphics CreateGraphic()
        {
            Graphics g = Graphics.FromImage(this.Image);

            // Applies to every Graphics this control creates, so the preview and the final lines
            // are smoothed the same way.
            if (this.Smoothing)
                g.SmoothingMode = SmoothingMode.AntiAlias;

            return g;
        }

        #endregion

        #region Proterty

        /// <summary>
        /// 線の色を取得または設定します
        /// </summary>
        public Color LineColor
        {
            get
            {
                return this.LinePainter.LineColor;
            }
            set
            {
                this.LinePainter.LineColor = value;
            }
        }

        /// <summary>
        /// 親コントロールを取得または設定します
        /// </summary>
        [Browsable(false)]
        public DratanorChartBox Parent
        {
            get { return this._chart; }
            set { 
                // A null value is ignored and leaves the current chart as it is. Otherwise the
                // overlay joins the chart's controls, becomes visible and enabled, and starts
                // listening to the chart.
                if(value == null) return;

                this._chart = value;

                base.Parent = value;
                base.Visible = base.Enabled = true;

                _chart.SizeChanged += new EventHandler(ManualLinePixtureBox_SizeChanged);
                _chart.MouseUpOnChart += new MouseMoveOnChartEventHandler(_chart_MouseUpOnChart);
                _chart.MouseDownOnChart += new MouseMoveOnChartEventHandler(_chart_MouseDownOnChart);
                _chart.MouseMoveOnChart += new MouseMoveOnChartEventHandler(_chart_MouseMoveOnChart);
                _chart.ChartDrawed += new EventHandler(_chart_ChartDrawed);
            }
        }

        /// <summary>
        /// 線の太さを取得または設定します
        /// </summary>
        public float LineWidth
        {
            get { return this.LinePainter.LineWidth; }
            set { this.LinePainter.LineWidth = value; }
        }

        /// <summary>
        /// 平滑化するかどうかを取得または設定します
        /// </summary>
        public bool Smoothing
        {
            get { return this._smoothing; }
            set { this._smoothing = value; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// すべての線を引きます
        /// </summary>
        public void DrawAllLines()
        {
            // The pixel list is rebuilt from the stored dates and prices on every call. After a
            // scroll or rescale, the same date and price map to new coordinates.
            LinePainter.Lines.Clear();

            foreach (ManualLinePainter.LinePricePoint p in LinePainter.Prices)
            {
                LinePainter.AddLinePoint(
                    new PointF(
                        this.Parent.GetXFromDate(p.StartDate),
                        this.Parent.GetYFromPrice(p.StartPrice)
                    ),
                    new PointF(
                        this.Parent.GetXFromDate(p.EndDate),
                        this.Parent.GetYFromPrice(p.EndPrice)
                    )
                );
            }

            using (Graphics g = this.CreateGraphic())
            {
                // DrawAllLines clears the image to transparent before it draws the lines again.
                LinePainter.DrawAllLines(g);
            }

            base.Refresh();
        }

        private void SetNewImage()
        {
            // The old bitmap is disposed before the replacement is created at the control's
            // current size.
            if (this.Image != null)
            {
                this.Image.Dispose();
            }

            this.Image = new Bitmap(base.Width, base.Height);
        }

        /// <summary>
        /// すべてを消去します
        /// </summary>
        private void Clear()
        {
            // Both lists are cleared, so a later DrawAllLines draws nothing. The image, if there
            // is one, is cleared to transparent.
            this.LinePainter.Lines.Clear();
            this.LinePainter.Prices.Clear();

            if (this.Image == null)
                return;

            using (Graphics g = CreateGraphic())
            {
                g.Clear(Color.Transparent);
                base.Refresh();
            }
        }

        /// <summary>
        /// 一個前の線を削除します.
        /// </summary>
        public void DeleteLine()
        {
            // Removes the most recently added line, then redraws the rest. It does nothing when no
            // lines are stored.
            if (LinePainter.Prices.Count == 0)
                return;

            LinePainter.Prices.RemoveAt(LinePainter.Prices.Count - 1);

            DrawAllLines();
        }

        /// <summary>
        /// すべての線を消します
        /// </summary>
        public void DeleteLines()
        {
            Clear();
        }
     
        #endregion

        #region Component Designer generated code
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        private void ManualLinePixtureBox_SizeChanged(object sender, EventArgs e)
        {
            // When drawable, a size change gets a new bitmap at the current size, and the lines
            // are projected onto it again.
            if (this.IsDrawable)
            {
                this.SetNewImage();
                this.DrawAllLines();
            }
        }

        private void _chart_MouseMoveOnChart(object sender, ChartMouseMoveEventArgs e)
        {
            // Runs only during a left-button drag that started on this overlay while drawing was
            // allowed.
            if (!this.IsDrawing || !this.IsDrawable || e.MouseEventArg.Button != MouseButtons.Left)
                return;
        
            using (Graphics g = CreateGraphic())
            {
                // Draws the preview segment from the press point to the current pointer position.
                this.LinePainter.DrawTempLine(
                    g,
                    this._startPoint,
                    new Point(e.MouseEventArg.X, e.MouseEventArg.Y)
                    );
            }

            base.Refresh();
        }

        private void _chart_MouseDownOnChart(object sender, ChartMouseMoveEventArgs e)
        {
            if (!this.IsDrawable || e.MouseEventArg.Button != MouseButtons.Left)
                return;

            // Starts a drag. The press is kept both as pixels and as chart data, for the preview
            // and for storing the line.
            this.IsDrawing = true;
            this._startPoint = new Point(e.MouseEventArg.X, e.MouseEventArg.Y);
            this._startMouseEventArgs = e;

            // Makes sure a bitmap exists before any drawing during the drag.
            if(this.Image == null)
                base.Image = new Bitmap(base.Width, base.Height);
        }

        private void _chart_MouseUpOnChart(object sender, ChartMouseMoveEventArgs e)
        {
            if (!this.IsDrawing || !this.IsDrawable || e.MouseEventArg.Button != MouseButtons.Left)
                return;

            // The press and release data indexes become market dates through the chart's
            // StockData, and the prices come from the event arguments. The line is stored in data
            // terms, so it can be projected again later.
            this.LinePainter.AddPricePoint(
                this.Parent.DratanorData.StockData[this._startMouseEventArgs.DataIndex].MarketDate,
                this.Parent.DratanorData.StockData[e.DataIndex].MarketDate,
                this._startMouseEventArgs.StockPrice,
                e.StockPrice
            );

            this.DrawAllLines();

            this.IsDrawing = false;
        }

        private void ManualLinePixtureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the overlay's mouse events to the chart underneath, so the chart still reacts
            // to the pointer while the overlay covers it.
            this.Parent.PerformMouseDown(e);
        }

        private void ManualLinePixtureBox_MouseMove(object sender, MouseEventArgs e)
        {
            this.Parent.PerformMouseMove(e);
        }

        private void ManualLinePixtureBox_MouseUp(object sender, MouseEventArgs e)
        {
            this.Parent.PerformMouseUp(e);
        }

        private void _chart_ChartDrawed(object sender, EventArgs e)
        {
            // Every chart redraw projects and draws the lines again, keeping them aligned with the
            // chart.
            if (this.IsDrawable)
                DrawAllLines();
        }
    }

}

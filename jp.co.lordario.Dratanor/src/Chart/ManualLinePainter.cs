/*
 * Keeps two lists of line segments, one in date and price terms and one in drawing coordinates,
 * and draws the coordinate list onto a Graphics surface with one shared color and width.
 * DrawAllLines wipes the surface and redraws every stored segment. DrawTempLine does the same and
 * then adds one segment that is not stored, so the next full redraw removes it. Only the
 * coordinate list takes part in drawing here.
 */
using System.Collections;
using System.Drawing;
using System;

namespace jp.co.lordario.Dratanor.Chart
{
	public class ManualLinePainter
    {
        #region Field
        /// <summary>
        /// Both lists are handed out directly through Prices and Lines and accept any object; the
        /// Add methods put in LinePricePoint and LinePoint items.
        /// </summary>
        private ArrayList _pricePoints;

        private ArrayList _linePoints;

        private Color _lineColor;

        private float _lineWidth;

        #endregion Field

        #region ProtectedProperty
        #endregion ProtectedProperty

        #region Constructor

        public ManualLinePainter()
        {
            _linePoints = new ArrayList();
            _pricePoints = new ArrayList();

            _lineColor = Color.Black;
            _lineWidth = 1.0f;
        }
        #endregion Constructor
        #region Property
        public ArrayList Prices
        {
            get { return _pricePoints; }
        }

        public ArrayList Lines
        {
            get { return _linePoints; }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        /// <summary>
        /// Values below 1.0 are ignored and the old width kept; for example, setting 0.5 after 2.0
        /// leaves the width at 2.0.
        /// </summary>
        public float LineWidth
        {
            get { return _lineWidth; }
            set
            {
                if (value >= 1.0)
                    _lineWidth = value;
            }
        }

        #endregion Property

        #region Event
        #endregion Event
        #region ProtectedMethod
        #endregion ProtectedMethod
        #region PublicMethod
        public void AddPricePoint(DateTime sd, DateTime ed, double sp, double ep)
        {
            Prices.Add(new LinePricePoint(sd, ed, sp, ep));
        }

        public void AddLinePoint(PointF start, PointF end)
        {
            Lines.Add(new LinePoint(start, end));
        }

        /// <summary>
        /// Clears the whole surface to transparent before drawing, so anything drawn on it earlier
        /// is lost. The foreach casts every item in Lines to LinePoint, so an item of another type
        /// added through the Lines list throws InvalidCastException. The pen is disposed once all
        /// lines are drawn.
        /// </summary>
        public void DrawAllLines(Graphics g)
        {
            if (g == null)
                throw new ArgumentNullException("g");

            g.Clear(Color.Transparent);

            using (Pen p = new Pen(LineColor, LineWidth))
            {
                foreach (LinePoint linePoint in Lines)
                {
                    g.DrawLine(p, linePoint.Start, linePoint.End);
                }
            }
        }

        /// <summary>
        /// Redraws the stored lines and then draws start to end on top, without adding that segment
        /// to Lines. A null g is caught by DrawAllLines before any drawing.
        /// </summary>
        public void DrawTempLine(Graphics g, PointF start, PointF end)
        {
            DrawAllLines(g);

            using (Pen p = new Pen(LineColor, LineWidth))
            {
                g.DrawLine(p, start, end);
            }
        }
        #endregion PublicMethod

        #region PrivateMethod
        #endregion PrivateMethod

        #region Internal clas
        /// <summary>
        /// A segment in drawing coordinates; the parameterless constructor leaves both ends at the
        /// default PointF, (0, 0).
        /// </summary>
        public class LinePoint
        {
            private PointF _start;

            private PointF _end;

            public LinePoint()
            {
            }

            public LinePoint(PointF start, PointF end)
            {
                _start = start;
                _end = end;
            }

            #region Property
            public PointF Start
            {
                get { return _start; }
                set { _start = value; }
            }

            public PointF End
            {
                get { return _end; }
                set { _end = value; }
            }
            #endregion Property
        }

        /// <summary>
        /// A segment in date and price terms; nothing in this class converts it to drawing
        /// coordinates.
        /// </summary>
        public class LinePricePoint
        {
            #region Field

            private DateTime _startDate;

            private DateTime _endDate;

            private double _startPrice;

            private double _endPrice;

            #endregion Field

            #region ProtectedProperty
            #endregion ProtectedProperty

            #region Constructor

            public LinePricePoint()
            {
            }

            public LinePricePoint(DateTime startDate, DateTime endDate, double startPrice, double endPrice)
            {
                _startDate = startDate;
                _endDate = endDate;
                _startPrice = startPrice;
                _endPrice = endPrice;
            }
            #endregion Constructor
            #region Property

            public DateTime StartDate
            {
                get { return _startDate; }
                set { _startDate = value; }
            }

            public DateTime EndDate
            {
                get { return _endDate; }
                set { _endDate = value; }
            }

            public double StartPrice
            {
                get { return _startPrice; }
                set { _startPrice = value; }
            }

            public double EndPrice
            {
                get { return _endPrice; }
                set { _endPrice = value; }
            }
            #endregion Property
        }
        #endregion
    }
}

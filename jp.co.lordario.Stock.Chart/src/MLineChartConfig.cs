/*
 * Holds display settings for a moving-average line. Beyond what the base class keeps (average day
 * count, visibility, the trend-none color and the day-fixed flag), it stores a non-empty type
 * name, colors for upward and downward slope, a comparison day count and a pen width.
 */
using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
    [Serializable()]
    public class MLineChartConfig : MoveAverageChartConfig
    {
        private Color _trendUpColor;
        private Color _trendDownColor;

        private Int32 _compareDay;

        private Int32 _penSize;

		private string _type;

		/// <summary>
		/// Shorthand that passes dayFixed as true to the full constructor.
		/// </summary>
		public MLineChartConfig(String type, Int32 averageDay, Int32 compareDay, Boolean visible, Color trendNone, Color trendUP, Color trendDown, Int32 penSize)
			: this(type, averageDay, true, compareDay, visible, trendNone, trendUP, trendDown, penSize)
		{
		}

		public MLineChartConfig(String type, Int32 averageDay, Boolean dayFixed, Int32 compareDay, Boolean visible, Color trendNone, Color trendUP, Color trendDown, Int32 penSize)
			: base(averageDay, visible, trendNone, dayFixed)
		{
			// The type name is required here: null or empty input throws. The Type setter instead
			// ignores such values without an error.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (type.Length == 0)
			{
				throw new ArgumentException("param is empty", "type");
			}
			_type = type;

			this._trendUpColor = trendUP;
			this._trendDownColor = trendDown;
			this._compareDay = compareDay;
			this._penSize = penSize;
		}

        #region プロパティタイプ

        /// <summary>
        /// 傾きが上昇の色を設定します。
        /// </summary>
        public Color TrendUpColor
        {
            get { return _trendUpColor; }
            set { _trendUpColor = value; }
        }

        /// <summary>
        /// 傾きが下降の色を設定します。
        /// </summary>
        public Color TrendDownColor
        {
            get { return _trendDownColor; }
            set { _trendDownColor = value; }
        }

        /// <summary>
        /// 傾きを調べる日数を設定/取得します。
        /// </summary>
        public Int32 CompareDay
        {
            get { return _compareDay; }
            set { _compareDay = value; }
        }

        /// <summary>
        /// 線の太さをセット/取得します。
        /// </summary>
        public Int32 PenSize
        {
            get { return _penSize; }
            set { _penSize = value; }
        }

		/// <summary>
		/// ライン名を設定/取得します。
		/// </summary>
		public String Type
		{
			get { return _type; }
			// Null or empty values are dropped, so the type stays non-empty as the constructor
			// requires.
			set
			{
				if ((value == null) || (value.Length == 0))
					return;

				this._type = value;
			}
		}

        #endregion

    }
}

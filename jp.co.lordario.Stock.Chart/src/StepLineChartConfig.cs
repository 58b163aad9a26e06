/*
 * Serializable settings for the step trade line chart. It holds the colors for the step, go and
 * withdraw lines, the number of days each horizontal line extends, the IsDrawNoneReach flag and
 * visibility.
 */
using System;
using System.Drawing;

namespace jp.co.lordario.Stock.Chart
{
    [Serializable()]
    public class StepLineChartConfig : IChartConfig
    {
        private Boolean _visible = false;
        private Color _stepLineColor;
        private Color _goLineColor;
        private Color _withdrowLineColor;

        private Int32 _lineDays;
        private Boolean _isDrawNoneReach = false;

        public StepLineChartConfig(Boolean visible, Color stepColor, Color goColor, Color withdrawColor, Int32 lineDays, Boolean drawNoneReach)
        {
            _stepLineColor = stepColor;
            _goLineColor = goColor;
            _withdrowLineColor = withdrawColor;

            _lineDays = lineDays;
            // A negative day count becomes 0 here. The LineDays setter instead ignores negative
            // values and keeps the old count, so the count never drops below 0.
            if (_lineDays < 0)
            {
                _lineDays = 0;
            }

            _isDrawNoneReach = drawNoneReach;

            _visible = visible;
        }

        #region プロパティ

        public Color StepColor
        {
            get { return _stepLineColor; }
            set { _stepLineColor = value; }
        }

        public Color GoColor
        {
            get { return _goLineColor; }
            set { _goLineColor = value; }
        }

        public Color WithdrawColor
        {
            get { return _withdrowLineColor; }
            set { _withdrowLineColor = value; }
        }

        public Int32 LineDays
        {
            get { return _lineDays; }
            set
            {
                // Values below 0 are ignored, so the previous count is kept.
                if (value >= 0)
                {
                    _lineDays = value;
                }
            }
        }

        public Boolean IsDrawNoneReach
        {
            get { return _isDrawNoneReach; }
            set { _isDrawNoneReach = value; }
        }

        public Boolean Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        #endregion

    }
}

/*
 * Carries the index chart type selected for a change to the event's handlers; the value is fixed
 * at construction and can only be read afterwards.
 */
using System;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
    /// <summary>
    /// インデックスチャートを変更するイベント
    /// </summary>
    public class IndexChartChangeEventArgs : EventArgs
    {
        private DratanorIndexChartType _chartType;

        public IndexChartChangeEventArgs(DratanorIndexChartType chartType)
        {
            _chartType = chartType;
        }

        public DratanorIndexChartType ChartType
        {
            get { return _chartType; }
        }
    }
}

/*
 * Draws horizontal step-trade lines over daily price data. From the bar at the go date, it draws
 * the go line and, if a withdraw fraction is set, the withdraw line. It then walks each later bar
 * and draws a short line whenever the close reaches the next step price. After each line the
 * target moves by GoPoint × Interval, upward for Buy and downward otherwise. ReadyToDraw requires
 * StepLineConfig and ChartConfig to be assigned.
 */
using System;
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    public class StepTradeLineChart : StockChartBase
    {
        /// <summary>
        /// Extra pixels a line may extend past the right edge of the client area.
        /// </summary>
        private const Int32 RIGHT_EX_WIDTH = 20;

        private StepLineChartConfig _chartConfig = null;
        private StepLineConfig _stepConfig = null;

        public StepTradeLineChart(Boolean visible)
            : base(visible)
        {
        }

        // x1, x2の表示位置を調整
        private void AdjustXPoint(ref float x1, ref float x2)
        {
            // Clamps x1 to the left edge, keeps x2 at or after x1, and caps x2 at the right edge
            // plus RIGHT_EX_WIDTH.
            if (x1 < ClientRect.Left)
            {
                x1 = ClientRect.Left;
            }

            if (x2 < x1)
            {
                x2 = x1;
            }

            if (x2 > (ClientRect.Right + RIGHT_EX_WIDTH))
            {
                x2 = ClientRect.Right + RIGHT_EX_WIDTH;
            }
        }

        protected override void DrawChart(Graphics g)
        {
            DateTime goDate = StepLineConfig.GoDate;
            // A go date after the last shown date leaves nothing in view to draw.
            if (goDate.Date > ChartSpan.EndDate.Date)
            {
                return;
            }

            if (_pen == null)
            {
                _pen = new Pen(ChartConfig.GoColor);
            }

            // GO日 or startIndexが開始位置
            float x1, x2;
            Int32 index = StockData.IndexOf(StepLineConfig.GoDate, true);

            // Goラインは引いているか?
            Int32 goDrawDate = index + _chartConfig.LineDays;         // Goラインを引く最終日
            // The go line covers LineDays bars from the go bar and is skipped when it ends before
            // the first visible bar. Example: go index 10, LineDays 5 and DataStartIndex 12 give
            // 15, so the line is drawn.
            if (goDrawDate >= ChartSpan.DataStartIndex)
            {
                // x is the center of the bar's day slot, half a day past its left edge and
                // measured from the first visible bar.
                x1 = ClientRect.Left + PixelPerDay * (index - ChartSpan.DataStartIndex) + PixelPerDay / 2;
                x2 = x1 + PixelPerDay * _chartConfig.LineDays;
                AdjustXPoint(ref x1, ref x2);

                _pen.Color = _chartConfig.GoColor;
                DrawStepLine(g, x1, x2, GetYPosition(StepLineConfig.GoPoint));

                // WithdrawPoint is a fraction of GoPoint; GetWithdrawY places the line below
                // GoPoint for Buy and above it otherwise.
                if (StepLineConfig.WithdrawPoint > 0.0)
                {
                    // 撤退ライン
                    _pen.Color = _chartConfig.WithdrawColor;
                    DrawStepLine(g, x1, x2, GetWithdrawY());
                }
            }

            // ここから折返しライン
            _pen.Color = ChartConfig.StepColor;
            // The first target is one step beyond GoPoint, not GoPoint itself.
            Double stepPoint = CalcNextStepPoint(StepLineConfig.GoPoint);

            // The loop starts at the go bar even before the visible range, so stepPoint has
            // already advanced through earlier closes when visible bars are reached. Lines on
            // hidden bars are clamped to the left edge.
            for (Int32 loop = index; loop <= ChartSpan.DataEndIndex; loop++)
            {
                x1 = ClientRect.Left + PixelPerDay * (loop - ChartSpan.DataStartIndex) + PixelPerDay / 2;
                x2 = x1 + PixelPerDay * _chartConfig.LineDays;

                AdjustXPoint(ref x1, ref x2);

                // A while loop rather than an if, so a single close that passes several targets
                // draws a line for each of them. Policies other than Buy and Sel draw no step
                // lines.
                if (StepLineConfig.Policy == StepTradeLinePolicy.Buy)
                {
                    // 上昇時の折り返し
                    while (stepPoint <= this.StockData[loop].ClosePrice)
                    {
                        // 終値が設定値に到達
                        DrawStepLine(g, x1, x2, GetYPosition(stepPoint));
                        stepPoint = CalcNextStepPoint(stepPoint);
                    }
                }
                else if (StepLineConfig.Policy == StepTradeLinePolicy.Sel)
                {
                    // 下降時の折り返し
                    while (stepPoint >= this.StockData[loop].ClosePrice)
                    {
                        // 終値が設定値に到達
                        DrawStepLine(g, x1, x2, GetYPosition(stepPoint));
                        stepPoint = CalcNextStepPoint(stepPoint);
                    }
                }
            }
        }

        // stepPointから算出された次のstepPointを返す
        private Double CalcNextStepPoint(Double currentPoint)
        {
            if (StepLineConfig.Policy == StepTradeLinePolicy.Buy)
            {
                // Example: GoPoint 1000 and Interval 0.05 give targets of 1050, 1100 and so on for
                // Buy, and 950, 900 and so on otherwise.
                return currentPoint + (StepLineConfig.GoPoint * StepLineConfig.Interval);
            }
            else
            {
                return currentPoint - (StepLineConfig.GoPoint * StepLineConfig.Interval);
            }
        }

        // 撤退ラインのY座標を返す
        private float GetWithdrawY()
        {
            if (StepLineConfig.Policy == StepTradeLinePolicy.Buy)
            {
                // Example: GoPoint 1000 and WithdrawPoint 0.1 put the line at 900 for Buy and at
                // 1100 otherwise.
                return GetYPosition(StepLineConfig.GoPoint * (1 - StepLineConfig.WithdrawPoint));
            }
            else
            {
                return GetYPosition(StepLineConfig.GoPoint * (1 + StepLineConfig.WithdrawPoint));
            }
        }

        // StepLineを描画
        private void DrawStepLine(Graphics g, float x1, float x2, float y)
        {
            // A line whose price falls outside the client's vertical range is skipped, not
            // clamped.
            if (y < ClientRect.Top || y > ClientRect.Bottom)
            {
                return;
            }

            g.DrawLine(_pen, new PointF(x1, y), new PointF(x2, y));
        }

        // 描画条件を満たしているかを返す
        protected override bool ReadyToDraw()
        {
            // Only daily data is drawn, and a positive go price, withdraw point and interval are
            // required; a zero go price or interval would leave stepPoint unchanged and the step
            // loops in DrawChart would never end.
            return base.ReadyToDraw() && _stepConfig != null && _chartConfig != null &&
                StepLineConfig.Use && StepLineConfig.GoPoint > 0.0 && StepLineConfig.WithdrawPoint > 0.0 &&
                StepLineConfig.Interval > 0.0 && _chartConfig.Visible &&
                _stockData.DataType.DataType == EnumStockDataType.Day;
        }

        // プロパティ
        #region プロパティ

        /// <summary>
        /// ステップトレードラインの設定を保持します。
        /// </summary>
        public StepLineConfig StepLineConfig
        {
            get { return _stepConfig; }
            set { _stepConfig = value; }
        }

        /// <summary>
        /// ステップトレードラインチャートの設定を保持します。
        /// </summary>
        public StepLineChartConfig ChartConfig
        {
            get { return _chartConfig; }
            set { _chartConfig = value; }
        }

        #endregion

    }
}

/*
 * Draws two stepped lines, one for the highs and one for the lows of the data, from the first
 * index given by SetStartPosition. For each index it draws a vertical riser at the slot's left
 * edge, from the previous value to the new one, then a horizontal tread across the slot at the new
 * value. A high step is drawn only when both ends are at or below the top edge. A low step is
 * drawn only when both ends are at or above one pixel past the bottom edge. Both pens are created
 * once and recoloured only when the config colour differs.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// 高値、安値を表すチャートを表現します。
    /// </summary>
    public class HighLowLineChart : AnalysisChartBase {
        /// <summary>チャート変身用データ配列</summary>
        protected IVisibleHighLowLine _data;
        /// <summary>高値表示用ペン</summary>
        protected Pen _highPen;
        /// <summary>安値表示用ペン</summary>
        protected Pen _lowPen;

        /// <summary>
        /// HighLowLineChartオブジェクトを初期化します。
        /// </summary>
        public HighLowLineChart(bool visible)
            : base(visible) {
        }

        /// <summary>
        /// 実際に Graphics オブジェクトに対してチャートを描画します。
        /// </summary>
        /// <param name="g">描画を行う Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            // ペンを作成
            if (_highPen == null)
                _highPen = new Pen(_data.Config.HighColor);
            if (_lowPen == null)
                _lowPen = new Pen(_data.Config.LowColor);

            // ペンの色を更新
            if (_highPen.Color != _data.Config.HighColor)
                _highPen.Color = _data.Config.HighColor;
            // Colours are compared before they are assigned, so a pen is touched only when its
            // config colour has changed.
            if (_lowPen.Color != _data.Config.LowColor)
                _lowPen.Color = _data.Config.LowColor;

            // 設定
            int index;
            float prevX;
            // Fills in the starting X and the first index from the data's own start index.
            SetStartPosition(_data.StartIndex, out prevX, out index, false);

            float xPos = prevX;
            // The previous values start at the first index itself, so the first riser has zero
            // length and only the tread shows.
            float prevYHigh = GetYPosition(_data[index].High);
            float prevYLow = GetYPosition(_data[index].Low);
            HighLowValue pt;

            for (int i = index; i <= _chartSpan.DataEndIndex; i++) {
                pt = _data[i];
                
                // X位置計算
                xPos += _pixelPerDay;

                float yPosHigh = GetYPosition(pt.High);
                float yPosLow = GetYPosition(pt.Low);


                // Low steps may reach one pixel below the client bottom and still be drawn.
                float bottom = _clientRect.Bottom + 1;
                // 高値描画
                if (prevYHigh >= _clientRect.Top 
                    && yPosHigh >= _clientRect.Top) {
                    
                    // Each two-point polygon draws a single segment. The riser sits at prevX, then
                    // the tread runs from prevX to xPos at the new high.
                    g.DrawPolygon(_highPen, new PointF[] { 
                        new PointF(prevX, prevYHigh), 
                        new PointF(prevX, yPosHigh) });
                    g.DrawPolygon(_highPen, new PointF[] {
                        new PointF(prevX, yPosHigh), 
                        new PointF(xPos, yPosHigh) });
                }
                // 安値描画

                if (prevYLow <= bottom
                    && yPosLow <= bottom) {

                    g.DrawPolygon(_lowPen, new PointF[] { 
                        new PointF(prevX, prevYLow), 
                        new PointF(prevX, yPosLow) });
                    g.DrawPolygon(_lowPen, new PointF[] {
                        new PointF(prevX, yPosLow), 
                        new PointF(xPos, yPosLow) });
                }

                // The current point becomes the start of the next index's riser.
                prevX = xPos;
                prevYHigh = yPosHigh;
                prevYLow = yPosLow;
            }
        }

        /// <summary>
        /// 描画が可能かどうか確認します。継承先で実装してください。
        /// 表示期間はすでに確認済みの状態です。
        /// </summary>
        /// <returns>描画可能ならば true 描画不可能ならば false</returns>
        protected override bool ReadyToDraw() {
            // Rejects data that is hidden, empty, or whose start index is negative or not before
            // the span's end index.
            return base.ReadyToDraw()
                && _data != null
                && _data.Visible
                && _data.Count > 0
                && _data.StartIndex >= 0
                && _data.StartIndex < _chartSpan.DataEndIndex;
        }

        /// <summary>
        /// チャートのデータを取得または設定します。
        /// </summary>
        public IVisibleHighLowLine HighLowLine {
            get { return _data; }
            set { _data = value; }
        }
    }
}

/*
 * Draws a moving average line whose segments are coloured by trend. The MLineData setter points
 * the inherited Ave at the same object as _md. Y values come from that average, and each segment's
 * colour comes from the trend stored in _md at the segment's end index. Segments join the centres
 * of neighbouring day slots and are skipped when either end falls outside the client rectangle
 * vertically. ReadyToDraw adds checks on the MLine data, and a need for more than one session day,
 * to the base moving-average checks.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.Chart {
    /// <summary>
    /// MLineの移動平均をチャートにプロットします
    /// </summary>
    public class MLineChart : MoveAverageChart {

        #region フィールド(private)

        /// <summary>MLineの移動平均データ</summary>
        private VisibleMLineData _md;

        #endregion

        #region コンストラクタ(public)

        /// <summary>
        /// MLineChartクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="visible">表示するならば true 表示しないならば false</param>
        public MLineChart(bool visible) : base(visible) {
        }

        #endregion

        #region メソッド(protected)

        /// <summary>
        /// 実際に Graphics オブジェクトに対してチャートを描画します。
        /// </summary>
        /// <param name="g">描画を行う Graphics オブジェクト</param>
        protected override void DrawChart(Graphics g) {
            // The pen width is taken from the config only when the pen is first made, and its
            // first colour is replaced before any line is drawn.
            if (_pen == null) {
                _pen = new Pen(_ave.Config.LineColor);
                _pen.Width = _md.Config.PenSize;
            }

            // 設定
            int index;
            float prevX;
            SetStartPosition(_md.StartIndex, out prevX, out index, false);
            float xPos;
            // The first point is the start index itself, and the loop begins one index later, so
            // each pass draws from the previous point to the current one.
            float prevY = GetYPosition(_ave[index]);
            index++;
            // Points are shifted by half a slot so they sit at slot centres. With a left edge of 0
            // and pixelPerDay 8, the first point is at x 4 and the next at 12.
            prevX += _pixelPerDay / 2;
            float yPos;
            _pen.Color = SelectPenColor(_md[index - 1].Trend);
            for (int i = index; i <= _chartSpan.DataEndIndex; i++) {
                xPos = prevX + _pixelPerDay;
                yPos = GetYPosition(_ave[i]);

                MLinePoint data = _md[i];
                // The colour changes only when the trend differs from the previous index, so the
                // segment ending at index i takes the trend of i.
                if (data.Trend != _md[i - 1].Trend) {
                    _pen.Color = SelectPenColor(_md[i].Trend);
                }

                // Both ends must lie within the top and bottom edges, otherwise the segment is
                // left out and the line shows a gap.
                if (prevY <= _clientRect.Bottom
                    && prevY >= _clientRect.Top
                    && yPos <= _clientRect.Bottom
                    && yPos >= _clientRect.Top) {

                    g.DrawLine(_pen,
                                prevX,
                                prevY,
                                xPos,
                                yPos);

                }
                prevY = yPos;
                prevX = xPos;
            }
        }

        #endregion

        #region メソッド(private)

        /// <summary>
        /// 指定したトレンド方向に応じたペンの色を返します。
        /// </summary>
        /// <param name="trend">トレンド方向</param>
        /// <returns>指定したトレンド方向に応じたペンの色</returns>
        private Color SelectPenColor(EnumTrend trend) {
            // Any trend other than Up or Down falls back to the plain line colour.
            if (trend == EnumTrend.Up) {
                return _md.Config.TrendUpColor;
            } else if (trend == EnumTrend.Down) {
                return _md.Config.TrendDownColor;
            } else {
                return _md.Config.LineColor;
            }
        }

        #endregion
        #region メソッド(protected)

        /// <summary>
        /// 描画が可能かどうか確認します。継承先で実装してください。
        /// 表示期間はすでに確認済みの状態です。
        /// </summary>
        /// <returns>描画可能ならば true 描画不可能ならば false</returns>
        protected override bool ReadyToDraw() {
            return base.ReadyToDraw()
                && (_md != null)
                && _md.Visible
                && _md.StartIndex > -1
                && _chartSpan.ChartSessionDays > 1;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// MLineの移動平均線データを取得または設定します。
        /// </summary>
        public VisibleMLineData MLineData {
            get { return _md; }
            set {
                // Both references are set to the same object, so the base class reads Y values
                // from it while this class reads trends from it.
                this.Ave = value;
                _md = value;
            }
        }

        #endregion
    }
}

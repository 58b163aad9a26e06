/*
 * Plots a reduce value from brisk frequency data as a line, passing 1 + value to GetYPosition.
 * DrawChart creates the shared pen or recolours it, finds the first visible day, then draws one
 * segment per day. The GetYPosition override pins points above the top edge to ClientRect.Top.
 */
using System;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
	/// <summary>
	/// 活況減退度を表すチャート
	/// </summary>
	public class BriskReduceChart : BriskFrequencyChart
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BriskReduceChart"/> class.
		/// </summary>
		/// <param name="visible">if set to <c>true</c> [visible].</param>
		public BriskReduceChart(bool visible) : base(visible) { }
		#endregion

		#region Protected Methods
		protected override void DrawChart(Graphics g)
		{
			if (_pen == null)
				_pen = new Pen(_data.Config.LineColor);
			else
				_pen.Color = _data.Config.LineColor;
			
			int start = 0;
			float x1 = 0f, x2;
			float y1, y2;

			//描画の開始地点と初点位置を取得
			BriskFrequencyData source = _data.Source.CreateBriskFrequencyData();
			SetStartPosition(source.StartIndex, out x1, out start, false);
			y1 = GetYPosition(1d + source.GetReduceValue(start));
			start++;
			// Points sit at the middle of each day's slot.
			x1 = x1 +  _pixelPerDay/2;

			//描画開始地点から描画
			for(int i = start; i <= ChartSpan.DataEndIndex; i++)
			{
				//次線の描画位置を取得
				x2 = x1 + _pixelPerDay;
				// A segment is drawn only when both ends are inside the vertical bounds. Because
				// the top is already clamped, only points below Bottom get skipped.
				y2 = GetYPosition(1d + source.GetReduceValue(i));

				//クリップ判定
				if (y1 <= ClientRect.Bottom && y1 >= ClientRect.Top && y2 <= ClientRect.Bottom && y2 >= ClientRect.Top)
					g.DrawLine(_pen, x1, y1, x2, y2);

				//y1,x1を次線の開始地点とする
				y1 = y2;
				x1 = x2;
			}
		}

		///<exception cref="ArgumentNullException">引数がnull</exception>
        protected override float GetYPosition(double value)
		{
			// Only the top is clamped here; values below the bottom are left to the clip test in
			// DrawChart.
			float result =  base.GetYPosition(value);
			if (result < ClientRect.Top)
				result = (float)ClientRect.Top;
			return result;
		}

		#endregion
	}
}

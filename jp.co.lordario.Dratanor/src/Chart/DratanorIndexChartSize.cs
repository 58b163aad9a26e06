/*
 * Same layout as DratanorChartSize, except the main area reaches down to the month row, covering
 * the band the base gives to the volume chart.
 */
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
	public class DratanorIndexChartSize : DratanorChartSize
	{
		public DratanorIndexChartSize() { }
        public DratanorIndexChartSize(Rectangle rect) : base( rect ) { }

		protected override void Init()
		{
			base.Init();

			// 親クラスからYearを取ってこない
			_mainRect = new System.Drawing.Rectangle(_monthRect.Left, _canvasRect.Top + (TitleHeight + Margin * 2), _monthRect.Width, _monthRect.Top - (TitleHeight + Margin * 2));
            _titleRect = new System.Drawing.Rectangle(0, 0, _canvasRect.Width, TitleHeight);
		}

	}


}

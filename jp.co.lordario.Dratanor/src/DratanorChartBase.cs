using System.Drawing;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Base for overlays drawn from analysed data, and not ready to draw until DratanorData is set.
	/// </summary>
	public abstract class DratanorChartBase : StockChartBase
	{
		protected DratanorAnalizedData _dratanorData = null;

		protected abstract override void DrawChart(Graphics g);

		public DratanorChartBase(bool visible) : base(visible) { }

		public DratanorAnalizedData DratanorData
		{
			get { return _dratanorData; }
			// Setting null keeps the previous StockData, so ReadyToDraw is what stops drawing
			// after a reset.
			set
			{
				_dratanorData = value;
				if (_dratanorData != null)
				{
					StockData = _dratanorData.StockData;
				}
			}
		}

		protected override bool ReadyToDraw()
		{
			return base.ReadyToDraw() && _dratanorData != null;
		}
	}
}

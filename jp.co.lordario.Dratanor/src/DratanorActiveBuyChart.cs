/*
 * Marks each active buy in the visible span with a vertical line across the chart and a horizontal
 * line at its close price running LineKeepDays days right, coloured by level.
 */
using System;
using System.Drawing;

namespace jp.co.lordario.Dratanor
{
	public class DratanorActiveBuyChart : DratanorChartBase
	{
		/// <summary>
		/// Static, so changing LineKeepDays affects every instance.
		/// </summary>
		private static int _lineKeepDays = 20;

		private DratanorActiveBuyLineConfig _config;

		public static int LineKeepDays
		{
			get { return _lineKeepDays; }
			set { _lineKeepDays = value; }
		}

		public DratanorActiveBuyChart(DratanorActiveBuyLineConfig config)
			: base((config != null) && (config.Visible))
		{
			if (config == null)
			{
				throw new ArgumentNullException(nameof(config));
			}

			_config = config;
		}

		protected override void DrawChart(Graphics g)
		{
			if (_dratanorData.ActiveBuys.Count == 0)
			{
				return;
			}
			for (int i = 0; i < _dratanorData.ActiveBuys.Count; i++)
			{
				if ((_dratanorData.ActiveBuys[i].StockDataIndex >= _chartSpan.DataStartIndex) &&
						(_dratanorData.ActiveBuys[i].StockDataIndex <= _chartSpan.DataEndIndex))
				{
					// The inherited pen is created on first use and recoloured afterwards.
					if (_pen == null)
					{
						_pen = new Pen(GetColor(_dratanorData.ActiveBuys[i].Level));
					}
					else
					{
						_pen.Color = GetColor(_dratanorData.ActiveBuys[i].Level);
					}
					// The line sits mid-slot: left 60, 4 pixels per day, index 105 and start 100
					// give sx 60 + 20 + 2 = 82, and with 20 days ex is 162.
					float sx = _clientRect.Left + _pixelPerDay * (_dratanorData.ActiveBuys[i].StockDataIndex - _chartSpan.DataStartIndex) + _pixelPerDay * 0.5f;
					float ex = sx + _pixelPerDay * _lineKeepDays;
					float y = GetYPosition(_dratanorData.ActiveBuys[i].TargetStock.ClosePrice);
					g.DrawLine(_pen, new PointF(sx, _clientRect.Bottom), new PointF(sx, _clientRect.Top));
					g.DrawLine(_pen, new PointF(sx, y), new PointF(ex, y));
				}
			}
		}

		protected override bool ReadyToDraw()
		{
			return base.ReadyToDraw() && _dratanorData.ActiveBuys != null;
		}

		private Color GetColor(int level)
		{
			// Levels 0 to 2 map to Level1 to Level3; any other level, negative included, uses
			// Level4.
			switch (level)
			{
				case 0:
					return _config.Level1;
				case 1:
					return _config.Level2;
				case 2:
					return _config.Level3;
				default:
					return _config.Level4;
			}
		}
	}
}

/*
 * Base for charts that box analysed signal days. DrawChart walks DratanorData's qualified indexes,
 * keeps those sharing a flag with the subclass's target type, and draws each one with the config
 * the subclass picks. One DrawFrame overload turns an index into a rectangle, and the other paints
 * it.
 */
using System;
using System.Drawing;

using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
	public abstract class BoxChartBase : DratanorChartBase
	{
		private DratanorAnalizedChartConfig _config;

		protected abstract EnumAnalysisType GetTargetAnalysisType();
		protected abstract BalanceBuyChartConfig GetTargetChartConfig(EnumAnalysisType type);

		public BoxChartBase(DratanorAnalizedChartConfig config)
			: base((config != null) && (config.Visible))
		{
			if (config == null)
			{
				throw new ArgumentNullException("config");
			}

			_config = config;
		}

		protected DratanorAnalizedChartConfig ChartConfig
		{
			get { return _config; }
		}

		protected override float GetYPosition(double value)
		{
			var ret = base.GetYPosition(value);
			// Larger y is lower on screen, so prices below the visible range are pinned to the
			// bottom edge.
			if (ret > _clientRect.Bottom)
			{
				ret = _clientRect.Bottom;
			}
			return ret;
		}

		protected virtual bool IsWritable(int index)
		{
			return (_dratanorData[index] & GetTargetAnalysisType()) > 0;
		}

		protected override void DrawChart(Graphics g)
		{
			foreach (int i in DratanorData.QualifiedIndexs)
			{
				if (IsWritable(i))
				{
					DrawFrame(g, i, GetTargetChartConfig(_dratanorData[i]));
				}
			}
		}

		protected override bool ReadyToDraw()
		{
			if (!base.ReadyToDraw())
			{
				return false;
			}
			// A negative start index or no qualified indexes means there is nothing to draw.
			if (_chartSpan.DataStartIndex < 0)
			{
				return false;
			}
			if (_dratanorData.QualifiedIndexs.Length == 0)
			{
				return false;
			}
			return true;
		}

		protected virtual void DrawFrame(Graphics g,
			float x1, float y1, float width, float height, BalanceBuyChartConfig config)
		{
			using (Brush b = new SolidBrush(config.BoxColor))
			{
				g.FillRectangle(b, x1, y1, width, height);
			}
		}

		protected virtual void DrawFrame(Graphics g, int targetIndex, BalanceBuyChartConfig config)
		{
			if (targetIndex > ChartSpan.DataEndIndex)
			{
				return;
			}

			/* 座標計算
			 * X-startMin=(targetIndex - ChartSpan.DataStartIndex) * PixelPerDay
			 * 
			 */
			float x1 = _clientRect.Left + _pixelPerDay * (targetIndex - _chartSpan.DataStartIndex);
			float x2 = x1 + PixelPerDay * config.BoxSpan;
			// A box starting left of the client area is trimmed to the left edge; one lying wholly
			// to the left gets zero width.
			if(x1 < ClientRect.Left)
			{
				x1 = ClientRect.Left;
			}
			if(x2 < x1)
			{
				x2 = x1;
			}
            // With close 1000, BoxTopRate 0.05 and BoxHeightRate 0.1, the box spans prices 1050
            // down to 900.
            float y1 = GetYPosition(DratanorData.StockData[targetIndex].ClosePrice * (1d + config.BoxTopRate));
            float height = GetYPosition(DratanorData.StockData[targetIndex].ClosePrice * (1d - config.BoxHeightRate)) - y1;
			DrawFrame(g,
				x1, y1, x2 - x1, height, config);
		}

	}
}

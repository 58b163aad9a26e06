/*
 * Draws three labelled percentage values for one data index onto the control's image, using the
 * titles as fixed labels with one value rectangle per title. Draw clears the value column,
 * computes each ratio from DratanorData, colours it by its sign and writes it. It then disposes
 * the drawing objects and refreshes the control.
 */
using System.Windows.Forms;
using System.Drawing;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.Controls
{
	public class BalanceBuy2Info : StockPriceInfoEx
	{
		string[] _titles = { "S高変動率", "活性度比率", "浮上率" };

		public BalanceBuy2Info()
		{
		}

		protected override string[] GetFixedTextList()
		{
			return _titles;
		}

		protected override int GetItemCount()
		{
			return _titles.Length;
		}

		public override void Draw(int dataIndex)
		{
			if (!this.IsReadyToDraw) return;

			Graphics gra = Graphics.FromImage(this.Image);
			SolidBrush brush = new SolidBrush(this.DetailBackgroundColor);

			try
			{
				gra.FillRectangle(brush, new Rectangle(_varRectList[0].Location, new Size(_varRectList[0].Width, this.Height)));
				brush.Color = this.DetailForeColor;

				string value = null;
				double sAr = 0;
				for (int i = 0; i < _varRectList.Length; i++)
				{
					switch (i)
					{
						case 0:
							// Compares the S high with the one 25 entries earlier, so 110 against
							// 100 gives +10.00%. Indices below 25 show 0.
							sAr = dataIndex >= 25 ?
								DratanorData.SHighLow[dataIndex].High / DratanorData.SHighLow[dataIndex - 25].High - 1 : 0;
							value = sAr.ToString("+0.00%;-0.00%;0.00%");
							brush.Color = GetColorByPlusMinus(sAr);
							break;
						case 1:
							// Unlike the other two values, this ratio is not reduced by 1, so
							// equal values show +100.00%.
							sAr = DratanorData.SBrisk[dataIndex] / DratanorData.MBrisk[dataIndex];
							value = sAr.ToString("+0.00%;-0.00%;0.00%");
							brush.Color = GetColorByPlusMinus(sAr);
							break;
						case 2:
							sAr = DratanorData.SHighLow[dataIndex].Low / DratanorData.MHighLow[dataIndex].Low - 1;
							brush.Color = GetColorByPlusMinus(sAr);
							value = sAr.ToString("+0.00%;-0.00%;0.00%");
							break;
					}
					gra.DrawString(value, this.DetailFont, brush, _varRectList[i], this.VarTextFormat);
				}
			}
			finally
			{
				brush.Dispose();
				gra.Dispose();
				this.Refresh();
			}
		}
	}
}

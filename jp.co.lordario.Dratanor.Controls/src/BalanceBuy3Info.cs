/*
 * Draws three percentage rows for one data index. The rows are the M-line rise/fall frequency and
 * the dissociation frequencies of the M-line and L-line averages. The value column is painted
 * black, and each figure is drawn in a color that follows its sign.
 */
using System.Windows.Forms;
using jp.co.lordario.Stock.Analysis;
using System.Drawing;

namespace jp.co.lordario.Dratanor.Controls {
	public class BalanceBuy3Info : StockPriceInfoEx {
		/// <summary>
		/// The three row labels, which GetFixedTextList and GetItemCount both read, so a new label
		/// here also changes the row count.
		/// </summary>
		private string[] _titles = new string[]{ "M騰落度", "M乖離度", "L乖離度"};

		public BalanceBuy3Info() {
		}

		protected override string[] GetFixedTextList() {
			return _titles;
		}
		protected override int GetItemCount() {
			return _titles.Length;
		}
		public override void Draw(int dataIndex) {
			if(!IsReadyToDraw) {
				return;
			}
			Graphics g = Graphics.FromImage(Image);
			SolidBrush brush = new SolidBrush(Color.Black);
			try {
				//背景を塗りつぶす
				g.FillRectangle(brush,
						new Rectangle(_varRectList[0].Location,
						new Size(_varRectList[0].Width, Height)));

				brush.Color = DetailForeColor;
				//詳細部の文字列を描画
				string text = null;
				double value = 0;
				for(int i = 0; i < _varRectList.Length; i++) {
					switch(i) {
						case 0:
							// Frequencies are scaled by 100 before formatting, e.g. 0.0123 becomes
							// 1.23 and prints as "+1.23".
							value = (DratanorData.MLine as MLineData)[dataIndex].RiseNFallFreq * 100;
							text = value.ToString("+0.00;-0.00;0.00");
							brush.Color = this.GetColorByPlusMinus(value);
							break;
						case 1:
							value = (DratanorData.MLine as MLineData).Ave.GetDissociateFrequency(dataIndex) * 100;
							brush.Color = this.GetColorByPlusMinus(value);
							text = value.ToString("+0.00;-0.00;0.00");
							break;
						case 2:
							value = (DratanorData.LLine as MLineData).Ave.GetDissociateFrequency(dataIndex) * 100;
							brush.Color = this.GetColorByPlusMinus(value);
							text = value.ToString("+0.00;-0.00;0.00");
							break;
					}
					g.DrawString(text, DetailFont, brush, _varRectList[i], VarTextFormat);
				}
			} finally {
				brush.Dispose();
				g.Dispose();
				// The graphics and brush are released and the control repainted even if a data
				// lookup throws.
				this.Refresh();
			}

		}
	}
}

/*
 * Draws two values for one data index into a stock-price info panel: the reduce value of
 * DratanorData.MBrisk as a signed percentage, and the MBrisk value scaled by 100. The two _titles
 * entries serve as the fixed labels and set the item count, and their order matches the switch
 * cases in Draw.
 */
using System.Drawing;
using System.Windows.Forms;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.Controls
{
	public class BalanceBuy1Info : StockPriceInfoEx
	{
		private string[] _titles = new string[]
		{
			"M活減少率",
			"M活性度"
		};

		/// <summary>
		/// 固定テキストを返す
		/// </summary>
		/// <returns></returns>
		protected override string[] GetFixedTextList()
		{
			return this._titles;
		}

		/// <summary>
		/// 項目数を返す
		/// </summary>
		/// <returns></returns>
		protected override int GetItemCount()
		{
			return _titles.Length;
		}

		public BalanceBuy1Info() : base()
		{
		}

		/// <summary>
		/// 指定されたインデックスのデータを表示します
		/// </summary>
		/// <param name="dataIndex">データのインデックス</param>
		public override void Draw(int dataIndex)
		{
			// Returns without drawing and without calling Refresh when the base reports it is not
			// ready.
			if (!this.IsReadyToDraw)
			{
				return;
			}

			Graphics g = Graphics.FromImage(this.Image);
			SolidBrush drawBrush = new SolidBrush(this.DetailBackgroundColor);

			try
			{
				//背景を描画
				g.FillRectangle(drawBrush,
					new Rectangle(
					base._varRectList[0].Location, //最初の矩形の開始座標から始める
					new Size(
					this._varRectList[0].Width, //最初の矩形の幅は可変領域全体の幅
					this.Height))); //高さはコントロール自体の高さ

				drawBrush.Color = this.DetailForeColor;
				//矩形の数だけ描画
				string s = null;
				double d = 0.00;
				for(int i=0; i < this._varRectList.Length;i++)
				{
					switch(i)
					{
						case 0:
						{
							d = DratanorData.MBrisk.GetReduceValue(dataIndex);
							// The format has a separate section for each sign: 0.0123 gives
							// "+1.23%", -0.005 gives "-0.50%", and zero gives "0.00%".
							s = d.ToString("+0.00%;-0.00%;0.00%");
							drawBrush.Color = this.GetColorByPlusMinus(d);
							break;
						}
						case 1:
						{
							// A raw 0.4567 is shown as "45.67". The colour is reset here because
							// case 0 set it from the sign.
							s = (DratanorData.MBrisk[dataIndex]*100.0).ToString("0.00");
							drawBrush.Color = this.DetailForeColor;
							break;
						}
					}

					g.DrawString(
						s,
						base.DetailFont,
						drawBrush,
						this._varRectList[i], //矩形
						base.VarTextFormat);
				}
			}
			finally
			{
				// Runs even if drawing throws, so the brush and the Graphics are released and the
				// control still repaints from Image.
				drawBrush.Dispose();
				g.Dispose();
				this.Refresh();
			}
		}
	}
}

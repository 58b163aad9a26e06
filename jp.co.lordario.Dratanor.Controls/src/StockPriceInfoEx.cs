/*
 * Shows nine detail rows for one day of stock data. The rows are date, open, high, low, close,
 * change from the previous close, change rate, volume, and volume against the previous index's
 * volume moving average. Draw checks readiness and that the index is in range, then DrawDetail
 * paints the value column, and Refresh repaints. DratanorData supplies the moving average and,
 * when non-null, the base StockData, so nothing draws at run time until it is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using StockUI = jp.co.lordario.Stock.UI;


namespace jp.co.lordario.Dratanor.Controls {
	/// <summary>
	/// 精査用のデータを表示するコントロール
	/// </summary>
	public class StockPriceInfoEx : StockUI.StockPriceInfo {
		private IDratanorStockData _dratanorData = null;

		public StockPriceInfoEx() {
		}

		//日付、時刻を除く項目を描画する
		private void DrawDetail(int index) {
			// Hidden details paint nothing, but Draw still refreshes.
			if(HideDetail) {
				return;
			}
			Graphics g = Graphics.FromImage(Image);
			SolidBrush brush = new SolidBrush(DetailBackgroundColor);
			try {
				//背景を塗りつぶす
				g.FillRectangle(brush,
						new Rectangle(_varRectList[0].Location, new Size(_varRectList[0].Width,
						Height)));

				brush.Color = DetailForeColor;
				//詳細部の文字列を描画
				string text = null;
				IStockRecord rec = StockData[index];
				// Rows follow the _varRectList index, which must line up with the nine labels from
				// GetFixedTextList.
				for(int i = 0; i < _varRectList.Length; i++) {
					switch(i) {
						case 0:
							text = rec.MarketDate.ToString("yyyy/MM/dd");
							brush.Color = DetailForeColor;
							break;
						case 1: {
							// Open keeps the color left by the date row, the detail foreground
							// color.
							double value = rec.OpenPrice;
							text = value.ToString("N");
							break;
						}
						case 2: {
							double value = rec.HighPrice;
							text = value.ToString("N");
							brush.Color = HighColor;
							break;
						}
						case 3: {
							double value = rec.LowPrice;
							text = value.ToString("N");
							brush.Color = LowColor;
							break;
						}
						case 4: {
							double value = rec.ClosePrice;
							text = value.ToString("N");
							brush.Color = DetailForeColor;
							break;
						}
						case 5:
							// The change is today's close minus the previous close: 1050 after
							// 1000 shows "+50.00". The color follows the sign of the close-before
							// rate rather than the difference.
							text = (index > 0) ? (StockData[index].ClosePrice -
								StockData[index - 1].ClosePrice).ToString("+0.00;-0.00;0.00") : "0.00";
							brush.Color = this.GetColorByPlusMinus(StockData.GetClosePriceBeforeRate(index));
							break;
						case 6:
							// The rate is wrapped in parentheses, e.g. "(+5.00%)", while index 0
							// shows "0.00%" without them. This row's label is empty, so it reads
							// as part of the change row above.
							text = (index > 0) ? StockData.GetClosePriceBeforeRate(index).ToString(
									"(+0.00%);(-0.00%); (0.00%)") : "0.00%";
							brush.Color = this.GetColorByPlusMinus(StockData.GetClosePriceBeforeRate(index));
							break;
						case 7: {
							double value = rec.Volume;
							text = value.ToString("N");
							brush.Color = DetailForeColor;
							break;
						}
						case 8:
							// Volume is divided by the average at index - 1; the cast throws
							// InvalidCastException if VolumeAve is not a VolumeMoveAverage.
							text = (index > 0) ? (StockData[index].Volume /
								((VolumeMoveAverage)DratanorData.VolumeAve)[index - 1]).ToString("0.00") :
								"0.00";
							brush.Color = DetailForeColor;
							break;
					}
					g.DrawString(text, DetailFont, brush, _varRectList[i], VarTextFormat);
				}
			} finally {
				brush.Dispose();
				g.Dispose();
			}
		}
		protected override string[] GetFixedTextList() {
			return new string[]{ 
							"年月日", "始値", "高値", "安値", "終値", "前日比", "",
							"出来高", "60出倍率" };
		}
		protected override Color GetFixedTextColor(int itemIndex) {
			return DetailForeColor;
		}
		protected override int GetItemCount() {
			// Must match the nine labels above and the cases in DrawDetail.
			return 9;
		}
		protected override bool IsReadyToDraw {
			get {
				if(DesignMode) {
					return base.IsReadyToDraw;
				} else {
					return base.IsReadyToDraw && (DratanorData != null);
				}
			}
		}
		public override void Draw(int dataIndex) {
			if(!IsReadyToDraw) {
				return;
			}
			// Out-of-range indices skip drawing but still refresh, so the previously drawn values
			// stay on the image.
			if(dataIndex >= 0 && dataIndex < StockData.Count) {
				DrawDetail(dataIndex);
			}
			this.Refresh();
		}

		///////////////////////////////////////////////
		//プロパティ
		///////////////////////////////////////////////
		public IDratanorStockData DratanorData {
			get { return _dratanorData; }
			set {
				_dratanorData = value;
				// A null value leaves StockData unchanged, and at run time IsReadyToDraw then
				// turns false.
				if(value != null) {
					StockData = value.StockData;
				}
			}
		}
	}
}

/*
 * Shows the general fluctuation rate for a data index. When the data is DratanorAnalizedData, it
 * adds a second row with the volume divided by the previous index's volume moving average. Setting
 * DratanorData also sets the base StockData and decides whether the ratio row exists. ResetRect
 * then rebuilds the rectangle arrays and labels for that row count.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using jp.co.lordario.Stock.Analysis;
using StockUI = jp.co.lordario.Stock.UI;

namespace jp.co.lordario.Dratanor.Controls {
	/// <summary>
	/// 精査用のデータを表示するコントロール
	/// </summary>
	public class DratanorDataInfo : StockUI.StockPriceInfo {
		private IDratanorStockData _dratanorData = null;
		private DratanorAnalizedData _anaData = null;

		public DratanorDataInfo() {
		}
		protected override void InitDefaultFields() {
			base.InitDefaultFields();
			if(DesignMode) {
				Title = "総変動率";
			}
		}

		/// <summary>
		/// The volume ratio row exists only when the data is DratanorAnalizedData.
		/// </summary>
		protected override int GetItemCount() {
			if(_anaData == null) {
				return 1;
			} else {
				return 2;
			}
		}
		protected override string[] GetFixedTextList() {
			if(_anaData == null) {
				return new string[] { "総変動率" };
			} else {
				// The second label embeds the average's period, e.g. a Day of 25 gives "25出平倍率";
				// the cast throws InvalidCastException if VolumeAve is another type.
				return new string[] { "総変動率", string.Format("{0}出平倍率",
											((VolumeMoveAverage)_anaData.VolumeAve).Day) };
			}
		}
		protected override Color GetFixedTextColor(int itemIndex) {
			return DetailForeColor;
		}
		protected override void DrawFixedText() {
			base.DrawFixedText();
		}
		protected override bool IsReadyToDraw {
			get {
				if(DesignMode) {
					return base.IsReadyToDraw;
				} else {
					// The designer draws without data; at run time drawing waits for DratanorData.
					return base.IsReadyToDraw && (this.DratanorData != null);
				}
			}
		}
		protected override void ResetRect() {
			int cnt = GetItemCount();
			// The arrays and label list are rebuilt here because the item count changes with
			// DratanorData.
			_fixedRectList = new Rectangle[cnt];
			_varRectList = new Rectangle[cnt];
			_fixedTextList = GetFixedTextList();
			base.ResetRect();
		}

		public override void Draw(int dataIndex) {
			if(!this.IsReadyToDraw) {
				return;
			}
			Graphics g = Graphics.FromImage(Image);
			SolidBrush brush = new SolidBrush(Color.Black);

			try {
				//背景を塗りつぶす
				g.FillRectangle(brush,
							new Rectangle(_varRectList[0].Location, new Size(Width, Height)));

				brush.Color = DetailForeColor;
				//詳細部の文字列を描画
				string text = null;
				for(int i = 0; i < GetItemCount(); i++) {
					switch(i) {
						case 0: {
							double fluc = DratanorData.GetGeneralFluctuation(dataIndex);
							// The value is a fraction and the % format multiplies by 100, so
							// 0.0123 shows as "+1.23%".
							text = fluc.ToString("+0.00%;-0.00%;0.00%");
							brush.Color = this.GetColorByPlusMinus(
												DratanorData.GetGeneralFluctuation(dataIndex));
							break;
						}
						case 1: {
							if(dataIndex > 0) {
								// Today's volume is divided by the average at the previous index:
								// 15000 against 10000 shows "1.50倍". Index 0 has no previous
								// average, so the cell is blank.
								text = (_anaData.StockData[dataIndex].Volume /
									((VolumeMoveAverage)_anaData.VolumeAve)[dataIndex - 1]).ToString("0.00倍");
							} else {
								text = string.Empty;
							}
							brush.Color = DetailForeColor;
							break;
						}
						// Any index beyond 1 skips DrawString.
						default:
							continue;
					}
					g.DrawString(text, DetailFont, brush, _varRectList[i], VarTextFormat);
				}
			} finally {
				// Disposal and Refresh run even if a data lookup throws.
				g.Dispose();
				brush.Dispose();
				this.Refresh();
			}
		}
		///////////////////////////////////////////////
		// プロパティ
		///////////////////////////////////////////////
		[Browsable(false)]
		public IDratanorStockData DratanorData {
			get { return _dratanorData; }
			set {
				_dratanorData = value;
				// Clearing the data also clears StockData, and IsReadyToDraw turns false at run
				// time.
				if(_dratanorData == null) {
					this.StockData = null;
					_anaData = null;
					return;
				}
				this.StockData = _dratanorData.StockData;
				// Null unless the value is DratanorAnalizedData, which drops the ratio row.
				_anaData = _dratanorData as DratanorAnalizedData;
			}
		}
	}
}

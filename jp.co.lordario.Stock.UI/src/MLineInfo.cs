/*
 * Shows five rows of detail for one data index of a VisibleMLineData: start date, start level,
 * elapsed periods, rise-and-fall rate and dissociation rate. Assigning MLine also sets the base
 * StockData and picks the unit suffix for elapsed periods from the data type. Draw paints into the
 * base Image and then refreshes, and does nothing until the base is ready and, outside design
 * mode, an M-line is assigned.
 */
using System.ComponentModel;
using System.Drawing;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	public class MLineInfo : StockPriceInfo
	{
		private VisibleMLineData _md;
		private string _passedSpanSuffix;

		public MLineInfo()
			: base()
		{

		}

		/// <summary>
		/// The label order must follow the case order in Draw, and the count must equal
		/// GetItemCount.
		/// </summary>
		protected override string[] GetFixedTextList()
		{
			return new string[]
			{	"起点日付"
				, "起点水準"
				, "経過日数"
				, "騰落度数"
				, "乖離度数"
			};	// GetItemCount() と一致している必要あり
		}

		protected override void InitDefaultFields()
		{
			base.InitDefaultFields();

			if (this.DesignMode)
			{
				this.Title = "Mライン情報";
			}
		}

		protected override bool IsReadyToDraw
		{
			get
			{
				if (base.DesignMode)
				{
					return base.IsReadyToDraw;
				}
				// Design mode skips the M-line check so the designer can draw without data.
				return base.IsReadyToDraw && this._md != null;
			}
		}

		protected override Color GetFixedTextColor(int itemIndex)
		{
			return base.DetailForeColor;
		}

		protected override int GetItemCount()
		{
			return 5;	// GetFixedTextList() の返り値と一致していること
		}

		/// <summary>
		/// Up and Down take the configured trend colors; any other trend uses the normal detail
		/// color.
		/// </summary>
		private Color GetColorByMLineTrend(EnumTrend trend)
		{
			switch (trend)
			{
				case EnumTrend.Up:		// 上昇トレンド
					return this._md.Config.TrendUpColor;
				case EnumTrend.Down:	// 下降トレンド
					return this._md.Config.TrendDownColor;
				default:
					return base.DetailForeColor;
			};
		}

		public override void Draw(int dataIndex)
		{
			if (!this.IsReadyToDraw)
			{
				return;
			}

			Graphics g = Graphics.FromImage(this.Image);

			// 詳細部分描画
			SolidBrush brush = new SolidBrush(DetailBackgroundColor);
			try
			{
				// Clears the value column from the first value rectangle's left edge down the full
				// control height before text is redrawn.
				g.FillRectangle(
					brush
					, new Rectangle(
					this._varRectList[0].Location,
					new Size(this._varRectList[0].Width, this.Height)
					));

				// The brush color carries over between rows: rows 0 and 1 use the detail color,
				// while rows 2 to 4 each set their own before drawing.
				brush.Color = DetailForeColor;
				string text = null;

				for (int i = 0; i < this._varRectList.Length; i++)
				{
					switch (i)
					{	// 各行の描画処理
						case 0:
							// 起点日付
							text = this._md.StockData[this._md[dataIndex].PointIndex].MarketDate.ToString("yyyy/MM/dd");
							break;

						case 1:
							// 起点値
							double pt = this._md[dataIndex].PointValue;
							text = pt.ToString("N");
							break;

						case 2:
							// 経過日数
							text = string.Format("{0}{1}", this._md[dataIndex].Span.Days, this._passedSpanSuffix);
							brush.Color = this.GetColorByMLineTrend(this._md[dataIndex].Trend);
							break;

						case 3:
						{
							// 騰落度数
							double f = this._md[dataIndex].RiseNFallFreq * 100;
							text = f.ToString("+0.00;-0.00;0.00");
							brush.Color = GetColorByPlusMinus(this._md[dataIndex].RiseNFallFreq);
							break;
						}
						case 4:
							// 乖離度数
							text = (this._md.Ave.GetDissociateFrequency(dataIndex) * 100).ToString("+0.00;-0.00;0.00");
							// The color follows the sign of the unscaled rate.
							brush.Color = GetColorByPlusMinus(this._md.Ave.GetDissociateFrequency(dataIndex));
							break;
					}
					g.DrawString(text, base.DetailFont, brush,
						this._varRectList[i], base.VarTextFormat);
				}
			}
			finally
			{
				brush.Dispose();
				g.Dispose();
				// Refresh runs after the Graphics is released, even if drawing threw.
				this.Refresh();
			}
		}

		#region プロパティ
		[Browsable(false)]
		public VisibleMLineData MLine
		{
			get { return this._md; }
			set
			{
				this._md = value;

				// Clearing the M-line also clears the base stock data and the suffix.
				if (this._md == null)
				{
					this.StockData = null;
					this._passedSpanSuffix = "";

					return;
				}

				this.StockData = this._md.StockData;

				// Day, week and month data each get their own suffix; any other type shows the
				// bare number.
				if (this._md.StockData.DataType == StockDataType.Day)
				{
					this._passedSpanSuffix = "日";
				}
				else if (this._md.StockData.DataType == StockDataType.Week)
				{
					this._passedSpanSuffix = "週";
				}
				else if (this._md.StockData.DataType == StockDataType.Month)
				{
					this._passedSpanSuffix = "月";
				}
				else
				{
					this._passedSpanSuffix = "";
				}
			}
		}
		#endregion
	}
}

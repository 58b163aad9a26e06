/*
 * An info panel that lists the fields of one stock record, with a label column and a value column.
 * InitDefaultFields sizes the protected rectangle and label arrays from GetItemCount and
 * GetFixedTextList. ResetRect lays each row out below the title and sets the control height to
 * fit. DrawFixedText paints the labels, and Draw paints one record's values into the image and
 * then refreshes. Subclasses override the count, labels and label colors to show other data. The
 * shared arrays must stay at least GetItemCount long, since ResetRect indexes them up to that
 * count.
 */
using System;
using System.Drawing;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 現在選択されている株価レコードのデータについての情報を表示するコントロールです。
	/// </summary>
	public class StockPriceInfo : StockPriceInfoBase
	{
		/// <summary>
		/// The gap in pixels between rows and around each row; it is also added to each row's
		/// height.
		/// </summary>
		private const int PADDING = 5;
		/// <summary>
		/// The pixel gap between the end of the label column and the start of the value column.
		/// </summary>
		private const int DETAIL_AREA_MARGIN = 10;
		private StockData _stockData;
		protected Rectangle[] _fixedRectList;
		protected Rectangle[] _varRectList;
		protected string[] _fixedTextList;

		/// <summary>
		/// StockPriceInfo クラスの新しいインスタンスの初期化をします。
		/// </summary>
		public StockPriceInfo()
		{
		}

		private void DrawDetail(int index)
		{
			if(HideDetail)
			{
				return;
			}

			Graphics g = Graphics.FromImage(this.Image);
			SolidBrush b = new SolidBrush(DetailBackgroundColor);

			try
			{
				// Only the value column is cleared, from the first value row down to the control
				// height, so the labels stay.
				g.FillRectangle(
					b,
					new Rectangle(
						_varRectList[0].Location,
						new Size(_varRectList[0].Width, this.Height)));
			
				b.Color = DetailForeColor;

				string val = null;

				IStockRecord r = this.StockData[index];

				// The case numbers follow the GetFixedTextList order: date, open, high, low,
				// close, volume, then change from the previous close.
				for(int i = 0; i < _varRectList.Length; i++)
				{
					
					switch(i)
					{
						case 0:
							val = r.MarketDate.ToString("yyyy/MM/dd");
							b.Color = DetailForeColor;
							break;
						case 1:
							// Open and volume have no color of their own, so they keep the color
							// left by the case before, which is the normal fore color.
							val = r.OpenPrice.ToString("N");
							break;
						case 2:
							val = r.HighPrice.ToString("N");
							b.Color = this.HighColor;
							break;
						case 3:
							val = r.LowPrice.ToString("N");
							b.Color = this.LowColor;
							break;
						case 4:
							val = r.ClosePrice.ToString("N");
							b.Color = this.DetailForeColor;
							break;
						case 5:
							val = r.Volume.ToString("N");
							break;
						case 6:
							// The first record has no previous close, so it shows 0%. Otherwise,
							// e.g. 0.015 shows +1.50% and -0.02 shows -2.00%.
							val = (index > 0) ? this.StockData.GetClosePriceBeforeRate(index).ToString("+0.00%;-0.00%; 0.00%") : "0%";
							b.Color = this.GetColorByPlusMinus(this.StockData.GetClosePriceBeforeRate(index));
							break;
					}

					g.DrawString(val, this.DetailFont, b, this._varRectList[i], this.VarTextFormat);
				}

			}
			finally
			{
				b.Dispose(); 
				g.Dispose();
			}
		}


		/// <summary>
		/// データがプラスかマイナスかによって色を返すメソッドです。
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		protected virtual Color GetColorByPlusMinus(double d)
		{
			// Zero, and NaN (which fails both comparisons), fall through to the normal fore color.
			if(d < 0d)
			{
				return LowColor;
			}
			else if(d > 0d)
			{
				return HighColor;
			}
			else
			{
				return DetailForeColor;
			}
		}

		/// <summary>
		/// 項目名の色を取得します。
		/// </summary>
		/// <param name="itemIndex"></param>
		/// <returns></returns>
		protected virtual Color GetFixedTextColor(int itemIndex)
		{
			switch(itemIndex)
			{
				case 2:
					return HighColor;
				case 3:
					return LowColor;
                default:
                    return DetailForeColor;
			}

		}

		protected override void InitDefaultFields()
		{
			base.InitDefaultFields ();

			// The sizes come from virtual calls, so a subclass's counts apply. A subclass whose
			// count depends on its own state must rebuild these arrays later.
			_fixedRectList = new Rectangle[this.GetItemCount()];
			_varRectList = new Rectangle[this.GetItemCount()];
			_fixedTextList = this.GetFixedTextList();

			this.FixedAlign = StringAlignment.Far;
			this.VarAlign = StringAlignment.Far;

			HighColor = Color.Red;
			LowColor = Color.Blue;

			// The width of the label column in pixels; ResetRect uses it for both columns.
			this.FixedAreaWidth = 75;
		}
		protected virtual StringFormat GetDetailStringFormat()
		{
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Far;
			fmt.LineAlignment = StringAlignment.Center;

			return fmt;
		}
		
		/// <summary>
		/// 項目名の一覧を取得します。
		/// </summary>
		/// <returns></returns>
		protected virtual string[] GetFixedTextList()
		{
			return new string[]{"年月日","始値","高値","安値","終値","出来高", "前日比"};
		}

		/// <summary>
		/// 項目数を取得します。
		/// </summary>
		/// <returns></returns>
		protected virtual int GetItemCount()
		{
			return 7;
		}


		/// <summary>
		/// 項目名を描画します。
		/// </summary>
		protected override void DrawFixedText()
		{
			// With no items there is nothing to label, so the background isn't repainted either.
			if(GetItemCount() == 0)
			{
				return;
			}

			Graphics g = Graphics.FromImage(this.Image);
			SolidBrush b = new SolidBrush(DetailBackgroundColor);

			try
			{

				// バックグランドを描画します。
				g.FillRectangle(
					b,
					new Rectangle(
						0,
						TitleHeight,
						this.Width,
						this.Height - TitleHeight));

				b.Color = DetailForeColor;

				for(int i = 0; i < _fixedRectList.Length; i++)
				{
					b.Color = this.GetFixedTextColor(i);
					g.DrawString(_fixedTextList[i], this.DetailFont, b, _fixedRectList[i], FixedTextFormat);
				}

			}
			finally
			{
				g.Dispose();
				b.Dispose(); 
			}
		}

		protected override bool IsReadyToDraw
		{
			get
			{
				if(this.DesignMode )
				{
					return base.IsReadyToDraw;
				}
				
				return base.IsReadyToDraw && this.StockData != null;
			}
		}

		protected override void ResetRect()
		{
			int itemCount = GetItemCount();
			for(int i = 0; i < itemCount; i++)
			{
				// Row i starts at TitleHeight + i*(ItemHeight+5) + 5. E.g. with TitleHeight 20 and
				// ItemHeight 12, row 0 starts at 25 and row 1 at 42, each 17 pixels high.
				_fixedRectList[i] = new Rectangle(
					PADDING,
					TitleHeight + i * (ItemHeight + PADDING) + PADDING,
					FixedAreaWidth,
					ItemHeight + PADDING);

				// The value cell shares the label's top and height and runs from just past the
				// label column to the right edge.
				_varRectList[i] = new Rectangle(
					DETAIL_AREA_MARGIN + FixedAreaWidth,
					_fixedRectList[i].Top,
					this.Width - (DETAIL_AREA_MARGIN + FixedAreaWidth),
					_fixedRectList[i].Height);
			}

			if(itemCount == 0)
			{
				this.Height = TitleRect.Bottom;
			}
			else
			{
				// The height ends one padding below the last row, so the control grows or shrinks
				// with the item count.
				this.Height = _fixedRectList[itemCount - 1].Bottom + PADDING;
			}

			// Baseを実行
			base.ResetRect ();
		}

		/// <summary>
		/// 株価レコードの情報をクリアします。
		/// </summary>
		public override void Clear()
		{
			base.Clear ();
			
			if(this.DesignMode == false)
			{
				if(this.IsReadyToDraw)
				{
					// After clearing, the most recent record, at the last index, is shown.
					this.Draw(this.StockData.Count - 1);
				}
			}
		}

		/// <summary>
		/// 株価レコードの情報を描画します。
		/// </summary>
		/// <param name="dataIndex"></param>
		public override void Draw(int dataIndex)
		{
			if(this.IsReadyToDraw == false)
			{
				return;
			}

			// 株価レコードの情報を描画します。
			if(dataIndex >= 0 && dataIndex < _stockData.Count)
			{
				this.DrawDetail(dataIndex);
			}

			// 全体を再描画して処理を終了します。
			this.Refresh();
		}

		[System.ComponentModel.Browsable(false)]
		public StockData StockData
		{
			get
			{
				return _stockData;
			}
			set
			{
				_stockData = value;
			}
		}
	}
}

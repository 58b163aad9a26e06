/*
 * A panel that shows, for one record index, the value of each visible moving average in that
 * average's line color. Setting Aves is the entry point. It takes the StockData of the first
 * average and picks a 日, 週 or 月 suffix from the data type, so labels read like 25日移平. It then
 * calls Clear, which resizes the rectangle and label arrays to one slot per average (one slot when
 * there are none) before the base Clear redraws. Draw paints the value column background, then
 * either a centered placeholder message or each average's value through the overridable
 * Draw(Graphics, SolidBrush, int).
 */
using System;
using System.Drawing;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Analysis;
 
namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// <c>MoveAverageInfo</c> コントロールは、現在選択されている株価移動平均のデータを表します。
	/// </summary>
	public class MoveAverageInfo : StockPriceInfo
	{
		private VisiblePriceMoveAverageCollection _aveList;
		private string _dataTypeSuffix;

		/// <summary>
		/// <c>MoveAverageInfo</c> クラスの新しいインスタンスの初期化をします。
		/// </summary>
		public MoveAverageInfo()
		{
		}

		protected override void InitDefaultFields()
		{
			base.InitDefaultFields ();
			Title = "株価移動平均";

		}

		/// <summary>
		/// テキストを描画します。
		/// </summary>
		public override void Draw(int dataIndex)
		{
			if(IsReadyToDraw == false)
			{
				return;
			}

			Graphics g = Graphics.FromImage(Image);
			SolidBrush b = new SolidBrush(DetailBackgroundColor);

			string val = null;

			try
			{
				// バックグランドを描画します。
				g.FillRectangle(
					b,
					new Rectangle(_varRectList[0].Location, new Size(_varRectList[0].Width, Height)));


				if(Aves.Count == 0)
				{
					val = "選択されていません";

					StringFormat fmt = new StringFormat();
					fmt.Alignment = StringAlignment.Center; 
					fmt.LineAlignment = StringAlignment.Center;
 
					b.Color = Color.Green; 
					g.DrawString(val, DetailFont, b, DetailRect, fmt); 
				}
				else 
				{ 
					this.Draw(g, b, dataIndex);
				}
			}
			finally
			{
				// Refresh runs even if drawing throws, and then the brush and graphics are
				// released.
				this.Refresh(); 
				b.Dispose(); 
				g.Dispose();
			}
		}

		protected virtual void Draw(Graphics g, SolidBrush b, int dataIndex)
		{
			for(int i = 0; i < this.Aves.Count ; i++)
			{
				// With format N, e.g. 1234.5 becomes 1,234.50 in a culture that uses comma
				// grouping.
				string val = this.Aves[i][dataIndex].ToString("N"); 

				b.Color = this.Aves[i].Config.LineColor;
				g.DrawString(val, DetailFont, b, _varRectList[i], VarTextFormat);
			}
		}

		protected override bool IsReadyToDraw
		{
			get
			{
				if(this.DesignMode)
				{
					return base.IsReadyToDraw;
				}

				// Outside the designer, drawing also waits until Aves has been set.
				return base.IsReadyToDraw && _aveList != null;
			}
		}

		protected override Color GetFixedTextColor(int itemIndex)
		{
			if(this._aveList == null || _aveList.Count == 0)
			{
				return this.DetailForeColor;
			}
			else
			{
				return this._aveList[itemIndex].Config.LineColor;
			}
		}

		protected virtual string GetFixedTextFormat()
		{
			return "{0}{1}移平";
		}

		protected override string[] GetFixedTextList()
		{
			if(this.Aves == null || this.Aves.Count == 0)
			{
				// A single empty label fills the one placeholder slot that GetItemCount reserves
				// when there are no averages.
				return new string[]{""};
			}
			else
			{
				string[] arr = new string[_aveList.Count];

				for(int i = 0; i < arr.Length; i++)
				{
					arr[i] = String.Format(GetFixedTextFormat(), this._aveList[i].Day, _dataTypeSuffix);
				}

				return arr;
			}
		}

		protected override int GetItemCount()
		{

			// When there are no averages, one row is still kept, for the placeholder message.
			if(_aveList == null || _aveList.Count == 0)
			{
				return 1;
			}
			else
			{
				return _aveList.Count;
			}
		}

		public override void Clear()
		{
			int cnt = GetItemCount();
			// The arrays are rebuilt before base.Clear, because the number of averages can differ
			// from the count InitDefaultFields sized them for.
			this._fixedRectList = new Rectangle[cnt];
			this._varRectList = new Rectangle[cnt];
			this._fixedTextList = GetFixedTextList();

			base.Clear ();
		}

		public VisiblePriceMoveAverageCollection Aves
		{
			get
			{
				return _aveList;
			}
			set
			{
				_aveList = value;
				
				if(_aveList == null || _aveList.Count == 0)
				{
					// With no averages, StockData is cleared, so IsReadyToDraw turns false and
					// Clear draws no record.
					StockData = null;

					_dataTypeSuffix = String.Empty;
				}
				else
				{
					// このコレクションは共用データを参照しているはずなので、どれかのStockDataを
					// この株価ボードの参照データにします。
					StockData = _aveList[0].StockData;

					// 株価データの時間軸に応じて、表示の接尾記号を変更します。
					if(StockData.DataType == StockDataType.Day)
					{
						_dataTypeSuffix = "日";
					}
					else if(StockData.DataType == StockDataType.Week)
					{
						_dataTypeSuffix = "週";
					}
					else if(this.StockData.DataType == StockDataType.Month)
					{
						_dataTypeSuffix = "月";
					}
					else
					{
						this._dataTypeSuffix = String.Empty;
					}
				}

				// Clear runs on every assignment, including null, so labels and layout always
				// match the current collection.
				Clear();
			}
		}

	}
}

/*
 * Holds the pin display settings for a chart: whether pins are shown, the colour of the line
 * joining them, the colours for buy and sell signs, and four BalanceBuyChartConfig objects, one
 * for each kind of buy. The constructor requires all four sub-configurations to be non-null. Their
 * property setters ignore null, so after construction the four getters never return null.
 * Visibility and the colours have no such checks and accept any value.
 */
using System;
using jp.co.lordario.Dratanor.IndexRevolution;
using jp.co.lordario.Stock.Chart;
using System.Drawing;

namespace jp.co.lordario.Dratanor.Chart
{
	/// <summary>
	/// 指標革命チャートのピン表示の設定を保持するクラス
	/// </summary>
	[Serializable]
	public class DratanorAnalizedChartConfig : IChartConfig
	{
		/// <summary>
		/// Color is a struct, so each getter returns a copy; changing a colour takes an assignment
		/// to the property.
		/// </summary>
		private Color _lineColor;
		private Color _buyColor;
		private Color _selColor;
		private bool _visible;
		/// <summary>
		/// These four fields are kept non-null by the constructor's checks and by setters that drop
		/// null.
		/// </summary>
		private BalanceBuyChartConfig _balanceBuyChartConfig1;
		private BalanceBuyChartConfig _balanceBuyChartConfig2;
		private BalanceBuyChartConfig _defectBuyChartConfig;
		private BalanceBuyChartConfig _suddenRiseBuyChartConfig;

		/// <summary>
		/// 各種のインスタンスを指定して、
		/// <see cref="DratanorAnalizedChartConfig"/> の新しいインスタンスを初期化します。 
		/// </summary>
		/// <param name="visible">表示するときtrue、しないときfalse。</param>
		/// <param name="lineColor">ピンを接続する線の色。</param>
		/// <param name="buyColor">買いサインに使用する色。</param>
		/// <param name="selColor">売りサインに使用する色。</param>
		/// <param name="balanceBuy1">バランス買い1に対しての設定</param>
		/// <param name="balanceBuy2">バランス買い2に対しての設定</param>
		/// <param name="defectBuy">欠損買いに対しての設定</param>
		/// <param name="suddenRiseBuy">急騰買いに対しての設定</param>
		public DratanorAnalizedChartConfig( bool visible, System.Drawing.Color lineColor, System.Drawing.Color buyColor, System.Drawing.Color selColor, BalanceBuyChartConfig balanceBuy1, BalanceBuyChartConfig balanceBuy2, BalanceBuyChartConfig defectBuy,BalanceBuyChartConfig suddenRiseBuy )
		{
			// A null for any of the four throws ArgumentNullException naming that parameter; the
			// colours are value types and need no check.
			if( balanceBuy1 == null )
			{
				throw new ArgumentNullException( "balanceBuy1" );
			}
			if( balanceBuy2 == null )
			{
				throw new ArgumentNullException( "balanceBuy2" );
			}
			if( defectBuy == null )
			{
				throw new ArgumentNullException( "defectBuy" );
			}
			if( suddenRiseBuy == null)
			{
				throw new ArgumentNullException("suddenRiseBuy");
			}

			this._lineColor = lineColor;
			this._visible = visible;
			this._buyColor = buyColor;
			this._selColor = selColor;

			this._balanceBuyChartConfig1 = balanceBuy1;
			this._balanceBuyChartConfig2 = balanceBuy2;
			this._defectBuyChartConfig = defectBuy;
			_suddenRiseBuyChartConfig = suddenRiseBuy;

		}

		/// <summary>
		/// ピンを結合する線の色を取得または設定します。
		/// </summary>
		public Color LineColor
		{
			get
			{
				return this._lineColor;
			}
			set
			{
				this._lineColor = value;
			}
		}

		/// <summary>
		/// 買いサインの色を取得、または設定します。
		/// </summary>
		public Color BuyColor
		{
			get
			{
				return this._buyColor;
			}
			set
			{
				this._buyColor = value;
			}
		}

		/// <summary>
		/// 売りサインの色を取得、または設定します。
		/// </summary>
		public Color SelColor
		{
			get
			{
				return this._selColor;
			}
			set
			{
				this._selColor = value;
			}
		}

		/// <summary>
		/// バランス買い1の設定を取得、または設定します。
		/// </summary>
		public BalanceBuyChartConfig BalanceBuy1
		{
			get
			{
				return this._balanceBuyChartConfig1;
			}
			set
			{
				// A null value is ignored rather than rejected, so the previous setting stays and
				// no exception is raised; callers cannot tell that the assignment had no effect.
				if( value != null )
				{
					this._balanceBuyChartConfig1 = value;
				}
			}
		}

		/// <summary>
		/// バランス買い2の設定を取得、または設定します。
		/// </summary>
		public BalanceBuyChartConfig BalanceBuy2
		{
			get
			{
				return this._balanceBuyChartConfig2;
			}
			set
			{
				// Same rule as BalanceBuy1: null leaves the current setting in place.
				if( value != null )
				{
					this._balanceBuyChartConfig2 = value;
				}
			}
		}

		/// <summary>
		/// 欠損買いの設定を取得、または設定します。
		/// </summary>
		public BalanceBuyChartConfig DefectBuy
		{
			get
			{
				return this._defectBuyChartConfig;
			}
			set
			{
				// Null is ignored here too, keeping the field non-null.
				if( value != null )
				{
					this._defectBuyChartConfig = value;
				}
			}
		}

		/// <summary>
		/// 急騰買いの設定を取得、または設定します。
		/// </summary>
		public BalanceBuyChartConfig SuddenRiseBuy
		{
			get
			{
				return this._suddenRiseBuyChartConfig;
			}
			set
			{
				// Null is ignored, so SuddenRiseBuy keeps its previous non-null setting.
				if( value != null )
				{
					this._suddenRiseBuyChartConfig = value;
				}
			}
		}

		/// <summary>
		/// ピンを表示するかを取得、または設定します。
		/// </summary>
		public bool Visible
		{
			get
			{
				return this._visible;
			}
			set
			{
				this._visible = value;
			}
		}
	}
}

/*
 * A checkable menu item bound to one moving-average chart config. Its check mark mirrors
 * Config.Visible, and its text reads like 25日株価移動平均, built from the config's Day and the data
 * type. Clicking toggles both the check mark and Config.Visible before the normal click handling
 * runs. Both setters reject null and rebuild the text.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 株価表示ボードの右クリックメニューに表示される Moving Average の設定を表します。
	/// </summary>
	public class MoveAverageMenuItem : MenuItem
	{
		private MoveAverageChartConfig _config;
		private StockDataType _dataType;
		
		/// <summary>
		/// MoveAverageMenuItemクラスの新しいインスタンスの初期化をします。
		/// </summary>
		public MoveAverageMenuItem(MoveAverageChartConfig config, StockDataType dataType)
		{
			Config = config;
			DataType = dataType;
		}

		private void UpdateTextValue()
		{
			// The constructor assigns Config before DataType, so this returns until both have been
			// set.
			if(Config == null || DataType == null)
			{
				return;
			}

			string suffix;

			if(this.DataType == StockDataType.Day)
			{
				suffix = "日";
			}
			else if(this.DataType == StockDataType.Week)
			{
				suffix = "週";
			}
			else if(this.DataType == StockDataType.Month)
			{
				suffix = "月";
			}
			else
			{
				// A data type other than day, week or month leaves the current text unchanged.
				return;
			}

			this.Text = String.Format("{0}{1}株価移動平均", Config.Day, suffix);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem (e);
			
        }
		
		protected override void OnClick(EventArgs e)
		{
			// Visible takes the new check state before the handlers attached to Click run.
			Checked = !Checked;
			Config.Visible = Checked;

			base.OnClick (e);
		}

		public MoveAverageChartConfig Config
		{
			get
			{
				return this._config;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("config");
				}
				
				_config = value;
				// The check mark is taken from the config whenever a config is assigned.
				Checked = _config.Visible;
				UpdateTextValue();
			}
		}

		/// <summary>
		/// このアイテムの時間軸を取得または設定します。
		/// </summary>
		public StockDataType DataType
		{
			get
			{
				return this._dataType;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				_dataType = value;
				UpdateTextValue();
			}
		}

	}
}

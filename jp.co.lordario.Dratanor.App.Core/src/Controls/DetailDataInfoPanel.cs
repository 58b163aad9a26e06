/*
 * Builds a scrolling stack of fifteen stock detail controls from a DratanorAppConfig, gives them
 * one shared stock data object, and draws the visible ones for a chosen data index. Init creates
 * each control with its configured title, position index and visibility, sorts the list by that
 * index, wires the move up/down menu events, and then loads the controls into Controls. After
 * that, the Controls order is the live on-screen order: menu moves reorder it, and UpdateConfig
 * turns it back into configured indices. The style properties hold shared colours, which
 * SetCommonLook pushes to every child when UseCommonLook is switched on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Dratanor.App.Core.Config;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>
	/// 詳細データ情報を表示するパネルです。
	/// </summary>
	public class DetailDataInfoPanel : Panel
	{
		#region コンストラクタ
		/// <summary>
		/// This constructor is for the designer only and throws outside design mode. At run time,
		/// use the constructor that takes a DratanorAppConfig.
		/// </summary>
		public DetailDataInfoPanel()
		{
			if (!DesignMode)
			{
				throw new InvalidOperationException("非デザインモードでの規定コンストラクタ呼び出しはサポートされていません。");
			}

			// Only the list is created here and no child controls exist, so members that read the
			// child fields, such as Draw, throw on a panel built this way.
			_items = new StockPriceInfoBaseCollection();
		}

		public DetailDataInfoPanel(DratanorAppConfig appConfig)
		{
			// _items must exist before Init, because Init fills it.
			_items = new StockPriceInfoBaseCollection();
			Init(appConfig);

			// Lets the panel scroll when the stacked controls are taller than the panel.
			AutoScroll = true;
		}
		#endregion

		#region イベントハンドラ

		/// <summary>
		/// The sender is the child whose menu raised the event; a sender that is not a
		/// StockPriceInfoBase becomes null, and MoveInfoItem ignores it.
		/// </summary>
		private void MoveUpControl(object sender,EventArgs e)
		{
			MoveInfoItem(sender as StockPriceInfoBase,false);
		}

		private void MoveDownControl(object sender,EventArgs e)
		{
			MoveInfoItem(sender as StockPriceInfoBase,true);
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Init(DratanorAppConfig appConfig)
		{
			// Every block below follows one pattern: the config section's Visible is inverted into
			// HideDetail, its Index sets the initial order, and DockStyle.Top stacks the controls
			// vertically.
			stockPriceInfo = new StockPriceInfoEx();
			stockPriceInfo.Title = appConfig.BaseStockInfo.Title;
			stockPriceInfo.Index = appConfig.BaseStockInfo.Index;
			stockPriceInfo.HideDetail = !appConfig.BaseStockInfo.Visible;
			stockPriceInfo.Dock = DockStyle.Top;
			_items.Add(stockPriceInfo);

			sLineInfo = new MLineInfo();
			sLineInfo.Title = appConfig.SLineInfo.Title;
			sLineInfo.Index = appConfig.SLineInfo.Index;
			sLineInfo.HideDetail = !appConfig.SLineInfo.Visible;
			sLineInfo.Dock = DockStyle.Top;
			// SLineInfo is the property that returns the field just set, so the same control is
			// added.
			_items.Add(SLineInfo);

			mLineInfo = new MLineInfo();
			mLineInfo.Title = appConfig.MLineInfo.Title;
			mLineInfo.Index = appConfig.MLineInfo.Index;
			mLineInfo.HideDetail = !appConfig.MLineInfo.Visible;
			mLineInfo.Dock = DockStyle.Top;
			_items.Add(MLineInfo);

			lLineInfo = new MLineInfo();
			lLineInfo.Title = appConfig.LLineInfo.Title;
			lLineInfo.Index = appConfig.LLineInfo.Index;
			lLineInfo.HideDetail = !appConfig.LLineInfo.Visible;
			lLineInfo.Dock = DockStyle.Top;
			_items.Add(LLineInfo);

			sBriskInfo = new BriskFrequencyInfo();
			sBriskInfo.Title = appConfig.SBriskInfo.Title;
			sBriskInfo.Index = appConfig.SBriskInfo.Index;
			sBriskInfo.HideDetail = !appConfig.SBriskInfo.Visible;
			sBriskInfo.Dock = DockStyle.Top;
			_items.Add(SBriskInfo);

			mBriskInfo = new BriskFrequencyInfo();
			mBriskInfo.Title = appConfig.MBriskInfo.Title;
			mBriskInfo.Index = appConfig.MBriskInfo.Index;
			mBriskInfo.HideDetail = !appConfig.MBriskInfo.Visible;
			mBriskInfo.Dock = DockStyle.Top;
			_items.Add(MBriskInfo);

			lBriskInfo = new BriskFrequencyInfo();
			lBriskInfo.Title = appConfig.LBriskInfo.Title;
			lBriskInfo.Index = appConfig.LBriskInfo.Index;
			lBriskInfo.HideDetail = !appConfig.LBriskInfo.Visible;
			lBriskInfo.Dock = DockStyle.Top;
			_items.Add(LBriskInfo);

			mAveInfo = new MoveAverageInfo();
			mAveInfo.Title = appConfig.MoveAverageInfo.Title;
			mAveInfo.Index = appConfig.MoveAverageInfo.Index;
			mAveInfo.HideDetail = !appConfig.MoveAverageInfo.Visible;
			mAveInfo.Dock = DockStyle.Top;
			_items.Add(mAveInfo);


			aveDisInfo = new MoveAverageDissociateInfo();
			aveDisInfo.Title = appConfig.MoveAveDisInfo.Title;
			aveDisInfo.Index = appConfig.MoveAveDisInfo.Index;
			aveDisInfo.HideDetail = !appConfig.MoveAveDisInfo.Visible;
			aveDisInfo.Dock = DockStyle.Top;
			_items.Add(aveDisInfo);


			dratanorInfo = new DratanorDataInfo();
			dratanorInfo.Title = appConfig.OtherInfo.Title;
			dratanorInfo.Index = appConfig.OtherInfo.Index;
			dratanorInfo.HideDetail = !appConfig.OtherInfo.Visible;
			dratanorInfo.Dock = DockStyle.Top;
			_items.Add(dratanorInfo);

			balanceBuy1Info = new BalanceBuy1Info();
			balanceBuy1Info.Title = appConfig.BalanceBuy1Info.Title;
			balanceBuy1Info.Index = appConfig.BalanceBuy1Info.Index;
			balanceBuy1Info.HideDetail = !appConfig.BalanceBuy1Info.Visible;
			balanceBuy1Info.Dock = DockStyle.Top;
			_items.Add(balanceBuy1Info);

			balanceBuy2Info = new BalanceBuy2Info();
			balanceBuy2Info.Title = appConfig.BalanceBuy2Info.Title;
			balanceBuy2Info.Index = appConfig.BalanceBuy2Info.Index;
			balanceBuy2Info.HideDetail = !appConfig.BalanceBuy2Info.Visible;
			balanceBuy2Info.Dock = DockStyle.Top;
			_items.Add(balanceBuy2Info);

			balanceBuy3Info = new BalanceBuy3Info();
			balanceBuy3Info.Title = appConfig.BalanceBuy3Info.Title;
			balanceBuy3Info.Index = appConfig.BalanceBuy3Info.Index;
			balanceBuy3Info.HideDetail = !appConfig.BalanceBuy3Info.Visible;
			balanceBuy3Info.Dock = DockStyle.Top;
			_items.Add(balanceBuy3Info);

			balanceBuyCommonInfo = new BalanceBuyCommonInfo();
			balanceBuyCommonInfo.Title = appConfig.BalanceBuyCommonInfo.Title;
			balanceBuyCommonInfo.Index = appConfig.BalanceBuyCommonInfo.Index;
			balanceBuyCommonInfo.HideDetail = !appConfig.BalanceBuyCommonInfo.Visible;
			balanceBuyCommonInfo.Dock = DockStyle.Top;
			_items.Add(balanceBuyCommonInfo);

			lowPriceAlertInfo = new LowPirceAlertInfo();
			lowPriceAlertInfo.Title = appConfig.LowPriceAlertInfo.Title;
			lowPriceAlertInfo.Index = appConfig.LowPriceAlertInfo.Index;
			lowPriceAlertInfo.HideDetail = !appConfig.LowPriceAlertInfo.Visible;
			lowPriceAlertInfo.Dock = DockStyle.Top;
			_items.Add(lowPriceAlertInfo);

			// Sorting fixes the order that ResetControlPosition turns into the on-screen order, so
			// it must run before that call.
			_items.SortByIndex();

			SetContextMenuEventHandler();
			ResetControlPosition();
			
		}

		/// <summary>
		/// Moves the item one step in docking order. Top-docked children are laid out from the
		/// highest Controls index downward, so the highest index sits at the top. For example, with
		/// 15 children an item at index 14 is topmost; MoveDown puts it at 13, while MoveUp gives
		/// 15, which fails the range check and does nothing. Any exception is shown in an error box
		/// instead of propagating.
		/// </summary>
		private void MoveInfoItem(StockPriceInfoBase item, Boolean down)
		{
			try{
				if(item == null){
					return;
				}

				int index = this.Controls.IndexOf(item);
				int newIndex;
			

				// The sign is reversed because a lower child index means a lower on-screen
				// position.
				newIndex = down ? index - 1 : index + 1;		

				if(newIndex >= 0 && newIndex < this.Controls.Count){
					this.Controls.SetChildIndex(item,newIndex);
				}

			}catch(Exception e){
				MessageBoxService.ShowErrorMessage(this,e);
			}
		}

		/// <summary>
		/// Enables each child's context menu and routes its up/down requests back to this panel.
		/// </summary>
		private void SetContextMenuEventHandler(){
			foreach(StockPriceInfoBase item in _items){
				item.ContextMenuVisible = true;
				item.MoveDown +=new EventHandler(MoveDownControl);
				item.MoveUp +=new EventHandler(MoveUpControl);
			}

		}
		/// <summary>
		/// Re-adds _items from last to first, so _items[0] ends at the highest index and is docked
		/// at the top, and the sorted list reads top to bottom. For example, with 15 items,
		/// _items[14] lands at index 0 (the bottom) and _items[0] at index 14 (the top).
		/// </summary>
		private void ResetControlPosition(){
			this.Controls.Clear();
			for(int i = _items.Count -1 ; i >= 0  ; i--){
				this.Controls.Add(_items[i]);
			}
		}

		/// <summary>
		/// data must not be null, because data.SHighLow is read from it. Brisk frequency data is
		/// built again on every call from each term's high-low data. The moving-average control and
		/// the dissociation control share the same PriceAves.
		/// </summary>
		private void SetDratanorData(IDratanorStockData data){
			stockPriceInfo.DratanorData = data;

			sBriskInfo.Brisk = data.SHighLow.CreateBriskFrequencyData();
			mBriskInfo.Brisk = data.MHighLow.CreateBriskFrequencyData();
			lBriskInfo.Brisk = data.LHighLow.CreateBriskFrequencyData();

			sLineInfo.MLine  = data.SLine;
			mLineInfo.MLine = data.MLine;
			lLineInfo.MLine = data.LLine;
			mAveInfo.Aves = data.PriceAves;
			aveDisInfo.Aves = data.PriceAves;

			dratanorInfo.DratanorData = data;
			balanceBuy1Info.DratanorData = data;
			balanceBuy2Info.DratanorData = data;
			balanceBuy3Info.DratanorData = data;
			
			balanceBuyCommonInfo.DratanorData = data;
			lowPriceAlertInfo.DratanorData = data;

			
		}


		/// <summary>
		/// Walks Controls rather than _items and skips children that are not StockPriceInfoBase.
		/// One Font serves both title and detail text.
		/// </summary>
		private void SetCommonLook(){
			foreach(Control ctrl in Controls){
				StockPriceInfoBase info = ctrl as StockPriceInfoBase;
				if(info != null){
					info.TitleForeColor = TitleForeColor;
					info.TitleBackGroundColor = TitleBackColor;
					
					info.DetailBackgroundColor = DetailBackColor;
					info.DetailForeColor = DetailForeColor;

					info.TitleGradationColor1 = GradColor1;
					info.TitleGradationColor2 = GradColor2;
					info.GradientMode = GradientMode;
					info.HighColor = HighColor;
					info.LowColor = LowColor;
					info.TitleFont = Font;
					info.DetailFont = Font;

					// Clearing after the restyle drops the old contents, so Draw must be called
					// again to show data in the new look.
					info.Clear();
				}
			}
		}

		
		#endregion


		#region パブリックメソッド
		/// <summary>
		/// _items holds the same controls as Controls, so this clears every child whatever its
		/// position.
		/// </summary>
		public void Clear(){
			foreach(StockPriceInfoBase info in _items){
				info.Clear();
			}
		}

		/// <summary>
		/// Draws only the children whose detail is shown, passing dataIndex unchanged. The call
		/// order is fixed and does not follow the on-screen order. DratanorData must be set first.
		/// </summary>
		public void Draw(int dataIndex){

			if(!stockPriceInfo.HideDetail)
				stockPriceInfo.Draw(dataIndex);//銘柄情報の描画

			if(!sBriskInfo.HideDetail)
				sBriskInfo.Draw(dataIndex);

			if (!mBriskInfo.HideDetail) {
				mBriskInfo.Draw(dataIndex);
			}

			if(!lBriskInfo.HideDetail)
				lBriskInfo.Draw(dataIndex);

			if(!sLineInfo.HideDetail)
				sLineInfo.Draw(dataIndex);

			if(!mLineInfo.HideDetail)
				mLineInfo.Draw(dataIndex);
			
			if(!lLineInfo.HideDetail)
				lLineInfo.Draw(dataIndex);

			if(!mAveInfo.HideDetail)
				mAveInfo.Draw(dataIndex);//移動平均情報の描画

			if(!aveDisInfo.HideDetail)
				aveDisInfo.Draw(dataIndex);//乖離率情報の描画

			if(!dratanorInfo.HideDetail)
				dratanorInfo.Draw(dataIndex);//後場時間描画

			if(!balanceBuy1Info.HideDetail)
				balanceBuy1Info.Draw(dataIndex);//残高情報描画

			if(!balanceBuy2Info.HideDetail)
				balanceBuy2Info.Draw(dataIndex);//信用残高情報描画

			if(!balanceBuy3Info.HideDetail)
				balanceBuy3Info.Draw(dataIndex);//信用残高情報描画

			if(!balanceBuyCommonInfo.HideDetail)
				balanceBuyCommonInfo.Draw(dataIndex);//残高比較情報

			if(!lowPriceAlertInfo.HideDetail)
				lowPriceAlertInfo.Draw(dataIndex);//安値更新アラーム情報描画
		}

		/// <summary>
		/// Writes each child's visibility and on-screen position back into the config. Index is
		/// Count minus the child index; with 15 children the top child (index 14) gets 1 and the
		/// bottom child (index 0) gets 15, so the stored indices run 1 to Count from top to bottom.
		/// DetailBarVisible is taken from this panel's own Visible.
		/// </summary>
		public void UpdateConfig(DratanorAppConfig appConfig){
			if(appConfig == null)
				throw new ArgumentNullException("appConfig");

			appConfig.BaseStockInfo.Visible = !stockPriceInfo.HideDetail;
			appConfig.BaseStockInfo.Index =  this.Controls.Count - this.Controls.IndexOf(stockPriceInfo);

			appConfig.DetailBarVisible = this.Visible;

			appConfig.SLineInfo.Visible = !SLineInfo.HideDetail;
			appConfig.SLineInfo.Index = this.Controls.Count - this.Controls.IndexOf(SLineInfo);
			
			appConfig.MLineInfo.Visible = !MLineInfo.HideDetail;
			appConfig.MLineInfo.Index  = this.Controls.Count - this.Controls.IndexOf(mLineInfo);

			appConfig.LLineInfo.Visible = !LLineInfo.HideDetail;
			appConfig.LLineInfo.Index  = this.Controls.Count - this.Controls.IndexOf(LLineInfo);
			
			appConfig.OtherInfo.Visible = !dratanorInfo.HideDetail;
			appConfig.OtherInfo.Index = this.Controls.Count - this.Controls.IndexOf(dratanorInfo);

			appConfig.SBriskInfo.Visible = !SBriskInfo.HideDetail;
			appConfig.SBriskInfo.Index = this.Controls.Count - this.Controls.IndexOf(sBriskInfo);

			appConfig.MBriskInfo.Visible = !MBriskInfo.HideDetail;
			appConfig.MBriskInfo.Index = this.Controls.Count - this.Controls.IndexOf(mBriskInfo);

			appConfig.LBriskInfo.Visible = !LBriskInfo.HideDetail;
			appConfig.LBriskInfo.Index = this.Controls.Count - this.Controls.IndexOf(lBriskInfo);

			appConfig.MoveAverageInfo.Visible = !mAveInfo.HideDetail;
			appConfig.MoveAverageInfo.Index =this.Controls.Count - this.Controls.IndexOf(mAveInfo);

			appConfig.MoveAveDisInfo.Visible = !aveDisInfo.HideDetail;
			appConfig.MoveAveDisInfo.Index = this.Controls.Count - this.Controls.IndexOf(aveDisInfo);

			appConfig.BalanceBuy1Info.Visible = !balanceBuy1Info.HideDetail;
			appConfig.BalanceBuy1Info.Index = this.Controls.Count - this.Controls.IndexOf(balanceBuy1Info);

			appConfig.BalanceBuy2Info.Visible = !balanceBuy2Info.HideDetail;
			appConfig.BalanceBuy2Info.Index = this.Controls.Count - this.Controls.IndexOf(balanceBuy2Info);

			appConfig.BalanceBuy3Info.Visible = !balanceBuy3Info.HideDetail;
			appConfig.BalanceBuy3Info.Index = this.Controls.Count - this.Controls.IndexOf(balanceBuy3Info);

			appConfig.BalanceBuyCommonInfo.Visible = !balanceBuyCommonInfo.HideDetail;
			appConfig.BalanceBuyCommonInfo.Index = this.Controls.Count - this.Controls.IndexOf(balanceBuyCommonInfo);

			appConfig.LowPriceAlertInfo.Visible = !lowPriceAlertInfo.HideDetail;
			appConfig.LowPriceAlertInfo.Index = this.Controls.Count - this.Controls.IndexOf(lowPriceAlertInfo);

			
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// Write-only; setting it forwards the same object to every child through SetDratanorData.
		/// </summary>
		public IDratanorStockData DratanorData{
			set{
				SetDratanorData(value);
			}
		}


		/// <summary>
		/// Each colour and gradient setter turns UseCommonLook off, so set these first and set
		/// UseCommonLook to true last to apply them.
		/// </summary>
		public Color TitleForeColor{
			get{return _titleForeColor;}
			set{
				_titleForeColor = value;
				UseCommonLook = false;
			}
		}

		public Color DetailForeColor{
			get{return _detailForeColor;}
			set{
				_detailForeColor = value;
				UseCommonLook = false;
			}
		}

		public Color GradColor1{
			get{return _gradColor1;}
			set{
				_gradColor1 = value;
				UseCommonLook = false;
			}
		}

		public Color GradColor2{
			get{return _gradColor2;}
			set{
				_gradColor2 = value;
				UseCommonLook = false;
			}
		}
		public Color TitleBackColor{
			get{return _titleBackColor;}
			set{
				_titleBackColor = value;
				UseCommonLook = false;
			}
		}

		public Color DetailBackColor{
			get{return _detailBackColor;}
			set{
				_detailBackColor = value;
				UseCommonLook = false;
			}
		}


		public LinearGradientMode GradientMode{
			get{return _gradMode;}
			set{
				_gradMode = value;
				UseCommonLook = false;
			}
		}

		/// <summary>
		/// Setting true applies the style at once, even if it was already true; setting false
		/// leaves the children's current style as it is.
		/// </summary>
		public bool UseCommonLook{
			get{return _useCommonLook;}
			set{
				_useCommonLook = value;

				if(value)
					SetCommonLook();
			}
		}

		public StockPriceInfo StockPriceInfo{
			get{return stockPriceInfo;}
		}

		public DratanorDataInfo DratanorDataInfo{
			get{return dratanorInfo;}
		}

		public MoveAverageInfo AveInfo{
			get{return mAveInfo;}
		}
		public MoveAverageDissociateInfo AveDisInfo{
			get{return aveDisInfo;}
		}
		public MLineInfo SLineInfo{
			get{return sLineInfo;}
		}

		public MLineInfo MLineInfo{
			get{return mLineInfo;}
		}

		public MLineInfo LLineInfo{
			get{return lLineInfo;}
		}

		public BriskFrequencyInfo SBriskInfo{
			get{return sBriskInfo;}
		}

		public BriskFrequencyInfo MBriskInfo{
			get{return mBriskInfo;}
		}

		public BriskFrequencyInfo LBriskInfo{
			get{return lBriskInfo;}
		}

		/// <summary>
		/// Unlike the other colours, HighColor and LowColor do not reset UseCommonLook; they reach
		/// the children only through SetCommonLook.
		/// </summary>
		public Color HighColor{
			get{return _highColor;}
			set{_highColor = value;}
		}

		public Color LowColor{
			get{return _lowColor;}
			set{_lowColor = value;}
		}
		
#endregion
		#region プライベートフィールド

		/// <summary>
		/// Each of these controls is also held in _items and, after Init, in Controls.
		/// </summary>
		private StockPriceInfoEx  stockPriceInfo;//銘柄情報のコントロール
		private MLineInfo          sLineInfo;    //短期移動平均線情報情報のコントロール
		private MLineInfo          mLineInfo;    //中期移動平均線情報のコントロール
		private MLineInfo          lLineInfo;    //長期移動平均線情報のコントロール
		private BriskFrequencyInfo sBriskInfo;   //売買高割合情報のコントロール
		private BriskFrequencyInfo lBriskInfo;   //売買高割合情報のコントロール
		private MoveAverageDissociateInfo aveDisInfo;//乖離率情報のコントロール
		private MoveAverageInfo    mAveInfo;     //移動平均情報情報のコントロール
		private BriskFrequencyInfo mBriskInfo;   //売買高割合情報のコントロール
		private DratanorDataInfo      dratanorInfo;    //後場時間情報のコントロール
		private BalanceBuy1Info    balanceBuy1Info;//信用残高情報のコントロール
		private BalanceBuy2Info    balanceBuy2Info;//残高比較情報のコントロール
		private BalanceBuyCommonInfo balanceBuyCommonInfo;//残高比較情報のコントロール
		private LowPirceAlertInfo   lowPriceAlertInfo;//安値更新比較情報のコントロール
		private BalanceBuy3Info    balanceBuy3Info;//残高情報のコントロール

		/// <summary>
		/// Shared style values, applied to the children only by SetCommonLook.
		/// </summary>
		private Color				_titleBackColor;
		private Color				_titleForeColor;
		private Color				_gradColor1;
		private Color				_gradColor2;
		private Color				_detailBackColor;
		private Color				_detailForeColor;
		private Color				_lowColor;
		private Color				_highColor;
		private LinearGradientMode	_gradMode;
		private bool				_useCommonLook;

		/// <summary>
		/// Keeps the order set at Init by the config Index; menu moves change only the Controls
		/// order, so the two can differ afterwards.
		/// </summary>
		private StockPriceInfoBaseCollection	_items;

		#endregion
	}
}

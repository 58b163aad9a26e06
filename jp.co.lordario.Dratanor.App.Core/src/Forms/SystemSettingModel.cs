/*
 * Fills the system settings dialog's tabs on demand and writes the edited values back. ShowTabPage
 * or the SelectedSettingType setter picks a tab, and ShowSelectedPage then builds that tab's
 * settings panel. Each panel is created the first time its tab is shown, wired to the dialog's
 * shared colour dialog, and given configuration objects from the manager's data config. A tab that
 * already contains controls is left alone, so edits survive switching tabs. ApplyCurrentSetting
 * later walks every tab and asks each settings panel it finds to copy its screen values into the
 * configuration.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.UI;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Controls;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>
	/// „Ç∑„Çπ„ÉÜ„É†Ë®≠ÂÆöÁîªÈù¢„ÅÆModel
	/// </summary>
	public class SystemSettingModel
	{
		private SystemSettingDialog _form;
		private DratanorAppConfigManagerBase _appConfigManager;
		/// <summary>
		/// Starts at the enum's zero value, so an initial assignment of that same value is skipped
		/// by the setter's equality check.
		/// </summary>
		private SystemSettingType _selectedType;

		#region constructor
        /// <summary>
        /// SystemSettingModel „ÅÆÊñ∞„Åó„ÅÑ instance „ÇíÂàùÊúüÂåñ„Åó„Åæ„Åô„ÄÇ
        /// </summary>
        /// <param name="form">Ê§úÊüª„Åô„Çã [ SystemSettingDialog ]</param>
        /// <param name="appConfigMng">ÂèÇÁÖß„Åô„Çã [ DratanorAppConfigManagerBase ]</param>
		public SystemSettingModel(SystemSettingDialog form, DratanorAppConfigManagerBase appConfigMng)
		{
			if (form == null) { throw new ArgumentNullException("form"); }
			if (appConfigMng == null) { throw new ArgumentNullException("appConfigMng"); }
			_form = form;
			_appConfigManager = appConfigMng;
		}
		#endregion constructor

		#region Properties
		private SystemSettingDialog Form
		{
			get { return _form; }
		}

		private DratanorAppConfigManagerBase AppConfigManager
		{
			get { return _appConfigManager; }
		}
		#endregion
        #region Internal Use

        /// <summary>
        /// ÁßªÂãïÂπ≥ÂùáË®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// ÁßªÂãïÂπ≥ÂùáË®≠ÂÆöÁîªÈù¢„ÇíË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
		private void ShowMoveAverageSetting()
		{
			// An empty tab means it has not been built yet; once a panel is added, later visits
			// reuse it together with any unsaved edits.
			if (Form.TabControl.SelectedTab.Controls.Count == 0)
			{
				// The day, week and month average tabs share this panel type and differ only in
				// the config list and data type set below.
				ChartLineSettingControlPanelBase p =new MoveAverageSettingControlPanel();
				p.ColorDialog = Form.ColorDialog;
				// If the selected tab is none of the three average tabs, the panel is still added
				// but gets no ConfigList; ShowSelectedPage only calls this for those three tabs.
				if (Form.TabControl.SelectedTab == Form.AveDayTab)
				{
					((MoveAverageSettingControlPanel)p).ConfigList = AppConfigManager.ConfigManager.GetDataConfig().PriceAvesD;
					((MoveAverageSettingControlPanel)p).DataType = StockDataType.Day;
				}
				else if (Form.TabControl.SelectedTab == Form.AveWeekTab)
				{
					((MoveAverageSettingControlPanel)p).ConfigList = AppConfigManager.ConfigManager.GetDataConfig().PriceAvesW;
					((MoveAverageSettingControlPanel)p).DataType = StockDataType.Week;
				}
				else if (Form.TabControl.SelectedTab == Form.AveMonthTab)
				{
					((MoveAverageSettingControlPanel)p).ConfigList = AppConfigManager.ConfigManager.GetDataConfig().PriceAvesM;
					((MoveAverageSettingControlPanel)p).DataType = StockDataType.Month;
				}
				// AutoScroll lets the filled panel scroll when the list of averages is longer than
				// the tab.
				p.Dock = DockStyle.Fill;
				p.AutoScroll = true;

				Form.TabControl.SelectedTab.Controls.Add(p);
			}
		}

        /// <summary>
        /// ÊñπÂêëË°®Á§∫„ÉÅ„É£„Éº„ÉàËâ≤ÂàÜÂâ≤Ë®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// ÊñπÂêëË°®Á§∫„ÉÅ„É£„Éº„ÉàËâ≤ÂàÜÂâ≤Ë®≠ÂÆöÁîªÈù¢„ÅåË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
        private void ShowActiveBuyAndBalanceBuySetting()
		{
			// Checks ActiveBuyTab directly rather than the selected tab, so it works whichever tab
			// is selected.
			if (Form.ActiveBuyTab.Controls.Count == 0)
			{
				ActiveBuyAndBalanceBuySettingControlPanel p =new ActiveBuyAndBalanceBuySettingControlPanel();
				p.ColorDialog = Form.ColorDialog;
				p.Dock = DockStyle.Fill;
				Form.ActiveBuyTab.Controls.Add(p);
				// DataConfig is assigned after the panel has been added to the tab, unlike the
				// other builders, which configure the panel before adding it.
				p.DataConfig = AppConfigManager.ConfigManager.GetDataConfig();
			}
		}

        /// <summary>
        /// SÔΩúMÔΩúL „É©„Ç§„É≥Ë®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// SÔΩúMÔΩúL „É©„Ç§„É≥Ë®≠ÂÆöÁîªÈù¢„ÅåË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
        private void ShowMLineSetting()
		{
			if (Form.TabControl.SelectedTab.Controls.Count == 0)
			{
				MLineSettingControlPanel p =new MLineSettingControlPanel();
				p.Dock = DockStyle.Fill;
				p.ColorDialog = Form.ColorDialog;
				// The order of this array is XSLine, SLine, MLine, LLine, so the panel's entries
				// follow that order.
				p.SetConfigList(new MLineChartConfig[] {
					AppConfigManager.ConfigManager.GetDataConfig().XSLine,
					AppConfigManager.ConfigManager.GetDataConfig().SLine,
					AppConfigManager.ConfigManager.GetDataConfig().MLine,
					AppConfigManager.ConfigManager.GetDataConfig().LLine });

				Form.TabControl.SelectedTab.Controls.Add(p);
			}
		}

        /// <summary>
        /// „É™„Éê„Éº„É©„Ç§„É≥Ë®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// „É™„Éê„Éº„É©„Ç§„É≥Ë®≠ÂÆöÁîªÈù¢„ÅåË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
        private void ShowRiverLineSetting()
		{
			if (Form.TabControl.SelectedTab.Controls.Count == 0)
			{
				// The data config is fetched once into a local here, while the other builders call
				// GetDataConfig for each value.
				DratanorDataConfigBase _dataConfigData
					= AppConfigManager.ConfigManager.GetDataConfig();
				HighLowLineSettingControlPanel hlp = new HighLowLineSettingControlPanel();
				hlp.ColorDialog = Form.ColorDialog;

				hlp.Dock = DockStyle.Fill;
				hlp.AddConfigs(new HighLowLineChartConfig[] { _dataConfigData.SHighLow,
					_dataConfigData.MHighLow });
				Form.TabControl.SelectedTab.Controls.Add(hlp);

				// The label is a child of the high/low panel, not of the tab, so
				// ApplyCurrentSetting does not see it when it walks the tab's controls.
				System.Windows.Forms.Label label = new Label();
				label.Dock = DockStyle.Bottom;
				// The text pairs 20 days with the S line and 60 days with the M line, matching the
				// SHighLow and MHighLow configs added above.
				label.Text = "20日: Sリバーライン；\u300060日: Mリバーライン";
				hlp.Controls.Add(label);
			}
		}

        /// <summary>
        /// Âü∫Êú¨Ë®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// Âü∫Êú¨Ë®≠ÂÆöÁîªÈù¢„ÅåË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
        private void ShowBaseChartSetting()
		{
			// Unlike the tab-specific panels, this one gets the whole config manager instead of a
			// single data config.
			if (Form.BasicSettingTab.Controls.Count == 0)
			{
				BaseChartSettingControlPanel p =new BaseChartSettingControlPanel();
				p.ColorDialog = Form.ColorDialog;
				p.AppConfigManager = AppConfigManager;
				p.Dock = DockStyle.Fill;

				Form.BasicSettingTab.Controls.Add(p);
			}
		}

        /// <summary>
        /// ‰ø°Áî®ÂèñÂºï [ Ê≥® ] „Éû„Éº„ÇØË®≠ÂÆöÁîªÈù¢„Çí <see cref="Form"/> „Å´Ë°®Á§∫„Åô„Çã„ÄÇ
        /// </summary>
        /// <remarks>
        /// ‰ø°Áî®ÂèñÂºï [ Ê≥® ] „Éû„Éº„ÇØË®≠ÂÆöÁîªÈù¢„ÅåË°®Á§∫Ê∏à„Åø„Åß„ÅÇ„Çå„Å∞ÁÑ°ÂäπÔºà‰ΩïÈÄî„Çí„Åó„Å™„ÅÑÔºâ„Åß„Åô„ÄÇ
        /// </remarks>
        private void ShowStepTradeLineChartSetting()
		{
			if (Form.StepLineTab.Controls.Count == 0)
			{
				StepLineSettingControlPanel p =new StepLineSettingControlPanel();
				// The buy and sell step-line configs are passed together, buy first.
				p.SetConfig(AppConfigManager.ConfigManager.GetDataConfig().BuyStepLine, AppConfigManager.ConfigManager.GetDataConfig().SelStepLine);
				p.Dock = DockStyle.Fill;
				p.ColorDialog = Form.ColorDialog;

				Form.StepLineTab.Controls.Add(p);
			}
		}
		#endregion

		#region Public Use

		/// <summary>
		/// „Éé„Éº„Éâ„Å´ÂêÑÁ®ÆË®≠ÂÆöÁîªÈù¢
		/// </summary>
		public void ShowTabPage(SystemSettingType type)
		{
			// ActiveBuy and BalanceBuy both go to the same tab; any type not listed leaves the
			// current selection as is, and that tab is still built by ShowSelectedPage.
			switch (type)
			{
				case SystemSettingType.MoveAverageDay :			Form.TabControl.SelectedTab = Form.AveDayTab;			break ;
				case SystemSettingType.MoveAverageWeek :		Form.TabControl.SelectedTab = Form.AveWeekTab;		break ;
				case SystemSettingType.MoveAverageMonth :		Form.TabControl.SelectedTab = Form.AveMonthTab;		break ;
				case SystemSettingType.MLine :					Form.TabControl.SelectedTab = Form.MLineTab;			break ;
				case SystemSettingType.RiverLine :				Form.TabControl.SelectedTab = Form.RiverLineTab;		break ;
				case SystemSettingType.Base :					Form.TabControl.SelectedTab = Form.BasicSettingTab;	break ;
				case SystemSettingType.ActiveBuy :
				case SystemSettingType.BalanceBuy :				Form.TabControl.SelectedTab = Form.ActiveBuyTab;		break ;
				case SystemSettingType.StepTradeLine :			Form.TabControl.SelectedTab = Form.StepLineTab;		break ;
			}
			// Built after the selection changes, so the panel is created for the tab now selected.
			ShowSelectedPage();
		}

		/// <summary>
		/// <remarks>TabControl.SelectedTab „Å´Âêà„Çè„Åõ„Å¶„ÄÅ<see cref="Form"/>„ÅÆ[‰∫àÊüª‰∏ÄË¶ß] ÊåáÂÆöÂÄ§„ÇíÂ§âÊõ¥„Åó„ÅªÊúÄÁ∑®„ÄÅSelectedTab „ÅÆÈ†ÖÁõÆ„ÇíË°®Á§∫
		/// </remarks>
		/// </summary>
		public SystemSettingType SelectedSettingType
		{
			set
			{
				// Setting the current value again does nothing, so no tab switch or panel build
				// happens.
				if(value==this._selectedType) { return; }

				_selectedType = value;
				ShowTabPage(_selectedType);
			}
		}

		/// <summary>
		/// <remarks>TabControl.SelectedTab „ÅÆÈ†ÖÁõÆ„ÇíË°®Á§∫
		/// </remarks>
		/// </summary>
		public void ShowSelectedPage()
		{
			// Dispatches on the selected tab object; a tab not listed here gets no content.
			if (Form.TabControl.SelectedTab == Form.AveDayTab || Form.TabControl.SelectedTab == Form.AveWeekTab || Form.TabControl.SelectedTab == Form.AveMonthTab)
			{
				ShowMoveAverageSetting();
			}
			else if (Form.TabControl.SelectedTab == Form.MLineTab)
			{
				ShowMLineSetting();
			}
			else if (Form.TabControl.SelectedTab == Form.RiverLineTab)
			{
				ShowRiverLineSetting();
			}
			else if (Form.TabControl.SelectedTab == Form.BasicSettingTab)
			{
				ShowBaseChartSetting();
			}
			else if (Form.TabControl.SelectedTab == Form.ActiveBuyTab)
			{
				ShowActiveBuyAndBalanceBuySetting();
			}
			else if (Form.TabControl.SelectedTab == Form.StepLineTab)
			{
				ShowStepTradeLineChartSetting();
			}
		}

		/// <summary>
		/// ÁèæÂú®„ÅÆË®≠ÂÆöÁî®„Ç≥„É≥„Éà„É≠„Éº„É´Ôºà= [ ChartLineSettingControlPanelBase ]Ôºâ„ÅÆ
		/// ÁîªÈù¢„ÅÆÂΩ¢ÊÖã„ÇíÂÜÖÈÉ®„Éá„Éº„Çø„Å´Â§âÊèõÔºàÈÅ©Áî®Ôºâ
		/// </summary>
		public void ApplyCurrentSetting()
		{
			// Tabs never shown have no panel and are skipped, so their configuration stays as it
			// was.
			foreach(TabPage tab in Form.TabControl.TabPages)
			{
				foreach(Control c in tab.Controls)
				{
					// Only direct children of each tab are checked, and only those deriving from
					// ChartLineSettingControlPanelBase write values back.
					ChartLineSettingControlPanelBase panel = c as ChartLineSettingControlPanelBase;
					if (panel != null)
					{
						panel.UpdateConfigValues();
					}
				}
			}
		}
		#endregion Public Use
	}
}

/*
 * Paints a vertical gradient panel holding eight buttons whose clicks are sent to a
 * MainChartDialogControler and its Model. The controller constructor takes colours, font and text
 * colour from the Model's AppConfig, then creates the buttons, docks them to the right and gives
 * each an equal share of the panel width, recomputed on every resize. One shared click handler
 * compares the sender with the stored button fields to pick the action.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using jp.co.lordario.Dratanor.App.Core.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
    public class BottomMenuPanel:Panel 
    {
        /// <summary>
        /// Sets only the default gradient colours: no buttons are added and no controller is
        /// stored, so the panel just paints its gradient.
        /// </summary>
        public BottomMenuPanel() { 
        	_backColor1 = Color.White;
        	_backColor2 = Color.Silver;
        }
        
        public BottomMenuPanel(MainChartDialogControler c)
        {
        	_mainControler = c;        	
        	_backColor1 = c.Model.AppConfig.TitleGradColor1;
        	_backColor2 = c.Model.AppConfig.TitleGradColor2;
        	Font = new Font(c.Model.AppConfig.FontName, c.Model.AppConfig.FontSize);
        	ForeColor = c.Model.AppConfig.TitleForeColor;
        	Height = 22;
        	// AddButtons must run before ResetButtonSize, which divides the width by the number of
        	// child controls.
        	AddButtons();
        	ResetButtonSize();
        }
        
        private MainChartDialogControler Controler {
        	get { return _mainControler; }
        }
        
        private void AddButtons() { 
        	_closeButton = new Button();
        	_closeButton.Text = "終了";
        	_extractedDataButton = new Button();
        	_extractedDataButton.Text = "抽出銘柄";
        	_dataSheetButton = new Button();
        	_dataSheetButton.Text = "時系列データ";
        	_helpButton = new Button();
        	_helpButton.Text = "ヘルプ";
        	_systemButton = new Button();
        	_systemButton.Text = "システム設定";
        	_analysisConditionButton = new Button();
        	_analysisConditionButton.Text = "分析条件設定";
        	_printButton = new Button();
        	_printButton.Text = "印刷";
        	_favoriteButton = new Button();
        	_favoriteButton.Text = "お気に入り銘柄";
        	
        	// The order of these Add calls decides the order in which the right-docked buttons
        	// line up.
        	Controls.Add(_helpButton);
        	Controls.Add(_dataSheetButton);
        	Controls.Add(_extractedDataButton);
        	Controls.Add(_favoriteButton);
        	Controls.Add(_systemButton);
        	Controls.Add(_analysisConditionButton);
        	Controls.Add(_printButton);
        	Controls.Add(_closeButton);
        	
        	// Only Button children get the styling and the shared click handler; at this point all
        	// eight children are buttons.
        	foreach (Control c in Controls) {
        		Button b = c as Button;
        		if (b != null) {
        			b.Dock = DockStyle.Right;
        			b.BackColor = Color.Transparent;
        			b.FlatStyle = FlatStyle.Popup;
        			b.Click += new EventHandler(CommonEventHandlers);
                }
            }
        }
        
        private void ResetButtonSize() { 
        	// Guards the division below, since a panel built with the parameterless constructor
        	// has no children.
        	if (Controls.Count == 0) return;
        	
        	// Integer division over every child control: a 600-pixel panel with 8 buttons gives 75
        	// each, while 605 also gives 75, leaving 5 pixels uncovered on the left.
        	int preferWidth = this.Width / Controls.Count;
        	
        	foreach (Control c in Controls) {
				Button b = c as Button;
				if (b != null) {
					b.Width = preferWidth;	
				}	
			}
        }
        
        /// <summary>
        /// The handler is attached only in AddButtons, which only the controller constructor calls,
        /// so Controler is set whenever this runs; a sender matching no field does nothing.
        /// </summary>
        private void CommonEventHandlers(object sender, EventArgs e) {
			if (sender == _closeButton) {
				Controler.Exit();
			}
			else if (sender == _systemButton) {
				Controler.Model.ShowSystemSettingDialog();
			}
			else if (sender == _analysisConditionButton) {
				Controler.Model.ShowAnalysisConditionDialog();
			}
			else if (sender == _favoriteButton) {
				// A new FavoriteBrandUIManager is created on each click rather than kept in a
				// field.
				Helper.FavoriteBrandUIManager favMgr = new Helper.FavoriteBrandUIManager(Controler);
				favMgr.ShowFavoriteBrandList();
			}
			else if (sender == _dataSheetButton) {
				Controler.Model.ShowDataSheetDialog();
			}
			else if (sender == _extractedDataButton) {
				Controler.Model.ShowExtractedBrandListView();
			}
			else if (sender == _helpButton) {
				Controler.Model.ShowHelp();
			}
			else if (sender == _printButton) {
				Controler.Model.PrintChart();	
			}
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// The brush spans the client rectangle, from BackColor1 at the top to BackColor2 at
			// the bottom.
			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle,
				_backColor1, _backColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			// The finally block disposes the brush even if the fill throws.
			try
			{
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
			finally
			{
				brush.Dispose();
			}
		}
        
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Recomputing on every resize keeps the buttons sharing the current width.
			ResetButtonSize();
		}

		/// <summary>
		/// The setters store the colour without invalidating, so a new gradient appears only on the
		/// next repaint.
		/// </summary>
		public Color BackColor1 {
			get { return _backColor1; }	
			set { _backColor1 = value; }
		}
		
		public Color BackColor2 {
			get { return _backColor2; }	
			set { _backColor2 = value; }
		}
		
		private Color _backColor1;
		private Color _backColor2;

        private Button _closeButton;
        private Button _extractedDataButton;
        private Button _dataSheetButton;
        private Button _helpButton;
        private Button _systemButton;
        private Button _analysisConditionButton;
        private Button _printButton;
        private Button _favoriteButton;

		private MainChartDialogControler _mainControler;

	}
}

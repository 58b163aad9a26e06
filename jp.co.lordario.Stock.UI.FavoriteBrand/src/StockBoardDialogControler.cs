/*
 * Connects a StockBoardDialog to a StockBoardDialogModel and handles all of the view's events. The
 * constructor only subscribes to events. When the view loads, Init creates one tab page per list
 * name, hooks each page so that added board controls get a double-click handler, fills the first
 * tab and starts a periodic refresh timer. A tab gets its board the first time it is selected.
 * After that, the refresh link and each timer tick update the quotes of the selected tab only.
 * Double-clicking a row raises SelectedBrandChanged with that row's Brand. The edit link raises
 * OnEditMenuClick and can then rebuild the current tab. Handlers show any exceptions in a message
 * box instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// StockBoardDialogControler の概要の説明です。
	/// </summary>
	public class StockBoardDialogControler
	{
		StockBoardDialog _view;
		StockBoardDialogModel _model;
		/// <summary>
		/// Created in Init during the view's Load and disposed in View_FormClosed.
		/// </summary>
		Timer _timer;
        /// <summary>
        /// Raised by the edit link; with no subscriber, the link does nothing.
        /// </summary>
        public event EventHandler OnEditMenuClick;
        /// <summary>ボードの行をダブルクリックした銘柄を通知する。</summary>
        public event BrandChangeEventHandler SelectedBrandChanged;

        /// <summary>
        /// The model constructor throws if either manager is null. Work that needs the form's
        /// controls is put off until Load.
        /// </summary>
        public StockBoardDialogControler( StockBoardDialog view, INamedBrandManager mng, IQuoteManager qmng )
        {
            _view = view;
            _model = new StockBoardDialogModel(mng, qmng);

            _view.Load += new EventHandler(View_Load);
            _view.MainTab.SelectedIndexChanged += 
                new System.EventHandler(this.MainTab_SelectedIndexChanged);
            _view.UpdateLabel.LinkClicked += 
                new LinkLabelLinkClickedEventHandler( UpdateLabel_LinkClicked );
            _view.EditLabel.LinkClicked +=
                new LinkLabelLinkClickedEventHandler(EditLabel_LinkClicked);
            _view.UpdateIntervalControl.ValueChanged +=  
                new EventHandler( UpdateIntervalControl_ValueChanged );
        }

		#region Properties

		private StockBoardDialogModel Model
		{
			get
			{
				return _model;
			}
		}

		/// <summary>
		/// Order matters: ControlAdded is hooked before any page receives its board, so every board
		/// gets its double-click handler.
		/// </summary>
		private void Init()
		{
			TabPage[] pages = Model.CreateEmptyPages();
			foreach( TabPage page in pages )
			{
				page.ControlAdded += new ControlEventHandler( Page_ControlAdded );
			}
            _view.MainTab.TabPages.AddRange( pages );
			if( _view.MainTab.TabPages.Count > 0 )
			{
				_view.MainTab.SelectedIndex = 0;
				// Called directly so the first tab is filled even when the assignment raises no
				// change event; a second call does nothing, because the handler skips pages that
				// already have controls.
				MainTab_SelectedIndexChanged( this, System.EventArgs.Empty );
			}
			
			_timer = new Timer();
			_timer.Tick += new EventHandler( _timer_Tick );
			// For example, an interval value of 5 gives 5 * 1000 * 60 = 300000 ms, that is one
			// refresh every five minutes.
			_timer.Interval = _view.UpdateIntervalControl.Value * 1000 * 60;
			_timer.Start();
			// Hooked here, after the timer exists, because the close handler stops and disposes
			// it.
			_view.FormClosed += new FormClosedEventHandler( View_FormClosed );
		}

		public StockBoardDialog View
		{
			get
			{
				return _view;
			}
		}

		#endregion

		#region event handler

		/// <summary>
		/// Any failure in Init is shown in a message box and the form still opens.
		/// </summary>
		private void View_Load(object sender, EventArgs e)
		{
			try
			{
				this.Init();
			}
			catch( Exception ex )
			{
                MessageBox.Show( 
                    _view, ex.ToString()	
                    );
			}
		}

		private void View_FormClosed(object sender, FormClosedEventArgs e)
		{
			_timer.Stop();
			_timer.Dispose();
		}

		/// <summary>
		/// Runs for every control added to a page, including the new board added on each rebuild,
		/// and expects a BrandBoardListViewControl; any other control type throws
		/// InvalidCastException.
		/// </summary>
		private void Page_ControlAdded(object sender, ControlEventArgs e)
		{
			((BrandBoardListViewControl)e.Control).ListView.DoubleClick += new EventHandler( ListView_DoubleClick );
		}

		private void ListView_DoubleClick(object sender, EventArgs e)
		{
			ListView list = (ListView)sender;
			// Fires only when someone has subscribed and a row is selected; only the first
			// selected row is reported.
			if( SelectedBrandChanged != null && list.SelectedItems.Count > 0 )
			{
				SelectedBrandChanged( this, ((BrandListViewItem)list.SelectedItems[0]).Brand );
			}
		}

		private void MainTab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A tab is filled only once; selecting it again leaves its rows and quotes as they
				// are.
				if( _view.MainTab.SelectedTab.Controls.Count > 0 )
				{
					return;
				}
				
				// Builds the board with placeholder values first, then replaces them with fresh
				// quotes.
				Model.SetBoardViewControl( _view.MainTab.SelectedTab );
				Model.UpdateQuote( _view.MainTab.SelectedTab.Controls[0] as BrandBoardListViewControl );
			}
			catch( Exception ex )
			{
                MessageBox.Show( 
                    _view, ex.ToString()	
                    );
			}
		}

		/// <summary>
		/// Also called by the timer with null event arguments; it reads neither of its arguments.
		/// </summary>
		private void UpdateLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				Model.UpdateQuote( _view.MainTab.SelectedTab.Controls[0] as 
									BrandBoardListViewControl );
			}
			catch( Exception ex )
			{
                MessageBox.Show( 
                    _view, ex.ToString()	
                    );
			}
		}

        private void EditLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OnEditMenuClick == null)
            {
                return;
            }
            // Subscribers run synchronously, so the reload prompt appears only after they return.
            OnEditMenuClick(this, EventArgs.Empty);
            if (MessageBox.Show(_view, "変更内容を反映するには、再読み込みが必要です。 "
                + "今すぐ再読み込みをしますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
            {
                // Only the selected tab is rebuilt; other tabs that already hold a board keep
                // their old rows, because MainTab_SelectedIndexChanged skips pages that have
                // controls.
                Model.SetBoardViewControl(_view.MainTab.SelectedTab);
                Model.UpdateQuote(_view.MainTab.SelectedTab.Controls[0] as BrandBoardListViewControl);
            }
        }

        private void UpdateIntervalControl_ValueChanged(object sender, EventArgs e)
        {
            // Applies the new value to the running timer, using the same minutes-to-milliseconds
            // conversion as Init.
            _timer.Interval = _view.UpdateIntervalControl.Value * 1000 * 60;
        }

		private void _timer_Tick(object sender, EventArgs e)
		{
			// Reuses the refresh handler, so a failing quote fetch shows a message box on every
			// tick.
			UpdateLabel_LinkClicked( sender, null );
		}

		#endregion
	}
}

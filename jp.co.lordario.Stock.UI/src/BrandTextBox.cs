/*
 * A text box for picking a Brand. Enter looks up the typed text, Up and Down step to the
 * neighbouring brand, and a right click lists recently chosen brands. Every lookup goes through
 * the IBrandDictionary members, which forward to the dictionary set in BrandDictionary; at runtime
 * the control stays disabled until one is set. A single hit becomes SelectedBrand at once, while
 * several hits open a selection dialog or a drop-down menu whose items set it on click. Setting
 * SelectedBrand rewrites the text and, on a real change, raises SelectedBrandChanged and records
 * history. Failures are passed to OnException instead of being thrown.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class BrandTextBox : TextBox ,IBrandDictionary
	{
		/// <summary>
		/// AddHistory keeps at most this many entries. Inserting a 26th drops the last, oldest one.
		/// </summary>
		private const int MAX_HISTORY_COUNT = 25;

		public delegate void ExceptionEventHandler (object sender, Exception ex);
		public event ExceptionEventHandler OnException;
		public delegate void BrandChangedEventHandler (object sender, Brand brand);
		public event BrandChangedEventHandler SelectedBrandChanged;

		private IBrandDictionary _brandDic = null;
		private Brand _selectedBrand = null;
		private bool _useSelectDialog = false;
		/// <summary>
		/// Recently chosen brands, newest first. AddHistory writes to it only while UseHistory is
		/// true.
		/// </summary>
		private BrandCollection _history = null;
		private bool _useHistory = false;

		public BrandTextBox ()
			: base ()
		{
			if (!DesignMode)
			{
				this.Enabled = false;
				_history = new BrandCollection ();
			}

			this.Text = String.Empty;
			this.UseSelectDialog = true;
		}

		public BrandTextBox (IBrandDictionary dic)
			: this ()
		{
			this.BrandDictionary = dic;
		}
		#region 公開プロパティ

		public IBrandDictionary BrandDictionary
		{
			get { return _brandDic; }
			set
			{
				// A null value keeps the current dictionary, but Enabled is still recomputed, so
				// null never disables a control that already has a dictionary.
				if (value != null)
				{
					_brandDic = value;
				}
				if (!DesignMode)
				{
					this.Enabled = (_brandDic != null);
				}
			}
		}

		public bool UseHistory
		{
			get { return _useHistory; }
			set
			{
				// Returning on no change keeps the existing history. A real toggle discards it:
				// true creates a new empty collection and false sets it to null.
				if (_useHistory == value)
					return;

				_useHistory = value;
				_history = _useHistory ? new BrandCollection () : null;
			}
		}

		public Brand SelectedBrand
		{
			get { return _selectedBrand; }
			set
			{
				// A null value keeps the current brand and only redraws its text. Search and the
				// key handlers rely on this: they assign the current brand back to restore the
				// text after a failure.
				if ( value != null )
				{
					// Assigning the brand that is already selected raises no event and adds no
					// history, but the text is still rewritten.
					bool changed = (_selectedBrand != value);
					_selectedBrand = value;
					// History is recorded only inside this check. With no SelectedBrandChanged
					// handler attached, nothing is added to history.
					if ( SelectedBrandChanged != null )
					{
						if ( changed )
						{
							SelectedBrandChanged (this, _selectedBrand);
							AddHistory (SelectedBrand);
						}
					}
				}
				SetSelectedBrandText ();
			}
		}
		/// <summary>
		/// 銘柄検索の際、銘柄検索ダイアログを使用するか
		/// </summary>
		public bool UseSelectDialog
		{
			get { return _useSelectDialog; }
			set { _useSelectDialog = value; }
		}
		/// <summary>
		/// 次の銘柄情報が存在するか確認する
		/// </summary>
		public bool HasNext
		{
			get
			{
				// With no brand selected, both directions count as available. Otherwise the
				// NotNextBrand flag marks the end. For example, an Attribute that includes
				// NotNextBrand makes HasNext false, and Down then raises
				// NotifyHasNoMoreBrandException instead of searching.
				return (_selectedBrand == null) ||
					(_selectedBrand != null && (_selectedBrand.Attribute & BrandAttribute.NotNextBrand) != BrandAttribute.NotNextBrand);
			}
		}
		/// <summary>
		/// 前の銘柄情報が存在するか確認する
		/// </summary>
		public bool HasPrev
		{
			get
			{
				return (_selectedBrand == null) ||
					(_selectedBrand != null && (_selectedBrand.Attribute & BrandAttribute.NotPreviousBrand) != BrandAttribute.NotPreviousBrand);
			}
		}
		#endregion

		#region 銘柄検索

		private void SetSelectedBrandText ()
		{
			if (_selectedBrand != null)
			{
				this.Text = _selectedBrand.ToString ();
				// Selecting the whole text lets the next typed key replace it.
				this.SelectAll ();
			}
			else
			{
				this.Text = String.Empty;
			}
		}

		private void AddHistory (Brand b)
		{
			if (!UseHistory || b == null)
				return;

			// Any earlier entry for this BrandID is removed first, so a reselected brand moves to
			// the front rather than appearing twice.
			int index = History.IndexOf (b.BrandID);
			if (index >= 0)
				History.RemoveAt (index);
			History.Insert (0, b);
			// A single insert can push the count only one past the cap, so removing the last entry
			// restores the limit.
			if (History.Count > MAX_HISTORY_COUNT)
				History.RemoveAt (History.Count - 1);
		}

		private BrandCollection History
		{
			get { return _history; }
		}

		private void ShowHistory ()
		{
			if (History == null || History.Count == 0)
				return;

			if (this.ContextMenu == null)
				this.ContextMenu = new ContextMenu ();

			// The menu is cleared and refilled on every call, so it follows the current history
			// order.
			this.ContextMenu.MenuItems.Clear ();
			foreach (Brand b in History)
			{
				BrandMenuItem item = new BrandMenuItem (b);
				item.Click += new EventHandler (BrandListMenuItem_Click);
				this.ContextMenu.MenuItems.Add (item);
			}
			this.ContextMenu.Show (this, new System.Drawing.Point (0, this.ClientRectangle.Height + 1));
		}

		private void Search ()
		{
			if (this.Text == string.Empty) return;
			try
			{
				Brand[] brands;
				// If the text equals the selected brand's display string with surrounding spaces
				// trimmed, the lookup uses that brand's Code rather than the display text.
				if ((_selectedBrand != null) && (_selectedBrand.ToString ().Trim () == this.Text))
				{
					brands = Find (_selectedBrand.Code);
				}
				else
				{
					brands = this.Find (this.Text);
				}

				// Zero hits are turned into an exception, so the catch below reports them through
				// OnException and restores the previous text.
				if (brands.Length == 0)
				{
					throw new BrandNotFoundException (this.Text + "に該当する銘柄は見つかりませんでした。");
				}

				if ((brands.Length) > 1)
				{
					if (this.UseSelectDialog)
						this.ShowSelectDialog (brands);
					else
						this.ShowBrandListMenu (brands);
				}
				else
				{
					this.SelectedBrand = brands[0];
				}
			}
			catch (System.Exception ex)
			{
				if (OnException != null)
					OnException (this, ex);

				// Reassigning the current brand raises no change event but rewrites the text,
				// discarding what was typed. With no brand selected, the text is cleared.
				this.SelectedBrand = _selectedBrand;
			}
		}

		private void ShowSelectDialog (Brand[] brands)
		{
			if (brands == null || brands.Length == 0)
				return;

			BrandCollection brandCol = new BrandCollection (brands);
			try
			{
				using (BrandSelectDialog f = new BrandSelectDialog ())
				{
					f.SetBrands (brandCol);
					f.StartPosition = FormStartPosition.CenterParent;
					// Only OK changes the selection. Cancelling leaves both the brand and the
					// typed text as they were.
					if (f.ShowDialog (Parent) == DialogResult.OK)
						this.SelectedBrand = f.SelectedBrand;
				}
			}
			catch (Exception ex)
			{
				if (OnException != null)
					OnException (this, ex);
			}
		}

		private void ShowBrandListMenu (Brand[] brands)
		{
			if (brands == null || brands.Length == 0)
				return;

			ContextMenu cm = new ContextMenu ();
			foreach (Brand b in brands)
			{
				BrandMenuItem item = new BrandMenuItem (b);
				item.Click += new EventHandler (BrandListMenuItem_Click);
				cm.MenuItems.Add (item);
			}
			// The menu is shown, its first item is selected, and then the menu is detached and
			// disposed once its pending command has run. That way the history menu is rebuilt fresh on a later right click.
			ContextMenu = cm;
			ContextMenu.MenuItems[0].DefaultItem = true;
			ContextMenu.Show (this, new System.Drawing.Point (0, this.ClientRectangle.Height + 1));
			ContextMenu.MenuItems[0].PerformSelect();
			this.BeginInvoke (new MethodInvoker (cm.Dispose));

			ContextMenu = null;
		}
		#endregion

		#region イベントハンドラ

		private void BrandListMenuItem_Click (object sender, EventArgs e)
		{
			BrandMenuItem mi = sender as BrandMenuItem;
			if (mi != null)
				this.SelectedBrand = mi.Brand;
			else
				this.SelectedBrand = _selectedBrand;
		}
		#endregion

		#region イベント定義

		protected override void OnKeyPress (KeyPressEventArgs e)
		{
			// Enter is consumed here and starts Search. Every other key goes to the base text box.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				this.Search ();
			}
			else
			{
				base.OnKeyPress (e);
			}
		}

		protected override void OnKeyDown (KeyEventArgs e)
		{
			if (e.KeyData == Keys.Down || e.KeyData == Keys.Up)
			{
				e.Handled = true;
				try
				{
					Brand[] b;
					// With no brand selected the code is null, and FindNext or FindPrev receives
					// null.
					string code = (_selectedBrand != null) ? _selectedBrand.Code : null;
					if (e.KeyData == Keys.Down)
					{
						if (!HasNext)
						{
							OnHasNoMoreBrandException (BrandAttribute.NotNextBrand);
							return;
						}
						b = FindNext (code);
					}
					else
					{
						if (!HasPrev)
						{
							OnHasNoMoreBrandException (BrandAttribute.NotPreviousBrand);
							return;
						}
						b = FindPrev (code);
					}
					// Only the first result is used. An empty result reassigns the current brand,
					// which just restores its text.
					this.SelectedBrand = (b.Length > 0) ? b[0] : _selectedBrand;
				}
				catch (Exception ex)
				{
					if (OnException != null)
						OnException (this, ex);
				}
			}
			else
			{
				base.OnKeyDown (e);
			}
		}

		protected override void OnGotFocus (EventArgs e)
		{
			base.OnGotFocus (e);
			this.SelectAll ();
		}

		protected override void OnDoubleClick (EventArgs e)
		{
			base.OnDoubleClick (e);
			this.SelectAll ();
		}

		protected override void OnMouseDown (MouseEventArgs e)
		{
			// A right click opens the recent-brand menu. When history is off or empty, nothing
			// appears.
			if (e.Button == MouseButtons.Right)
				ShowHistory ();
		}
		#endregion

		/// <summary>
		/// 次の銘柄に移動する
		/// </summary>
		public void MoveNextBrand ()
		{
			// Going through OnKeyDown gives programmatic moves the same end checks, exception
			// reporting and selection update as the arrow keys.
			OnKeyDown (new KeyEventArgs (Keys.Down));
		}
		/// <summary>
		/// 前の銘柄に移動する
		/// </summary>
		public void MovePrevBrand ()
		{
			OnKeyDown (new KeyEventArgs (Keys.Up));
		}
		/// <summary>
		/// 空の銘柄票作成要求イベント
		/// </summary>
		/// <param name="att">作成要求があった銘柄情報の属性</param>
		private void OnHasNoMoreBrandException (BrandAttribute att)
		{
			// Raised instead of a lookup when HasNext or HasPrev is false. The attribute tells
			// handlers which end was reached.
			if (NotifyHasNoMoreBrandException != null)
				this.NotifyHasNoMoreBrandException (this, att);
		}
		/// <summary>
		/// 空の銘柄票作成要求ハンドラ
		/// </summary>
		public delegate void HasNoMoreBrandExceptionEventHandler (object sender, BrandAttribute att);
		/// <summary>
		/// 空の銘柄票作成要求イベント
		/// </summary>
		/// <remarks>
		/// 次(前)の銘柄が見つからなかった場合に発生する
		/// </remarks>
		public event HasNoMoreBrandExceptionEventHandler NotifyHasNoMoreBrandException;

		#region IBrandDictionary メンバ

		/// <summary>
		/// Each IBrandDictionary member forwards to the dictionary given by BrandDictionary. If
		/// none was ever set, these calls fail with a null reference.
		/// </summary>
		public BrandCollection GetBrandCollection ()
		{
			return _brandDic.GetBrandCollection ();
		}

		public BrandCollection GetBrandCollection (Market[] marketList)
		{
			return _brandDic.GetBrandCollection (marketList);
		}

		public MarketBrandCollection GetBrandCollection (Market market)
		{
			return _brandDic.GetBrandCollection (market);
		}

		public BrandCollection GetBrandCollection (BrandAttribute attr)
		{
			return _brandDic.GetBrandCollection (attr);
		}

		public Brand[] Find (string key)
		{
			return _brandDic.Find (key);
		}

		public Brand[] FindPrev (string currentBrand)
		{
			return _brandDic.FindPrev (currentBrand);
		}

		public void UpdateDictionary (BrandEditInfo srcInfo)
		{
			_brandDic.UpdateDictionary (srcInfo);
		}

		public string CreateNewBrandID (string code, Market market)
		{
			return _brandDic.CreateNewBrandID (code, market);
		}

		public Brand[] FindByCode (string code)
		{
			return _brandDic.FindByCode (code);
		}

		public Brand FindByCodeAndMarket (string code, Market market)
		{
			return _brandDic.FindByCodeAndMarket (code, market);
		}

		public Brand[] FindNext (string currentBrand)
		{
			return _brandDic.FindNext (currentBrand);
		}

		public Brand FindByID (string brandID)
		{
			return _brandDic.FindByID (brandID);
		}

		public Brand[] FindByName (string name)
		{
			return _brandDic.FindByName (name);
		}

		public Brand[] FindByName (string name, bool exactly)
		{
			return _brandDic.FindByName (name, exactly);
		}

		public Brand GetDefaultBrand ()
		{
			return _brandDic.GetDefaultBrand ();
		}
		#endregion
	}
}

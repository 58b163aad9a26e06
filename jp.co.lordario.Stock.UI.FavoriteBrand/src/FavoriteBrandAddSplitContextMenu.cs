/*
 * A menu item whose dropdown lists the manager's group names and adds the current target brand to
 * whichever group is clicked. The dropdown is rebuilt each time the mouse enters the tool strip
 * that holds this item, so it shows groups created since it was last rebuilt. TargetBrand is set
 * directly or through SelectedBrandChangedEvent. The new-group entry only raises
 * CreateNewFavoriteGroupMenuClick and leaves creating the group to the subscriber.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// FavoriteBrandAddSplitContextMenu の概要の説明です。
	/// </summary>
	public class FavoriteBrandAddSplitContextMenu : ToolStripMenuItem
	{
		public event System.EventHandler CreateNewFavoriteGroupMenuClick;

		private INamedBrandManager _brandManager;
		private Brand _targetBrand;

		public Brand TargetBrand
		{
			get
			{
				return _targetBrand;
			}
			set
			{
				_targetBrand = value;
			}
		}
		public FavoriteBrandAddSplitContextMenu(string text, INamedBrandManager mng) : base(text)
		{
			if( mng == null )
			{
				throw new ArgumentNullException("mng");
			}
			_brandManager = mng;
		}

		protected override void OnParentChanged(System.Windows.Forms.ToolStrip oldParent, System.Windows.Forms.ToolStrip newParent)
		{
			base.OnParentChanged(oldParent, newParent);
			if( newParent == null )
			{
				return;
			}
			// Hooks the new parent strip's MouseEnter so the group list is rebuilt from the
			// manager. A null new parent means the item was removed, so nothing is hooked.
			newParent.MouseEnter +=
				delegate(object sender, EventArgs e)
				{
					SetGroupItems();
				};
		}
  

		private void SetGroupItems()
		{
			// Clearing first keeps repeated rebuilds from stacking duplicate entries. Each item's
			// Text is the group name, which GroupMenuItem_Click later uses as the lookup key.
			this.DropDownItems.Clear();
			//たくさんあるのであまりいいやり方ではないかもしれない
			foreach(string name in BrandManager.GetNames())
			{
				ToolStripMenuItem item = new ToolStripMenuItem(name, null, 
					new EventHandler(GroupMenuItem_Click));
				this.DropDownItems.Add(item);
			}
			this.DropDownItems.Add("-");
			this.DropDownItems.Add("新規グループ", null, new EventHandler(CreateNewGroup_Click));
		}

		private void GroupMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			if( item == null )
			{
				throw new InvalidOperationException("イベント呼び出し元が正しくありません。\r\n" + sender.ToString());
			}
			if( TargetBrand == null )
			{
				throw new InvalidOperationException("銘柄が選択されていません。");
			}
			// The clicked item's text is passed straight to the manager as the group name.
			NamedBrandCollection bc = BrandManager.GetBrands(item.Text);
			int index = bc.IndexOf(TargetBrand.BrandID);
			// A brand already in the group is skipped silently, with no message.
			if( index > -1 )
			{
				return;
			}
			bc.Add(TargetBrand);
			MessageBox.Show(this.Owner,
				string.Format("{0} を {1} に追加しました。", TargetBrand, bc.Name));
		}

		/// <summary>
		/// 追加先の銘柄管理
		/// </summary>
		private INamedBrandManager BrandManager
		{
			get
			{
				return _brandManager;
			}
		}

		/// <summary>
		/// Its signature matches a brand-selection event, so it can be subscribed directly to keep
		/// TargetBrand current.
		/// </summary>
		public void SelectedBrandChangedEvent(object sender, Brand b)
		{
			TargetBrand = b;
		}
		private void CreateNewGroup_Click(object sender, EventArgs e)
		{
			if( CreateNewFavoriteGroupMenuClick != null )
			{
				CreateNewFavoriteGroupMenuClick(this, EventArgs.Empty);
			}
		}
	}
}

/*
 * Asks the user for a new group name in an InputDialog centered on the owner window, then creates
 * that group through the given manager. A name counts as free only when manager.GetBrands returns
 * null for it. A taken name shows a notice and reopens the dialog until the user picks a free name
 * or cancels.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.UI;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// AppendFavoriGroupHelper の概要の説明です。
	/// </summary>
	public class AppendFavoriGroupHelper
	{		
		private IWin32Window _window;

		public AppendFavoriGroupHelper(IWin32Window window)
		{
			_window = window;
		}
		public NamedBrandCollection CreateNew(INamedBrandManager manager)
		{
			if( manager == null )
			{
				throw new ArgumentNullException("manager");
			}
			using( InputDialog d = new InputDialog() )
			{
				d.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				d.Text = "グループ名入力";
				d.Message = "新しいグループ名を入力してください。\r\n例) 私のお気に入り銘柄";
				while( d.ShowDialog(_window) == DialogResult.OK )
				{
					if( manager.GetBrands(d.InputText) != null )
					{
						MessageBox.Show(_window, "その名前のグループはすでに存在します。別の名前を入力してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						return manager.CreateNew(d.InputText);
					}
				}
				// Reached only when the dialog closes without OK. Callers treat null as meaning no
				// group was created.
				return null;
			}
		}
	}
}

/*
 * Mirrors the user's Favorites folder as a menu tree. RefreshMenus clears the items and, if the
 * folder exists, BuildMenuItem adds a submenu per subfolder, recursively and before the files. It
 * then adds a LinkMenuItem for each .url file in which a URL= line was found. Clicking a link
 * passes its URL to Process.Start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Menus
{
	/// <summary>
	/// ユーザーのお気に入りフォルダ(インターネットショートカット *.url)をメニューにする。
	/// クリックしたページは既定のブラウザで開く。
	/// </summary>
	public class IEFavoriteMenuItem : ToolStripMenuItem
	{
		public IEFavoriteMenuItem()
		{
			Text = "お気に入り(&F)";
		}

		/// <summary>お気に入りフォルダを読み直してメニューを作り直す。</summary>
		public void RefreshMenus()
		{
			DropDownItems.Clear();
			string dir = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
			// GetFolderPath returns an empty string when the folder is not defined, and then no
			// items are built.
			if (dir.Length > 0 && Directory.Exists(dir))
			{
				BuildMenuItem(this, dir);
			}
		}

		private void BuildMenuItem(ToolStripMenuItem parent, string dir)
		{
			foreach (string sub in Directory.GetDirectories(dir))
			{
				ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileName(sub));
				// Recursion goes depth-first, so each submenu is complete before it is added to
				// its parent.
				BuildMenuItem(item, sub);
				parent.DropDownItems.Add(item);
			}
			foreach (string file in Directory.GetFiles(dir, "*.url"))
			{
				// Shortcuts without a URL= line are skipped.
				string url = ReadUrl(file);
				if (url != null)
				{
					parent.DropDownItems.Add(new LinkMenuItem(Path.GetFileNameWithoutExtension(file), url, new EventHandler(MenuClick)));
				}
			}
		}

		/// <summary>インターネットショートカットの URL= 行を読む。</summary>
		private static string ReadUrl(string file)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase))
				{
					// The first matching line wins, and everything after its four characters is
					// returned; for example, "url=abc" yields "abc".
					return line.Substring(4);
				}
			}
			return null;
		}

		private void MenuClick(object sender, EventArgs e)
		{
			Process.Start(((LinkMenuItem)sender).Url);
		}
	}
}

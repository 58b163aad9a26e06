/*
 * Reads and writes per-user values under a fixed key in HKEY_CURRENT_USER. Every accessor goes
 * through OpenRoot, which opens the key writable and creates it on first use, so callers never get
 * a missing root.
 */
using System;
using Microsoft.Win32;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	public class RegistryManager
	{
		string ROOT_KEY = @"Software\Lordario\Yochi\Net";

		public RegistryManager()
		{ }

		public Microsoft.Win32.RegistryKey OpenRoot()
		{
			RegistryKey r = null;

			r = Registry.CurrentUser.OpenSubKey(ROOT_KEY, true);

			if (r == null)
			{
				r = Registry.CurrentUser.CreateSubKey(ROOT_KEY);
			}

			return r;
		}

		public RegistryKey OpenUserInfoKey()
		{
			RegistryKey root = OpenRoot();
			// The returned subkey stays open, and closing it is the caller's job.
			RegistryKey k = root.OpenSubKey("UserInfo", true);
			if (k == null)
			{
				k = root.CreateSubKey("UserInfo");
			}

			return k;
		}

		[Obsolete]
		public RegistryKey OpenWindowSizeInfoKey()
		{
			RegistryKey root = OpenRoot();
			RegistryKey key = root.OpenSubKey("Window", true);
			if (key == null)
			{
				key = root.CreateSubKey("Window");
			}

			return key;
		}

		/// <summary>
		/// "MainModulePath"
		/// </summary>
		public string MainModulePath
		{
			get
			{
				RegistryKey root = OpenRoot();
				return root.GetValue("MainModulePath") as string;
			}
			set
			{
				RegistryKey root = OpenRoot();
				root.SetValue("MainModulePath", value);
				root.Close();
			}
		}

		/// <summary>
		/// "LastMailMagazineNumber"
		/// </summary>
		public int LastMailMagazineNumber
		{
			get
			{
				try
				{
					// Returns 0 when the value is absent, and also when the read or the int cast
					// fails, for example if the value was stored as a string.
					return (int)OpenRoot().GetValue("LastMailMagazineNumber", 0);
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				RegistryKey root = OpenRoot();
				root.SetValue("LastMailMagazineNumber", value);
				root.Close();
			}
		}
	}
}

/*
 * Loads, saves and clears the user's login name and password in a registry key, and runs an
 * interactive login loop around a login dialog. The password is encrypted with Windows DPAPI for
 * the current user before it is stored and decrypted when it is read back. AutoLogin joins the
 * two: it tries the given credentials and writes them to the registry only when the login
 * succeeds.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.App.Core.Config;
using jp.co.lordario.Dratanor.App.Core.Forms;
using Microsoft.Win32;

namespace jp.co.lordario.Dratanor.App.Core
{
    public class LoginManager
    {
        private const string REG_USERNAME = "UserName";
        private const string REG_PASSWORD = "Password";

        private IWin32Window _owner;

        public LoginManager()
        {
        }

        public LoginManager(IWin32Window owner)
        {
            _owner = owner;
        }

        public UserInfo GetUserInfo()
        {
            var userName = GetUserName();
            var password = GetPassword();
            return new UserInfo(userName, password);
        }
        public void ClearUserInfo()
        {
            var userInfo = new UserInfo(null, null);
            SaveUserInfo(userInfo);
        }

        /// <summary>
        /// Returns true once dialog.Login succeeds, copying the dialog's final name and password
        /// into info; returns false on Cancel or when the dialog has been disposed. With
        /// showDialogFirst false, the first attempt uses info's values without showing the dialog.
        /// </summary>
        public bool Login(ILoginInfo info, bool showDialogFirst)
        {
            using (var dialog = new LoginDialog())
            {
                dialog.UserName = info.UserName;
                dialog.Password = info.Password;
                if (showDialogFirst && dialog.ShowDialog(_owner) == DialogResult.Cancel)
                {
                    return false;
                }

                while (true)
                {
                    // Before each attempt the owner window is repainted; Control.FromHandle
                    // returns null for a handle that is not a managed control, so a non-WinForms
                    // owner is skipped.
                    Control control = null;
                    if (_owner != null && control == null)
                    {
                        control = Control.FromHandle(_owner.Handle);
                    }
                    if (control != null)
                    {
                        control.Refresh();
                    }

                    if (dialog.Login())
                    {
                        info.UserName = dialog.UserName;
                        info.Password = dialog.Password;
                        return true;
                    }
                    // A disposed form cannot be shown again, so the loop stops here rather than
                    // calling ShowDialog.
                    if (dialog.IsDisposed)
                    {
                        return false;
                    }
                    if (dialog.ShowDialog(_owner) == DialogResult.Cancel)
                    {
                        return false;
                    }
                    // info gets the edited values before each retry, so after a later Cancel it
                    // holds the last submitted pair.
                    info.UserName = dialog.UserName;
                    info.Password = dialog.Password;
                }
            } // using
        }

        #region Reg

        private RegistryKey OpenKey()
        {
            var registry = new RegistryManager();
            return registry.OpenUserInfoKey();
        }

        private string GetUserName()
        {
            using (RegistryKey key = OpenKey())
            {
                return key.GetValue(REG_USERNAME) as string;
            }
        }

        private string GetPassword()
        {
            using (RegistryKey key = OpenKey())
            {
                return UnprotectPassword(key.GetValue(REG_PASSWORD) as string);
            }
        }

        /// <summary>
        /// Null or empty becomes an empty string because RegistryKey.SetValue rejects null.
        /// Example: "abc" is turned into UTF-8 bytes, encrypted for the current Windows user, then
        /// Base64-encoded; only that user can decrypt it.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// A value that is not valid Base64 or that cannot be decrypted for this user is returned
        /// unchanged, so a plain-text value in the registry is still read as the password.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                var data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        /// <summary>
        /// ClearUserInfo passes null for both fields, which leaves both registry values as empty
        /// strings.
        /// </summary>
        public void SaveUserInfo(ILoginInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            using (RegistryKey key = OpenKey())
            {
                // passwordがnullの場合でも格納する
                key.SetValue(REG_PASSWORD, ProtectPassword(info.Password));
                key.SetValue(REG_USERNAME, info.UserName ?? string.Empty);
                key.Close();
            }
        }
        #endregion // Reg

        /// <summary>login with the given userInfo and store it in the registry on success.
        /// </summary>
        public static bool AutoLogin(ILoginInfo user)
        {
            LoginManager loginManager = new LoginManager();
            if (loginManager.Login(user, false))
            {
                loginManager.SaveUserInfo(user);

                return true;
            }
            return false;
        }
    }
}

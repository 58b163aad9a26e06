/*
 * Holds a user name and password for ILoginInfo. The parameterless constructor leaves both null
 * until the properties are set.
 */
using jp.co.lordario;

namespace jp.co.lordario.Dratanor.App.Core
{
	public class UserInfo : ILoginInfo
	{
		string _userName;
		string _password;

		public UserInfo(string userName, string pswd)
		{
			_userName = userName;
			_password = pswd;
		}

		public UserInfo()
		{ }

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
	}
}

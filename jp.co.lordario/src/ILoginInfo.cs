namespace jp.co.lordario
{
	/// <summary>
	/// 提供品のログイン情報を表すインターフェース
	/// </summary>
	public interface ILoginInfo
	{
		/// <summary>ユーザー名を取得します</summary>
		string UserName
		{
			// Implementers supply both accessors; the contract sets no format for either value.
			get; set;
		}

		/// <summary>パスワード情報を取得します</summary>
		string Password
		{
			get; set;
		}
	}
}

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	/// <summary>
	/// DemoMessage の概要の説明です。
	/// </summary>
	public class DemoMessage
	{
		/// <summary>
		/// With no other members, this class can never be instantiated.
		/// </summary>
		private DemoMessage()
		{
		}
	}
}

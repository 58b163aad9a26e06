/*
 * Internal contract for a condition that can be switched on or off.
 */
namespace jp.co.lordario.Dratanor.IndexRevolution
{
	internal interface ISimpleCondition
	{
		bool Use{get;set;}
	}
}

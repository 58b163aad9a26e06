using System;

namespace jp.co.lordario.Dratanor
{
	/// <summary>
	/// Delegate declaration for AnalyzerCollectionChangeEventHandler.
	/// </summary>
	[Serializable]
	public delegate void AnalyzerCollectionChangeEventHandler(object sender, AnalyzerCollectionChangeEventArgs e);
	/// <summary>
	/// Indicates that add item type or delete item type.
	/// </summary>
	[Serializable]
	public enum AnalyzerCollectionChangeType
	{
		///<summary>
		///Indicates that type of delete item.
		///</summary>
		Delete = 0,
		///<summary>
		///Indicates that type of add item. 
		///</summary>
		Add = 1,
	}
}

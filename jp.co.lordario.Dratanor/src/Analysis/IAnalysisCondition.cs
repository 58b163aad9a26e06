using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// This is an interface represents a condition.
	/// </summary>
	public interface IAnalysisCondition : ICloneable
	{
		#region public プロパティ
		/// <summary>
		/// Gets or sets a value whether this judges or not.
		/// </summary>
		bool Use{get;set;}
		/// <summary>
		/// Gets a name of condition.
		/// </summary>
		string Name{get;}
		/// <summary>
		/// Gets a type of this condition.
		/// </summary>
		EnumAnalysisType Type{get;}
		#endregion
	}
}

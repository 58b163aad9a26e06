/*
 * Two exception types for analysis: a general failure that takes a message and an optional inner
 * exception, and a missing analysis condition.
 */
using System;

namespace jp.co.lordario.Dratanor
{
	public class AnalysisException : Exception 
	{
		public AnalysisException(string message) : base(message) {}

		public AnalysisException(string message, Exception innerException) : base(message, innerException) {}
	}

	public class AnalysisConditionNotFoundException : Exception
	{
		/// <summary>
		/// The one-argument form builds its message around the condition name, while the
		/// two-argument form takes a full message instead of a name.
		/// </summary>
		public AnalysisConditionNotFoundException(string name) : base("分析条件 " + name + " が見つかりません。"){}

		public AnalysisConditionNotFoundException(string message, Exception innerException) 
			: base(message, innerException) {}
	}
}

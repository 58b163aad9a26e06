/*
 * Typed list of DratanorAnalysisCondition items built on CollectionBase.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Dratanor.Analysis
{
	[Serializable]
	public class AnalysisConditionCollection : CollectionBase
	{

		public AnalysisConditionCollection() { }

		public DratanorAnalysisCondition this[int index]
		{
			get { return (DratanorAnalysisCondition)List[index]; }
		}

		/// <summary>
		/// Range adds go straight to InnerList and, unlike the single-item Add, do not filter out
		/// nulls.
		/// </summary>
		public void Add(DratanorAnalysisCondition[] items)
		{
			InnerList.AddRange(items);
		}

		public void Add(AnalysisConditionCollection items)
		{
			InnerList.AddRange(items);
		}

		public int Add(DratanorAnalysisCondition item)
		{
			// A null item is not added, and -1 is returned instead of an index.
			if (item == null)
			{
				return -1;
			}

			return List.Add(item);
		}

		public void Remove(DratanorAnalysisCondition item)
		{
			List.Remove(item);
		}

	}
}

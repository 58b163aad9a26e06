/*
 * An internal, obsolete IExtractedDataManager implementation. Calling any of its members raises an
 * Exception.
 */
using System;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
	[Obsolete]
	internal class ExtractedDataManagerUsingWeb : IExtractedDataManager
	{
		public ExtractedDataManagerUsingWeb()
		{ }

		public void Compact(DateTime minDate)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Delete(DateSpan span)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DateTime[] GetDateList(int maxCount)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DateTime[] GetDateList()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DratanorExtractedDataSet GetExtractedDataSet(DateSpan span)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void GetExtractedDataSet(DratanorExtractedDataSet ds, DateSpan span)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void UpdateExtractedDataSet(DratanorExtractedDataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}

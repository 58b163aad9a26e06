/*
 * Exposes the extracted-data store across an application-domain boundary by wrapping a SQL Server
 * backed manager built from Util's connection string and version settings. The read methods pass
 * straight through to that manager, and UpdateExtractedDataSet refuses writes with
 * NotSupportedException.
 */
using System;
using System.Data.SqlClient;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Data.SqlServer;

namespace jp.co.lordario.Web.WebService.DratanorService
{
	/// <summary>
	///		RemoteExtractedDataManager の概要の説明です。
	/// </summary>
	public class RemoteExtractedDataManager : MarshalByRefObject, IExtractedDataManager
	{
        private IExtractedDataManager _mng;

        public RemoteExtractedDataManager()
		{
            // A new connection object and manager are made for each instance from the
            // dratanorDBConnecton and dratanorVersion app settings. A missing or non-numeric
            // version makes this constructor throw.
            this._mng = new ExtractedDataManger(new SqlConnection(Util.DratanorDBConnection), Util.DratanorVersion);
		}

        #region IExtractedDataManager メンバ

        public DratanorExtractedDataSet GetExtractedDataSet(DateSpan span)
        {
            return this._mng.GetExtractedDataSet(span);
        }

        public void GetExtractedDataSet(DratanorExtractedDataSet ds, DateSpan span)
        {
            this._mng.GetExtractedDataSet(ds, span);
        }

        public void UpdateExtractedDataSet(DratanorExtractedDataSet ds)
        {
            throw new NotSupportedException("この操作はは使用できません。");
        }

        public DateTime[] GetDateList(int maxCount)
        {
            return this._mng.GetDateList(maxCount);
        }

        public DateTime[] GetDateList()
        {
            return this._mng.GetDateList();
        }

        public void Compact(DateTime minDate)
        {
            
        }

        public void Delete(DateSpan span)
        {
            
        }

        #endregion
    }
}

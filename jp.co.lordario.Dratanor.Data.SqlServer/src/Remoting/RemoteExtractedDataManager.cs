/*
 * Exposes extracted-data reads over remoting by forwarding them to an ExtractedDataManger that the
 * parameterless constructor builds from application configuration. As a MarshalByRefObject, its
 * calls run in the hosting process.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace jp.co.lordario.Dratanor.Data.SqlServer.Remoting {
	public class RemoteExtractedDataManager : MarshalByRefObject,IExtractedDataManager {
		
		#region 内部管理用
		private IExtractedDataManager _mng;
		#endregion

		#region コンストラクタ
		public RemoteExtractedDataManager() {
			// The remote facade reads only version 2 results, through the connection string in the
			// dratanorDBConnecton app setting.
			_mng = new ExtractedDataManger(new SqlConnection(ConfigurationManager.AppSettings["dratanorDBConnecton"]), 2);
		}
		#endregion

		#region IExtractedDataManager メンバ
		/// <summary>
		/// Reads forward unchanged to the wrapped manager.
		/// </summary>
		public DratanorExtractedDataSet GetExtractedDataSet(DateSpan span) {
			return _mng.GetExtractedDataSet(span);
		}

		public void GetExtractedDataSet(DratanorExtractedDataSet ds, DateSpan span) {
			_mng.GetExtractedDataSet(ds, span);
		}

		public void UpdateExtractedDataSet(DratanorExtractedDataSet ds) {
		}

		/// <summary>
		/// The date list comes from the wrapped manager, so it covers version 2 only.
		/// </summary>
		public DateTime[] GetDateList(int maxCount) {
			return _mng.GetDateList(maxCount);
		}

		public DateTime[] GetDateList() {
			return _mng.GetDateList();
		}

		public void Compact(DateTime minDate) {
		}

		public void Delete(DateSpan span) {
		}

		#endregion
	}
}

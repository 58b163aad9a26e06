/*
 * Asks the update web service whether a given version has an update available. It uses the service
 * address from the application settings and the current OS platform. Check stores the version,
 * calls the platform overload of GetUpdateInfo and returns its result. Any failure is rethrown as
 * ApplicationException, with the original exception inside.
 */
using System;
using System.Configuration;

using jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update;

namespace jp.co.lordario.Dratanor.App.UpgradeUtil
{
	/// <summary>
	/// UpgradeChecker の概要の説明です。
	/// </summary>
	public class UpgradeChecker
	{
        /// <summary>
        /// Written as System.Version in full because the imported service namespace also declares a
        /// Version type, and the bare name would be ambiguous.
        /// </summary>
        System.Version _ver;

		public UpgradeChecker()
		{
		}

        #region public ﾒｿｯﾄﾞ

        /// <summary>
        /// 指定したバージョンがアップデートの対象であるとき、アップデート情報を取得する
        /// </summary>
        /// <param name="ver">バージョン</param>
        /// <returns>アップデート情報</returns>
        public UpdateInfo_v3 Check(System.Version ver)
        {
            _ver = ver;
            
            try
            {
                using (UpdateService us = new UpdateService())
                {
                    // Replaces the address set by the proxy's constructor with the value under the
                    // updateServiceUrl key.
                    us.Url = ConfigurationManager.AppSettings["updateServiceUrl"];

                    UpdateInfo_v3 updateInfo = us.GetUpdateInfo(_ver.ToString(), (ws.Update.PlatformID)Environment.OSVersion.Platform);

                    return updateInfo;
                }
            }
            catch (Exception e)
            {
                // Covers proxy creation, the address assignment and the remote call alike.
                throw new ApplicationException("アップグレードチェック中に予期せぬエラーが発生しました。", e);
            }
        }

        #endregion

        private EnumProductType GetProductType()
        {
            EnumProductType pt;

            pt = EnumProductType.KyutoInet;
            
            return pt;
        }
	}
}

/*
 * Static accessors over the web application's appSettings. File-name settings come back as
 * written, while URL-valued settings are mapped to physical paths through the current HTTP
 * request, so those members work only while a request is being handled. Most required keys raise
 * ConfigurationException when missing, but some accessors read their key without a check.
 * GetUserDirectory builds and guards the per-user folder under a configured root.
 */
using System;
using System.Configuration;
using System.Web;
using System.IO;

namespace jp.co.lordario.Web.WebService.DratanorService
{
    public class Util
    {
        /// <summary>
        /// The class holds only static members and is never instantiated.
        /// </summary>
        private Util() { }

        /// <summary>
        /// Maps userDirectoryUrl to a physical root and requires that root to exist. It then joins
        /// the user name and creates that folder when it is absent. The name must resolve strictly
        /// inside the root, so ..\other or an absolute path is refused.
        /// </summary>
        public static string GetUserDirectory(string userName, bool create)
        {
            if(userName == null)
                throw new ArgumentNullException("userName");

            if(userName.Length == 0)
                throw new ArgumentException("param is empty", "userName");

            string path = ConfigurationSettings.AppSettings["userDirectoryUrl"];
            path = HttpContext.Current.Server.MapPath(path);

            if(!Directory.Exists(path))
                throw new DirectoryNotFoundException(Path.GetFullPath(path) + " ルートのユーザーディレクトリが見つかりません。");

            string userDir = Path.Combine(path, userName);
            if(!IsUnderDirectory(path, userDir))
                throw new ArgumentException("invalid user name", "userName");

            if(!Directory.Exists(userDir))
                Directory.CreateDirectory(userDir);

            return userDir;
        }

        private static bool IsUnderDirectory(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir);
            if(!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            string full = Path.GetFullPath(path);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returned unmapped, because callers combine it with either a user directory or the shared
        /// directory.
        /// </summary>
        public static string DataConfigFileName
        {
            get
            { 
                string fileName = ConfigurationSettings.AppSettings["dataConfigFileName"];
                if(fileName == null)
                    throw new ConfigurationException("データ設定ファイル名の設定情報が見つかりません。");

                return fileName;
            }
        }

        public static string AppConfigFileName
        {
            get
            {
                string fileName = ConfigurationSettings.AppSettings["appConfigFileName"];
                if(fileName == null)
                    throw new ConfigurationException("アプリケーション設定ファイル名の設定情報が見つかりません。");
                
                return fileName;
            }
        }

        public static string AppConfigFileNameForDemo
        {
			get
			{
				string fileName = ConfigurationSettings.AppSettings["appConfigFileNameForDemo"];
				if(fileName == null)
					throw new ConfigurationException("アプリケーション設定ファイル名の設定情報が見つかりません。");
                
				return fileName;
			}
        }

        /// <summary>
        /// Unlike the file-name settings, this key holds a virtual URL and comes back as a physical
        /// path.
        /// </summary>
        public static string DefaultDataConfigPath
        {
            get
            { 
                string path =  ConfigurationSettings.AppSettings["defaultDataConfigXmlUrl"];
                if(path == null)
                    throw new ConfigurationException("規定のデータ設定情報ファイルパス情報が見つかりません。");

                return System.Web.HttpContext.Current.Server.MapPath(path);
            }
        }

        public static string DefaultDataConfigPathForDemo
        {
            get
            { 
                string path =  ConfigurationSettings.AppSettings["dataConfigXmlUrlForDemo"];
                if(path == null)
                    throw new ConfigurationException("規定のデータ設定情報ファイルパス情報が見つかりません。");

                return System.Web.HttpContext.Current.Server.MapPath(path);
            }
        }

        public static string ConfigDirectory
        {
            get
            {
                string path = ConfigurationSettings.AppSettings["defaultConfigDirectoryUrl"];
                if(path == null)
                    throw new ConfigurationException("既定の設定ファイル格納ディレクトリ情報が見つかりません。");

                return System.Web.HttpContext.Current.Server.MapPath(path);
            }
        }

        /// <summary>
        /// Returns null when the key is absent; no check is made here.
        /// </summary>
        public static string DratanorDBConnection
        {
            get{ return ConfigurationSettings.AppSettings["dratanorDBConnecton"]; }
        }

        /// <summary>
        /// int.Parse throws ArgumentNullException when the key is absent and FormatException when
        /// the value is not a whole number.
        /// </summary>
        public static int DratanorVersion
        {
            get{ return int.Parse(ConfigurationSettings.AppSettings["dratanorVersion"]); }
        }

        public static string StepTradeLineConfigFileName
        {
            get
            { 
                string path =  ConfigurationSettings.AppSettings["stepTradeLineConfigFileName"];
                if(path == null)
                    throw new ConfigurationException("ステップ・トレード・ライン設定ファイル名情報が見つかりません。");

                return path;
            }
        }

        public static string FavoriteBrandFileName
        {
            get
            { 
                string path =  ConfigurationSettings.AppSettings["favoriteBrandFileName"];
                if(path == null)
                    throw new ConfigurationException("お気に入り銘柄ファイル名情報が見つかりません。");

                return path;
            }
        }

		/// <summary>
		/// Only maps the URL to a physical path; the existence check happens in GetConditionText.
		/// </summary>
		public static string ConditionTextFileName
		{
			get
			{ 
				string url =  ConfigurationSettings.AppSettings["conditionTextFileUrl"];
				if(url == null)
					throw new ConfigurationException("分析条件文章テキストファイル名情報が見つかりません。");

				return System.Web.HttpContext.Current.Server.MapPath(url);
			}
		}

		public static string ExtractedDataXsltName
		{
			get{ return System.Web.HttpContext.Current.Server.MapPath(ConfigurationSettings.AppSettings["extractedDataXsltUrl"]); }
		}

		public static string ValidatedDataXsltUrl
		{
			get{ return System.Web.HttpContext.Current.Server.MapPath(ConfigurationSettings.AppSettings["validatedDataXsltUrl"]); }
		}

		/// <summary>
		/// Used to override the address built into the login proxy.
		/// </summary>
		public static string LoginWebServiceUrl
        {
			get{ return ConfigurationSettings.AppSettings["loginServiceUrl"]; }
        }

		/// <summary>
		/// Null when the key is absent, which turns off the client version check in
		/// YochiWebService.Login. A malformed value makes System.Version throw.
		/// </summary>
		public static System.Version MinValidProductVersion
        {
            get
            {
                string ver = ConfigurationSettings.AppSettings["minValidProductVersion"];
                if(ver != null)
                    return new System.Version(ver);
                else
                    return null;
            }
        }

		/// <summary>
		/// Parsed with DateTime.Parse under the current culture, so the stored text must match that
		/// culture's date format; a missing key throws.
		/// </summary>
		public static System.DateTime OldVersionExpiredDate
        {
            get
            {
                return System.DateTime.Parse(ConfigurationSettings.AppSettings["oldVersionExpiredDate"]);
            }
        }
	}
}

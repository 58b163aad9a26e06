/*
 * Resolves the application's data folders, file paths, file extension and service URLs from
 * appSettings keys, and falls back to fixed names for some of those keys. Folder paths are
 * combined with the executable's startup directory. Most file paths here are built on
 * UserDataDirectory or ApplicationDataDirectory, so reading one of them also creates the matching
 * folder on disk if it is missing. Each getter reads the configuration again on every call, and
 * nothing is cached.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Configuration;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// Util の概要の説明です。
	/// </summary>
	public class Util
	{
		/// <summary>
		/// Private constructor, so the class cannot be created from outside; every member is
		/// static.
		/// </summary>
		private Util(){}

		/// <summary>
		/// ユーザデータが保存されているディレクトリパスを取得する。
		/// </summary>
		public static string UserDataDirectory
		{ 
			// When the key is absent the result is the startup folder plus UserData. Path.Combine
			// returns its second argument when that argument is rooted, so an absolute path in the
			// setting replaces the startup folder entirely. Reading this property also creates the
			// folder.
			get { 
				string dirName = System.Configuration.ConfigurationManager.AppSettings["userDataDirectoryName"];
				if(dirName == null){
					dirName = "UserData";
				}
				dirName = Path.Combine(System.Windows.Forms.Application.StartupPath,dirName);
				if(! Directory.Exists(dirName) ){
					Directory.CreateDirectory(dirName);
				}
				return dirName;
			} 
		}
		/// <summary>
		/// アプリケーションデータ用ディレクトリを取得する。
		/// </summary>
		public static string ApplicationDataDirectory{
			// Resolved the same way as UserDataDirectory, but with the key
			// applicationDataDirectory and the default ApplicationData; the key has no "Name"
			// suffix.
			get{
				string dirName = System.Configuration.ConfigurationManager.AppSettings["applicationDataDirectory"];
				if(dirName == null){
					dirName = "ApplicationData";
				}
				dirName = Path.Combine(System.Windows.Forms.Application.StartupPath,dirName);
				if(! Directory.Exists(dirName) ){
					Directory.CreateDirectory(dirName);
				}
				return dirName;
			}
		}


		/// <summary>
		/// データ設定情報のファイルパスを取得する。
		/// </summary>
		public static string DataConfigFilePath
		{ 
			// Falls back to GoldenRule.config inside the application data folder when
			// dataConfigFileName is missing.
			get { 
				string name = System.Configuration.ConfigurationManager.AppSettings["dataConfigFileName"];
				if(name == null){
					name = "GoldenRule.config";
				}
				return Path.Combine(ApplicationDataDirectory,name);
			} 
		}
		/// <summary>
		/// 環境設定情報の保存場所を取得する。
		/// </summary>
		public static string AppConfigFileName
		{
			// No default is applied here, so the appConfigFileName key has to be present for a
			// path to be built.
			get{
				string name = System.Configuration.ConfigurationManager.AppSettings["appConfigFileName"];
				return Path.Combine(ApplicationDataDirectory,name);
			}
		}

		/// <summary>
		/// お気に入り銘柄情報ファイル名を取得する。
		/// </summary>
		public static string FavoriteBrandXmlFileName
		{
			// Lives under the user data folder rather than the application data folder, and has no
			// default file name.
			get{
				string fileName = System.Configuration.ConfigurationManager.AppSettings["favoriteXmlFileName"];
				return Path.Combine(UserDataDirectory,fileName);
			}
		}

		/// <summary>
		/// Also under the user data folder, keyed by stepLineConfigFileName, with no default.
		/// </summary>
		public static string StepLineConfigFileName{
			get{
				return Path.Combine(
					UserDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["stepLineConfigFileName"]);
			}
		}

		/// <summary>
		/// 抽出結果ファイルの拡張子を取得する。
		/// </summary>
		public static string ExtractedFileExtension{
			// Returned exactly as configured, including the leading dot of the default; the file
			// dialog filter puts "*" directly in front of it.
			get{
				string ext = System.Configuration.ConfigurationManager.AppSettings["extractedXmlFileExtension"];
				if(ext == null ){
					ext = ".extracted";
				}
				return ext;
			}
		}
		/// <summary>
		/// 最後の抽出結果データファイルのパスを取得する。
		/// </summary>
		public static string ExtractedDataFileName{
			// Path of the latest extraction result, under the user data folder.
			get{
				return Path.Combine(
					UserDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["extractedDataFileName"]);
			}
		}

		/// <summary>
		/// 抽出結果画面に使用する XSLTファイル名を取得する。
		/// </summary>
		[Obsolete]
		public static string ExtractedDataXsltFileName
		{ 
			get{ 
				return Path.Combine(ApplicationDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["extractedDataXsltUrl"]);
			} 
		}
		/// <summary>
		/// 個別銘柄の株価データファイルが格納されているディレクトリパスを取得する。
		/// </summary>
		public static string StockDataDirectory{
			// Only ApplicationDataDirectory itself is created here; the configured subfolder is
			// not.
			get{
				return Path.Combine(ApplicationDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["stockDataFileDirectory"]);
			}
		}

		/// <summary>
		/// 抽出条件情報を1行ずつ記載したテキストファイルのパスを取得する。
		/// </summary>
		[Obsolete]
		public static string ConditionTextFilePath{
			get{
				string fileName = System.Configuration.ConfigurationManager.AppSettings["conditionTextFileName"];
				return Path.Combine(ApplicationDataDirectory, fileName);
			}
		}

		/// <summary>
		/// Webサービスの URL を取得する。
		/// </summary>
		public static string XmlWebServiceUrl{
			// Returned raw with no default, so the result is null when the key is absent.
			get{
				return System.Configuration.ConfigurationManager.AppSettings["yochiXmlWebServiceUrl"];
			}
		}		/// <summary>
		/// 検証結果xslファイルのパスを取得する。
		/// </summary>
		public static string ValidatedDataXsltFilePath
		{
			// The same path is both written with the XSLT text and referenced by the stylesheet
			// instruction in the validation output.
			get{
				return Path.Combine(ApplicationDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["validatedXsltFileName"]);
			}
		}
		/// <summary>
		/// 検証結果xmlファイルのパスを取得する。
		/// </summary>
		public static string ValidatedDataXmlFilePath
		{
			// Where the validation XML is saved, under the user data folder.
			get{
				return Path.Combine(UserDataDirectory,
					System.Configuration.ConfigurationManager.AppSettings["validatedXmlFileName"]);
			}
		}
		/// <summary>
		/// メールマガジンの情報を取得するURLを取得する。
		/// </summary>
		public static string MailInfoServiceUrl{
			get{
				return System.Configuration.ConfigurationManager.AppSettings["mailInfoServiceUrl"];
			}
		}


	}
}

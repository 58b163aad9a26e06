/*
 * Deletes the first "sqlCon" add element from the running application's configuration file when
 * the app settings report that key, then writes the file back. The XML is loaded lazily once and
 * saved to the same path.
 */
using System;
using System.Configuration;
using System.Xml;

namespace jp.co.lordario.Dratanor.App {
	/// <summary>
	/// App.configをバリデートするための手続きを提供する。
	/// </summary>
	[Obsolete("製品用の設定ファイルを別個に用意しているので、このクラスは不要です。")]
	public class ConfigValidator {
		private XmlDocument _doc=null;
		public ConfigValidator() {}
		private XmlDocument Doc {
			get {
				if(this._doc==null) {
					_doc=new XmlDocument();
					_doc.XmlResolver=null;
					_doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
				}
				return _doc;
			}
		}
		private void Save() {
			Doc.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
		}
		public void Valid() {
			ValidSqlSetting();
		}
		private void ValidSqlSetting() {
			if(ConfigurationSettings.AppSettings["sqlCon"]!=null) {
				// The "//" XPath finds a matching add element at any depth, not only under
				// appSettings.
				XmlNode n=Doc.SelectSingleNode(@"//add[@key='sqlCon']");
				if(n!=null) {
					n.ParentNode.RemoveChild(n);
					Save();
				}
			}
		}
	}
}

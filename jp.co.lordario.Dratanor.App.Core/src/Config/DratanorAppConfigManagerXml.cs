/*
 * Loads the data config, app config and analysis conditions through a DratanorConfigManagerXml
 * built from the saved login info. Saving serializes each of them to XML and sends them to the
 * server manager under the login user name. The step trade line settings are read from a local
 * file only on first access. They are written back on save only if they were read.
 */
using System;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// 設定をログインユーザーのものとしてWebサービスから読み込み、保存時にWebサービスへ送り返す。
	/// ステップ・トレード・ラインの設定はローカルのXMLファイルに置く。
	/// </summary>
	public class DratanorAppConfigManagerXml : DratanorAppConfigManagerBase
	{
		private DratanorConfigManagerXml _configManager;
		private StepLineConfigEasyManager _stepLineManager;

		/// <summary>保存されているログイン情報のユーザーの設定を扱う。</summary>
		public DratanorAppConfigManagerXml()
		{
			_configManager = new DratanorConfigManagerXml(new LoginManager().GetUserInfo());
		}

		public override DratanorAppConfig AppConfig
		{
			get { return _configManager.AppConfig; }
		}

		public override IDratanorConfigManager ConfigManager
		{
			get { return _configManager; }
		}

		/// <summary>最初に使うときに stepLineConfigFileName のファイルから読み込む。</summary>
		public override IStepTradeLineConfigManager StepLineConfigManager
		{
			get
			{
				// Stays null until the first access, and SaveAppConfig relies on that to skip
				// writing a file that was never loaded.
				if (_stepLineManager == null)
				{
					_stepLineManager = new StepLineConfigEasyManager(new StepLineConfigXmlReader().Read(Util.StepLineConfigFileName));
				}
				return _stepLineManager;
			}
		}

		/// <summary>
		/// データ設定、アプリケーション設定、ユーザーの分析条件をWebサービスに送り、
		/// 読み込み済みのステップ・トレード・ライン設定をファイルに書く。
		/// </summary>
		public override void SaveAppConfig()
		{
			// All four arguments, including the three XML texts, are evaluated before
			// UpdateUserConfig runs, so a serialization failure throws before anything is sent.
			_configManager.ServerManager.UpdateUserConfig(
				_configManager.LoginInfo.UserName,
				new DratanorDataConfigXmlWriter().WriteXml(_configManager.GetDataConfig()),
				new DratanorAppConfigWriter().Write(AppConfig),
				new XmlWriterHelper().WriteConditions(_configManager.GetAnalyzers()));
			if (_stepLineManager != null)
			{
				new StepLineConfigXmlWriter().Write(_stepLineManager.GetCollection(), Util.StepLineConfigFileName);
			}
		}
	}
}

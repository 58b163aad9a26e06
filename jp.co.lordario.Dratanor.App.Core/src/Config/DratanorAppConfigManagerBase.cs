using System;
using jp.co.lordario.Dratanor.Config;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
	/// <summary>
	/// アプリケーション設定、データ設定と分析条件、ステップ・トレード・ラインの設定をまとめて管理する。
	/// </summary>
	public abstract class DratanorAppConfigManagerBase
	{
		/// <summary>アプリケーション設定</summary>
		public abstract DratanorAppConfig AppConfig { get; }

		/// <summary>データ設定と分析条件の管理</summary>
		public abstract IDratanorConfigManager ConfigManager { get; }

		/// <summary>ステップ・トレード・ラインの設定の管理</summary>
		public abstract IStepTradeLineConfigManager StepLineConfigManager { get; }

		/// <summary>すべての設定を保存する。</summary>
		public abstract void SaveAppConfig();
	}
}

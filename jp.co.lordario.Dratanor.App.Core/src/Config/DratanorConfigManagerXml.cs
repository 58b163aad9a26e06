/*
 * Fetches a user's data configuration, application settings and analyzer conditions from the user
 * setting web service, keyed by the login user name, and parses each XML text into objects. One
 * FillConfig call fetches all three and stores them in fields. The getters call it when their
 * field is empty, and GetDataConfig and GetAnalyzers also call it on every request while UseCache
 * is false. ClearCache empties only the data config and analyzers, so AppConfig keeps the first
 * settings it loaded.
 */
using System;
using System.Xml;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.App.Core.ws.Yochi.UserSetting;

namespace jp.co.lordario.Dratanor.App.Core.Config
{
    public class DratanorConfigManagerXml : IDratanorConfigManager
    {
        #region フィールド
        private UserSettingService _ws;
        private ILoginInfo _loginInfo;
        private DratanorDataConfigBase _dataConfig;
        private DratanorAnalyzerCollection _analyzers;
        /// <summary>
        /// When false, GetDataConfig and GetAnalyzers go back to the server on every call; it
        /// starts as true.
        /// </summary>
        private bool _useCache;
        private DratanorAppConfig _appConfig;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// A null login info is rejected here, but the LoginInfo setter accepts null, so
        /// ValidLoginInfo checks again before each fetch.
        /// </summary>
        internal DratanorConfigManagerXml(ILoginInfo userInfo)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }
            _loginInfo = userInfo;
            _ws = new UserSettingService();
            _useCache = true;
        }
        #endregion
        #region プロパティ
        private UserSettingService WebService
        {
            get { return _ws; }
        }

        public UserSettingService ServerManager
        {
            get { return WebService; }
        }

        public ILoginInfo LoginInfo
        {
            get { return _loginInfo; }
            set { _loginInfo = value; }
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// Throws InvalidOperationException when there is no login info or the user name is null or
        /// empty, because the server request is keyed by that name.
        /// </summary>
        private void ValidLoginInfo()
        {
            if (LoginInfo == null)
            {
                throw new InvalidOperationException("ログイン情報が設定されていないため、処理を中止します。");
            }
            if (LoginInfo.UserName == null || LoginInfo.UserName.Length == 0)
            {
                throw new InvalidOperationException("ログインユーザー名が設定されていないため処理を中止します。");
            }

        }
        private void FillConfig()
        {
            ValidLoginInfo();
            string stgText, confText;
            string[] analyzerList;

            // One request returns the data config XML as its result, the analyzer XML texts in
            // analyzerList and the application settings XML in stgText.
            confText = WebService.GetRequisiteConfig(LoginInfo.UserName, out analyzerList, out stgText);
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching any external DTD or entity that the
            // server text refers to.
            doc.XmlResolver = null;
            doc.LoadXml(confText);
            _dataConfig = new DratanorDataConfigXmlReader().Read(doc);
            // LoadXml replaces the document's whole content, so one XmlDocument is reused for each
            // text in turn.
            doc.LoadXml(stgText);
            _appConfig = new DratanorAppConfig(doc);

            // A fresh collection is built on each fetch, holding the analyzers in the order the
            // server lists them.
            _analyzers = new DratanorAnalyzerCollection();
            DratanorAnalysisConditionBuilderXML cb = new DratanorAnalysisConditionBuilderXML();
            foreach (string str in analyzerList)
            {
                doc.LoadXml(str);
                _analyzers.Add(cb.Build(doc));
            }
        }
        #endregion

        #region publicメソッド
        #region IDratanorConfigManager メンバ
        public DratanorAppConfig AppConfig
        {
            get 
            {
                if (_appConfig == null)
                {
                    FillConfig();
                }
                return _appConfig;
            }
        }

        public bool UseCache
        {
            get { return _useCache; }
            set
            {
                _useCache = value;
                if (!_useCache)
                {
                    ClearCache();
                }
            }
        }

        public void ClearCache()
        {
            _dataConfig = null;
            _analyzers = null;
        }

        public void SaveAnalysisCondition(DratanorAnalyzerItem analyzer, string name)
        {
            throw new NotSupportedException(this.GetType().FullName + " ではこのメソッドはサポートされていません。代わりにSaveDataConfigメソッドを呼び出してください。");
        }

        public void SaveDataConfig(DratanorDataConfigBase dataConfig)
        {
            throw new NotSupportedException();
        }
        public DratanorDataConfigBase GetDataConfig()
        {
            if (!UseCache || _dataConfig == null)
            {
                FillConfig();
            }
            return _dataConfig;
        }

        /// <summary>
        /// Returns the first analyzer whose Name equals name exactly, or throws
        /// AnalysisConditionNotFoundException; while UseCache is off, each lookup fetches the whole
        /// configuration again.
        /// </summary>
        public DratanorAnalyzerItem GetAnalyzer(string name)
        {
            DratanorAnalyzerCollection analyzers = GetAnalyzers();
            foreach (DratanorAnalyzerItem az in analyzers)
            {
                if (az.Name == name)
                {
                    return az;
                }
            }
            throw new AnalysisConditionNotFoundException(name);
        }
        public DratanorAnalyzerCollection GetAnalyzers()
        {
            if (!UseCache || _analyzers == null)
            {
                FillConfig();
            }
            return _analyzers;
        }
        #endregion
        #endregion
    }
}

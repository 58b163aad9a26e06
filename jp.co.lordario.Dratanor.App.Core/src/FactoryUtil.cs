/*
 * Static access point for the application's shared services: the configuration manager, the stock
 * data source and the store for extracted results. The config manager, the stock factory and the
 * extracted-data manager are each created the first time their property is read and kept in a
 * static field, so later reads return that same object. The static constructor loads .NET Remoting
 * settings from the application's configuration file before any member here runs, so the
 * remote-backed objects are built after that setup.
 */
using System.Drawing.Design;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using System;
using jp.co.lordario.Dratanor.Data;

namespace jp.co.lordario.Dratanor.App.Core
{
    public class FactoryUtil
    {
        /// <summary>
        /// Cached on the first read of AppConfigManager; stays null until then.
        /// </summary>
        static jp.co.lordario.Dratanor.App.Core.Config.DratanorAppConfigManagerBase _appConfigManager = null;

        #region 設定ファイルを読みに

        public static jp.co.lordario.Dratanor.App.Core.Config.DratanorAppConfigManagerBase AppConfigManager
        {
            get
            {
                if (_appConfigManager == null)
                {
                    _appConfigManager = new jp.co.lordario.Dratanor.App.Core.Config.DratanorAppConfigManagerXml();
                }
                return _appConfigManager;
            }
        }

        #endregion

        #region データストック元が抽象クラスで

        /// <summary>
        /// Backing field for StockDataFactory, filled on first access.
        /// </summary>
        static jp.co.lordario.Stock.IStockDataFactory _stockDataFactory = null;

        /// <summary>株式データストック元</summary>
        public static jp.co.lordario.Stock.IStockDataFactory StockDataFactory
        {
            get
            {
                if (_stockDataFactory == null)
                {
                    _stockDataFactory = new Config.RemoteStockDataFactoryHelper();
                }
                return _stockDataFactory;
            }
        }

        /// <summary>ローカルの株式データストック元</summary>
        public static jp.co.lordario.Stock.IStockDataFactory GetLocalStockDataFactory()
        {
            // Returns the same shared instance as StockDataFactory rather than a separate local
            // source.
            return StockDataFactory;
        }

        /// <summary>ローカルの株式データストック元(アペンダー)</summary>
        public static jp.co.lordario.Stock.StockDataAppenderBase GetStockDataAppender(StockDataType dataType)
        {
            // Throws for every dataType; no appender is ever returned.
            throw new InvalidOperationException("オンラインモードではこの機能は使用できません。");
        }

        #endregion

        #region 保存先

        /// <summary>
        /// Holds the first object returned by RemoteExtractedDataManager so that
        /// DratanorExtractedDataManager keeps handing out that one instance.
        /// </summary>
        static IExtractedDataManager _extractedDataManager = null;

        /// <summary>
        /// 保存先
        /// </summary>
        public static IExtractedDataManager DratanorExtractedDataManager
        {
            get
            {
                if (_extractedDataManager == null)
                {
                    _extractedDataManager = RemoteExtractedDataManager;
                }
                return _extractedDataManager;
            }
        }


        /// <summary>
        /// 保存先
        /// </summary>
        public static IExtractedDataManager RemoteExtractedDataManager
        {
            get
            {
                // Each read builds a new remote manager; only DratanorExtractedDataManager caches
                // one.
                return new jp.co.lordario.Dratanor.Data.SqlServer.Remoting.RemoteExtractedDataManager();
            }
        }

        /// <summary>
        /// ローカルの保存先
        /// </summary>
        public static IExtractedDataManager GetLocalExtractedDataManager()
        {
            // Builds a new XML-backed manager on each call, over the file named by
            // Config.Util.ExtractedDataFileName.
            return new DratanorExtractedXmlDataManager(Config.Util.ExtractedDataFileName);
        }

        #endregion

        #region privとして

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private FactoryUtil()
        {
        }

        static FactoryUtil()
        {
            // Runs once, before the first static member access; the second argument asks Remoting
            // to enforce security while applying the settings from the current AppDomain's config
            // file.
            System.Runtime.Remoting.RemotingConfiguration.Configure(System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, true);
        }
        #endregion
    }
}

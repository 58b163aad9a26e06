/*
 * Reads and writes the Dratanor settings on disk: one data settings XML file and a directory of
 * condition files ending in .condition, each holding one named analyzer. GetDataConfig and
 * GetAnalyzers load once and keep the result in memory while UseCache is true. GetAnalyzer looks
 * in the loaded list first and otherwise reads the matching file; a null name means the standard
 * file, which is copied from a template when absent. For non-remote instances the loaded
 * collection is wired so that deleting an item also deletes its file.
 */
using System;
using System.IO;

using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Config
{
	///<summary>自在設定情報ファイルのXMLファイルマネージャークラス</summary>
	[Serializable]
	public class DratanorConfigXmlManager : IDratanorConfigManager
	{
		private string _dataConfigPath;   //データ設定XMLファイルパス
		private string _analysisDir;      //分析条件ディレクトリ
		private bool _useCache;           //メモリ内のキャッシュを使用するか否か
		private bool _remote;             //リモートオブジェクトか否か

		/// <summary>
		/// Cached results of GetDataConfig and GetAnalyzers; null means not loaded, and ClearCache
		/// resets both to null.
		/// </summary>
		protected DratanorDataConfigBase _dataConfig;                //データ設定情報オブジェクト
		protected DratanorAnalyzerCollection _analyzers;             //分析設定情報オブジェクトリスト

		///<summary><see cref="DratanorConfigXmlManager"/>クラスのインスタンスを生成します。</summary>
		///<param name="dataConfigFileName">データ設定XMLファイルパス</param>
		///<param name="analysisConfigDir">分析条件ディレクトリ</param>
		///<exception cref="System.ArgumentNullException">引数<c>dataConfigFileName</c>または
		/// 引数<c>analysisConfigDir</c>が<c>null</c>です。</exception>
		public DratanorConfigXmlManager(string dataConfigFileName, string analysisConfigDir, bool remote)
		{
			// Both paths are required; they are stored as given, without checking that they exist.
			if(dataConfigFileName == null)
				throw new ArgumentNullException("dataConfigFileName");
			if(analysisConfigDir == null)
				throw new ArgumentNullException("analysisConfigDir");

			_dataConfigPath = dataConfigFileName;
			_analysisDir = analysisConfigDir;
			// Caching starts on; turning it off through UseCache forces a reload on every Get
			// call.
			_useCache = true;
			_remote = remote;
		}

		///<summary><see cref="DratanorConfigXmlManager"/>クラスのインスタンスを生成します。</summary>
		///<param name="dataConfigFileName">データ設定XMLファイルパス</param>
		///<param name="analysisConfigDir">分析条件ディレクトリ</param>
		///<exception cref="System.ArgumentNullException">引数<c>dataConfigFileName</c>または
		/// 引数<c>analysisConfigDir</c>が<c>null</c>です。</exception>
		public DratanorConfigXmlManager(string dataConfigFileName, string analysisConfigDir)
			: this(dataConfigFileName, analysisConfigDir, false)
		{}

		///<summary><see cref="DratanorConfigXmlManager"/>クラスのインスタンスを生成します。</summary>
		///<param name="dataConfigFileName">データ設定XMLファイルパス</param>
		///<exception cref="System.ArgumentNullException">引数<c>dataConfigFileName</c>が<c>null</c>です。</exception>
		public DratanorConfigXmlManager(string dataConfigFileName, bool remote)
		{
			if(dataConfigFileName == null)
				throw new ArgumentNullException("dataConfigFileName");

			_dataConfigPath = dataConfigFileName;
			// The analysis directory is the one holding the data file, e.g. cfg/data.config gives
			// cfg, so condition files sit next to the data settings.
			_analysisDir = Path.GetDirectoryName(dataConfigFileName);
			_useCache = true;
			_remote = remote;
		}

		///<summary><see cref="DratanorConfigXmlManager"/>クラスのインスタンスを生成します。</summary>
		///<param name="dataConfigFileName">データ設定XMLファイルパス</param>
		///<exception cref="System.ArgumentNullException">引数<c>dataConfigFileName</c>が<c>null</c>です。</exception>
		public DratanorConfigXmlManager(string dataConfigFileName)
			: this(dataConfigFileName, false)
		{}

		///<summary>データ設定ファイルパスを取得します。</summary>
		protected string DataConfigFilePath
		{
			get {return _dataConfigPath;}
		}

		///<summary>分析条件ファイルのディレクトリを返します。</summary>
		protected string AnalysisCodnitionDir
		{
			get {return _analysisDir;}
		}

		///<summary>指定された分析条件ファイル名から分析条件オブジェクトを生成します。</summary>
		///<param name="fileName">分析条件ファイル名</param>
		///<param name="conditionName">分析条件名</param>
		///<returns>指定されたファイルより生成された<see cref="jp.co.lordario.Dratanor.Analysis.DratanorAnalyzerItem"/></returns>
		///<exception cref="AnalysisConditionNotFoundException">引数<c>fileName</c>が
		/// 示すファイルが見つかりません。</exception>
		///<exception cref="System.InvalidOperationException">
		/// 指定された分析条件ファイルが破損しています。
		/// または、予期しないエラーが発生しました。
		/// </exception>
		protected virtual DratanorAnalyzerItem BuildAnalyzerItem(string fileName, string conditionName)
		{
			// The exception carries the condition name rather than the path.
			if(!File.Exists(fileName))
				throw new AnalysisConditionNotFoundException(conditionName);
			//分析条件読み込み
			DratanorAnalysisConditionBuilderXML builder = new DratanorAnalysisConditionBuilderXML();
			DratanorAnalyzerItem analyzer = builder.Build(fileName);
			
			// The name is overwritten with the requested one, so an item's Name follows its file
			// name whatever the file stores.
			analyzer.Name = conditionName;
			return analyzer;
		}

		///<summary>標準分析条件ファイルが存在するか確認します。</summary>
		private void VerifyStandardAnalysisConditionFile()
		{
			// The standard file is 標準型 plus the condition extension in the analysis directory.
			// When it is missing it is created by copying the template file from the same
			// directory, and this throws only when neither file exists.
			string GoldenConditionPath = Path.Combine(_analysisDir, "標準型" + DratanorConfigXmlManager.ConditionFileExtension);
			if(!File.Exists(GoldenConditionPath))
			{
				string TemplatePath = Path.Combine(_analysisDir, DratanorConfigXmlManager.DefaultAnalysisConditionFileName);
				if(File.Exists(TemplatePath))
					File.Copy(TemplatePath, GoldenConditionPath, true);
				else
					throw new AnalysisConditionNotFoundException("必須の既定の分析条件設定ファイルが見つかりません。");
			}
		}
		
		///<summary>指定した分析条件に対応する分析条件ファイルを削除します。</summary>
		///<param name="analyzer">指定した分析条件</param>
		private void DeleteConditionFile(DratanorAnalyzerItem analyzer)
		{
			string path = Path.Combine(_analysisDir, analyzer.Name + ConditionFileExtension);
			if(File.Exists(path))
			{
				// Deletion failures are swallowed, so a file that cannot be deleted stays on disk
				// and no error reaches the caller.
				try
				{
					File.Delete(path);
				}
				catch
				{}
			}
		}

		///<summary>データ設定情報書き込みオブジェクトを取得します。</summary>
		protected virtual DratanorDataConfigXmlWriter GetDataConfigXmlWriter()
		{
			// Overridable so that a subclass can supply another writer to SaveDataConfig.
			return new DratanorDataConfigXmlWriter();
		}

		///<summary>指定した名称の分析条件を含める<see cref="DratanorAnalyzerItem"/>を返します。</summary>
		///<param name="name">分析条件名称</param>
		///<returns>指定した名称の分析条件を含める<see cref="DratanorAnalyzerItem"/></returns>
		///<exception cref="ArgumentException">引数<c>name</c>が不正です。</exception>
		public virtual DratanorAnalyzerItem GetAnalyzer(string name)
		{
			//リスト内からの検索
			DratanorAnalyzerItem analyzer = null;
			// The loaded list is searched only while caching is on, matching names exactly with
			// ==; the first match wins.
			if(_analyzers != null && UseCache)
			{
				foreach(DratanorAnalyzerItem item in _analyzers)
				{
					if(name == item.Name)
					{
						analyzer = item;
						break;
					}
				}
			}
			//リスト外からの検索
			if(analyzer == null)
			{
				string path;
				// A null name selects the standard file, and first makes sure it exists, possibly
				// by copying the template.
				if(name == null)
				{
					VerifyStandardAnalysisConditionFile();
					path = Path.Combine(_analysisDir, "標準型" + ConditionFileExtension);
				}
				else
					path = Path.Combine(_analysisDir, name + ConditionFileExtension);
				// An item read here is not added to the loaded list, so repeated lookups of an
				// uncached name read the file each time.
				analyzer = BuildAnalyzerItem(path, name);
			}
			return analyzer;
		}

		///<summary>指定した分析条件を保存します。</summary>
		///<param name="analyzer">指定した分析条件</param>
		public virtual void SaveAnalysisCondition(DratanorAnalyzerItem analyzer, string name)
		{
			if(analyzer == null)
				throw new ArgumentNullException("condition");
			//ファイルパス作成
			analyzer.Name = name;
			// The given name has just replaced the item's Name, so the caller's object is renamed,
			// and the target path is that name plus the extension in the analysis directory.
			string path = Path.Combine(_analysisDir, analyzer.Name + ConditionFileExtension);
			DratanorAnalysisConditionXmlWriter writer = new DratanorAnalysisConditionXmlWriter();
			writer.Write(analyzer, path);
		}

		///<summary>指定した自在設定情報を保存します。</summary>
		///<exception cref="System.InvalidOperationException">設定情報を保存中にエラーが発生しました。</exception>
		public void SaveDataConfig(DratanorDataConfigBase dataConfig)
		{
			if(dataConfig == null)
				throw new ArgumentNullException("dataConfig");
			// Any failure while writing is rethrown as InvalidOperationException, with the
			// original kept as the inner exception.
			try
			{
				//書き込み
				this.GetDataConfigXmlWriter().WriteXml(dataConfig, this.DataConfigFilePath);
			}
			catch(Exception ex)
			{
				throw new InvalidOperationException("設定情報を保存中にエラーが発生しました。", ex);
			}
		}

		///<summary>自在設定情報を返します。</summary>
		///<returns>自在設定情報</returns>
		///<exception cref="AnalysisConditionNotFoundException">分析条件ファイルが見つかりません。</exception>
		///<exception cref="System.InvalidOperationException">
		/// 設定ファイルが破損しています。
		/// または、その他の理由により設定情報を取得できません。
		///</exception>
		///<exception cref="System.NullReferenceException">設定ファイルが破損しています。</exception>
		public virtual DratanorDataConfigBase GetDataConfig()
		{
			// A fresh read still replaces the cached value, even when caching is off.
			if(_dataConfig == null || !UseCache)
			{
				//取得
				_dataConfig = new DratanorDataConfigXmlReader().Read(_dataConfigPath);
			}
			return _dataConfig;
		}

		///<summary>分析条件を含める<see cref="DratanorAnalyzerItem"/>および分析ファイルを削除した時に引き起こされる<see cref="AnalyzerCollectionChangeEventHandler"/>を格納する<see cref="DratanorAnalyzerCollection"/>を返します。</summary>
		///<returns>分析条件を含める<see cref="DratanorAnalyzerItem"/>および分析ファイルを削除した時に引き起こされる<see cref="AnalyzerCollectionChangeEventHandler"/>を格納する<see cref="DratanorAnalyzerCollection"/></returns>
		///<exception cref="AnalysisConditionNotFoundException">分析条件ファイルが見つかりません。</exception>
		///<exception cref="System.InvalidOperationException">
		/// 分析情報を取得できません。
		/// または、分析情報ファイルが破損しています。
		///</exception>
		///<exception cref="System.NullReferenceException">
		/// 指定された分析条件ディレクトリに分析情報ファイルが存在しません。
		/// または、分析情報ファイルが破損しています。
		///</exception>
		public virtual DratanorAnalyzerCollection GetAnalyzers()
		{
			// Rebuilds the list from every condition file in the analysis directory, with one
			// GetAnalyzer call per file name without its extension. Because file names are
			// distinct, the list being filled never already holds the name, so each file is read
			// from disk.
			if(_analyzers == null || !UseCache)
			{
				//読み込み
				string[] files = Directory.GetFiles(_analysisDir, "*" + ConditionFileExtension);
				_analyzers = new DratanorAnalyzerCollection();
				foreach(string file in files)
				{
					_analyzers.Add(GetAnalyzer(Path.GetFileNameWithoutExtension(file)));
					
				}
				// Only local instances hook CollectionChanged, so deleting an item from a remote
				// instance's list leaves its file in place.
				if(!_remote)
					_analyzers.CollectionChanged += new AnalyzerCollectionChangeEventHandler(_analyzers_CollectionChanged);
			}
			return _analyzers;
		}

		///<summary>メモリ内へのキャッシュを使用するかどうか取得または設定します。</summary>
		///<remarks>
		/// 以下のデータがキャッシュされます。
		/// ・業種分類情報。ブランド情報
		/// </remarks>
		public bool UseCache
		{
			get {return _useCache;}
			set {_useCache = value;}
		}

		///<summary>キャッシュを削除します。</summary>
		public void ClearCache()
		{
			// After this, the next GetDataConfig or GetAnalyzers call reads from disk again.
			_dataConfig = null;
			if(_analyzers != null)
				_analyzers.Clear();
			_analyzers = null;
		}

		///<summary>分析条件ファイルの拡張子を取得します。</summary>
		public static string ConditionFileExtension
		{
			get {return ".condition";}
		}

		///<summary>データ設定ファイルの拡張子を取得します。</summary>
		public static string DataConfigFileExtension
		{
			get {return ".config";}
		}

		///<summary>標準分析条件ファイルの名称を取得します。</summary>
		public static string DefaultAnalysisConditionFileName
		{
			get {return "GoldenAnalysisCondition.config";}
		}

		///<summary>リモートオブジェクトか否かを取得します。</summary>
		public bool Remote
		{
			get {return _remote;}
		}

		#region イベント処理

		///<summary><see cref="jp.co.lordario.Dratanor.Analysis.DratanorAnalyzerCollection"/>の内容が
		/// 変更された時に呼びだされます。</summary>
		///<param name="sender">イベント発行元</param>
		///<param name="e">イベントデータ<see cref="jp.co.lordario.Dratanor.Analysis.AnalyzerCollectionChangeEventArgs">AnalyzerCollectionChangeEventArgs</see></param>
		private void _analyzers_CollectionChanged(object sender, AnalyzerCollectionChangeEventArgs e)
		{
			// Null event data or a null item is ignored, and only Delete changes touch the disk.
			if(e == null)
				return;
			if(e.Analyzer == null)
				return; 
			if(e.ChangeType == AnalyzerCollectionChangeType.Delete)
				DeleteConditionFile(e.Analyzer);
		}

		#endregion
	}
}

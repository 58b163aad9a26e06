/*
 * Reads and writes per-user configuration files on the server: a data config and an app config
 * stored as UTF-8, condition files stored as Shift_JIS, plus step-line and favourite-brand XML.
 * Each user's files sit in a directory resolved through Util.GetUserDirectory. Where a user has no
 * data or app config of their own, the shared copy in Util.ConfigDirectory is used instead.
 * Condition updates replace the user's whole set: existing files are renamed to .bak, the new ones
 * are written, and the backups are moved back on failure or deleted afterwards. Inheriting
 * MarshalByRefObject lets callers in another application domain use an instance by reference.
 */
using System;
using System.IO;
using System.Text;

using jp.co.lordario.Stock.Data.Xml;
using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Dratanor.Config;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Web.WebService.DratanorService
{
    public class RemoteConfigManager : MarshalByRefObject
    {
        private IDratanorConfigManager _defaultManager;

        public RemoteConfigManager(){}

        /// <summary>
        /// Built on first access from the default data config path, then reused for the life of
        /// this instance.
        /// </summary>
        private IDratanorConfigManager DefaultManager
        {
            get
            {
                if(this._defaultManager == null)
                {
                    this._defaultManager = new DratanorConfigXmlManager(Util.DefaultDataConfigPath, Path.GetDirectoryName(Util.DefaultDataConfigPath), true);
                }

                return this._defaultManager;
            }
        }

        [
        Obsolete()
        ]
        private void InitUserDirectory(string dir)
        {
            if(Directory.GetFiles(dir).Length == 0)
            {
                string dest = Path.Combine(dir, Util.DataConfigFileName);
                File.Copy(Path.Combine(Util.ConfigDirectory, Util.DataConfigFileName), dest);

                dest = Path.Combine(dir, Util.AppConfigFileName);
                File.Copy(Path.Combine(Util.ConfigDirectory, Util.AppConfigFileName), dest);
            }
        }

        /// <summary>
        /// Renames each file to the same name with a .bak extension and overwrites the array
        /// entries with the new paths, so the later restore and delete calls receive the backup
        /// names. File.Move throws if a .bak file of that name already exists.
        /// </summary>
        private void BackupConditionFiles(string[] files)
        {
            if(files == null || files.Length == 0)
                return;

            for(int i=0; i<files.Length; i++)
            {
                string dest = Path.ChangeExtension(files[i], ".bak");
                File.Move(files[i], dest);
                files[i] = dest;
            }
        }

        /// <summary>
        /// Moves each backup back to the condition extension. A file already at that path, such as
        /// one written during the failed update, is deleted first because File.Move will not
        /// overwrite.
        /// </summary>
        private void RestoreConditionFiles(string[] files)
        {
            if(files == null || files.Length == 0)
                return;

            for(int i=0; i<files.Length; i++)
            {
                string dest = Path.ChangeExtension(files[i], DratanorConfigXmlManager.ConditionFileExtension);
                if(File.Exists(dest))
                    File.Delete(dest);

                File.Move(files[i], dest);
            }
        }

        /// <summary>
        /// Removes the backup files. After a restore they have already been moved away, and
        /// File.Delete does not throw for a missing file.
        /// </summary>
        private void DeleteBackupConditionFiles(string[] files)
        {
            if(files == null || files.Length == 0)
                return;

            for(int i=0; i<files.Length; i++)
                File.Delete(files[i]);
        }

        private bool IsUnderDirectory(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir);
            if(!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            string full = Path.GetFullPath(path);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private string ReadFile(string fileName, Encoding enc)
        {
            using(StreamReader sr = new StreamReader(fileName, enc))
            {
                return sr.ReadToEnd();
            }
        }

        private void WriteFile(string fileName, string data, Encoding enc)
        {
            using(StreamWriter sw = new StreamWriter(fileName, false, enc))
            {
                sw.Write(data);
            }
        }

        /// <summary>
        /// Builds a config manager over the user's data config, or over the shared one when the
        /// user has none, with that file's folder as its base directory.
        /// </summary>
        private DratanorConfigXmlManager GetUserConfig(string userDir)
        {
            string dataFile = this.GetDataConfigFileName(userDir);
            DratanorConfigXmlManager conf = new DratanorConfigXmlManager(dataFile, Path.GetDirectoryName(dataFile), true);
            return conf;
        }

        /// <summary>
        /// Falls back to the shared file in Util.ConfigDirectory when the user directory has no
        /// data config of its own; GetAppConfigFileName applies the same rule to the app config.
        /// </summary>
        private string GetDataConfigFileName(string userDir)
		{
			string dataFile = Path.Combine(userDir, Util.DataConfigFileName);
			if(!File.Exists(dataFile))
				return Path.Combine(Util.ConfigDirectory, Util.DataConfigFileName);

			return dataFile;
		}

		private string GetAppConfigFileName(string userDir)
		{
			string appFile = Path.Combine(userDir, Util.AppConfigFileName);
			if(!File.Exists(appFile))
				return Path.Combine(Util.ConfigDirectory, Util.AppConfigFileName);

			return appFile;
		}

        public BrandStepLineConfigCollection GetStepLineConfigList(string userName)
        {
            string dataDir = Util.GetUserDirectory(userName, true);
            string fileName = Path.Combine(dataDir, Util.StepTradeLineConfigFileName);
            
            StepLineConfigXmlReader reader = new StepLineConfigXmlReader();
            return reader.Read(fileName);
        }

        public void UpdateStepLineConfig(string userName, BrandStepLineConfigCollection configList)
        {
            string dataDir = Util.GetUserDirectory(userName, false);
            string fileName = Path.Combine(dataDir, Util.StepTradeLineConfigFileName);

            // An empty list is written only when a file already exists, so clearing the list
            // overwrites the old file but never creates a new empty one.
            if(File.Exists(fileName) || configList.Count > 0)
            {
                StepLineConfigXmlWriter writer = new StepLineConfigXmlWriter();
                writer.Write(configList, fileName);
            }
        }

        public NamedBrandCollection[] GetFavoriteBrands(string userName)
        {
            string dataDir = Util.GetUserDirectory(userName, true);
            string fileName = Path.Combine(dataDir, Util.FavoriteBrandFileName);
            NamedBrandXmlReader reader = new NamedBrandXmlReader();

            return reader.Read(fileName);
        }

        public void SaveFavoriteBrands(string userName, NamedBrandCollection[] items)
        {
            string dataDir = Util.GetUserDirectory(userName, true);
            string fileName = Path.Combine(dataDir,Util.FavoriteBrandFileName);

            // Same rule as UpdateStepLineConfig: an empty array only overwrites an existing
            // favourites file.
            if(File.Exists(fileName) || items.Length > 0)
            {
                NamedBrandXmlWriter writer = new NamedBrandXmlWriter();
                writer.Write(items, fileName);
            }
        }

		public void GetUserConfig2(string userName, out string dataConfigDocs, out string[] conditionDocs, out string appConfigDocs)
		{
			string userDir = Util.GetUserDirectory(userName, true);
			try
			{
                Path.Combine(userDir, Util.DataConfigFileName);
				dataConfigDocs = this.ReadFile(this.GetDataConfigFileName(userDir), Encoding.UTF8);
				appConfigDocs = this.ReadFile(this.GetAppConfigFileName(userDir), Encoding.UTF8);

				// Conditions come back in two runs, every shared condition file first and then the
				// user's own, so a name present in both places appears twice with the shared copy
				// first.
				string[] files1 = Directory.GetFiles(Util.ConfigDirectory, "*"+DratanorConfigXmlManager.ConditionFileExtension);
				string[] files2 = Directory.GetFiles(userDir, "*"+DratanorConfigXmlManager.ConditionFileExtension);
				string[] files = new string[files1.Length+files2.Length];

				Array.Copy(files1, files, files1.Length);
				if(files2.Length > 0)
					Array.Copy(files2, 0, files, files1.Length, files2.Length);

				conditionDocs = new string[files.Length];
				for(int i=0; i<files.Length; i++)
				{
					// Condition files are read as Shift_JIS, unlike the UTF-8 config files,
					// matching how UpdateUserConfig2 writes them.
					conditionDocs[i] = this.ReadFile(files[i], TextEncodeUtility.Shift_JIS);
				}
			}
			catch(Exception ex)
			{
                // Any failure, including a missing directory or an unreadable file, is wrapped so
                // callers get one exception type, with the cause kept as InnerException.
                throw new InvalidOperationException("ユーザーの設定オブジェクトを取得中にエラーが発生しました。", ex);
			}
		}

        /// <summary>
        /// Returns only the shared defaults and ignores any user files, using the same encodings as
        /// GetUserConfig2; errors are not wrapped here.
        /// </summary>
        public void GetDefaultConfig(out string dataConfigDoc, out string[] conditionDocs, out string appConfigDocs)
        {
            dataConfigDoc = this.ReadFile(Util.DefaultDataConfigPath, Encoding.UTF8);
            appConfigDocs = this.ReadFile(Path.Combine(Util.ConfigDirectory, Util.AppConfigFileName), Encoding.UTF8);

            string[] files = Directory.GetFiles(Util.ConfigDirectory, "*"+DratanorConfigXmlManager.ConditionFileExtension);
            conditionDocs = new string[files.Length];
            for(int i=0; i<files.Length; i++)
            {
                conditionDocs[i] = this.ReadFile(files[i], TextEncodeUtility.Shift_JIS);
            }
        }

		public void UpdateUserConfig2(string userName, string dataConfig, string appConfig, ConditionDictonary[] userConditions)
		{
			string userDir = Util.GetUserDirectory(userName, false);

			// Config texts that are null or empty are left untouched rather than cleared. They are
			// written before the condition backup starts, so a later condition failure does not
			// undo them.
			if(dataConfig != null && dataConfig.Length > 0)
                this.WriteFile(Path.Combine(userDir, Util.DataConfigFileName), dataConfig, Encoding.UTF8);

			if(appConfig != null && appConfig.Length > 0)
				this.WriteFile(Path.Combine(userDir, Util.AppConfigFileName), appConfig, Encoding.UTF8);

			// Snapshot of the user's current condition files; after the backup step the array
			// holds the .bak paths.
			string[] fileNames = Directory.GetFiles(userDir, "*"+DratanorConfigXmlManager.ConditionFileExtension);
			if(fileNames.Length > 0)
				this.BackupConditionFiles(fileNames);


			try
			{
				if(userConditions != null && userConditions.Length > 0)
				{
					foreach(ConditionDictonary cd in userConditions)
					{
						// Each condition name becomes a file name in the user directory. A name
						// that escapes that directory aborts the whole update through the catch
						// below.
						string fileName = Path.Combine(userDir, cd.Name + DratanorConfigXmlManager.ConditionFileExtension);
						if(!this.IsUnderDirectory(userDir, fileName))
							throw new ArgumentException("invalid condition name", "userConditions");
                        this.WriteFile(fileName, cd.Data, TextEncodeUtility.Shift_JIS);
					}
				}
			}
			catch
			{
				// Restores the previous set, then rethrows the original exception unchanged.
				if(fileNames.Length > 0)
					this.RestoreConditionFiles(fileNames);

				throw;
			}
			finally
			{
				// Runs on success too, and deleting the backups there drops any previous condition
				// that was not resent, so the submitted array becomes the user's complete set.
				// Example: old files {A, B}, sent {A}; A is rewritten, B.bak is deleted, and only
				// A remains.
				if(fileNames.Length > 0)
					this.DeleteBackupConditionFiles(fileNames);
			}
		}

		/// <summary>
		/// Serves the demo data and app configs plus all shared condition files. It needs no user
		/// name and never touches a user directory.
		/// </summary>
		public void GetUserConfigForDemo(out string dataConfigDocs, out string[] conditionDocs, out string appConfigDocs)
		{
			try
			{
				dataConfigDocs = this.ReadFile(Util.DefaultDataConfigPathForDemo, Encoding.UTF8);
				appConfigDocs = this.ReadFile(Path.Combine(Util.ConfigDirectory, Util.AppConfigFileNameForDemo), Encoding.UTF8);

				string[] files = Directory.GetFiles(Util.ConfigDirectory, "*"+DratanorConfigXmlManager.ConditionFileExtension);
				conditionDocs = new string[files.Length];
				for(int i=0; i<files.Length; i++)
				{
					conditionDocs[i] = this.ReadFile(files[i], TextEncodeUtility.Shift_JIS);
				}
			}
			catch(Exception ex)
			{
				throw new InvalidOperationException("ユーザーの設定オブジェクトを取得中にエラーが発生しました。", ex);
			}
		}
	}
}

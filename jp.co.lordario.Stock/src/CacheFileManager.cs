/*
 * Caches stock record arrays as files in the user's temp folder, one file per brand, requested
 * span, gap-fill flag, adjust flag and data type, all encoded in the file name. Save hands the
 * work to a delegate run in the background; that delegate takes the lock, puts the request in the
 * shared _saveData field, and SaveInternal writes the records with BinaryFormatter unless a file
 * of that name already exists, then prunes old files for the same brand and type. Load rebuilds
 * the same name and deserializes through a binder that limits the types read. It wraps the records
 * in LocalStockData and answers null on any miss or failure. DeleteAllCacheFiles removes files for
 * every extension the data type enum defines.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace jp.co.lordario.Stock {
    public class CacheFileManager {
        private DirectoryInfo _dir;
        private SaveDataInfo _saveData;
        /// <summary>
        /// Serializes background saves, since every save passes through the single _saveData field.
        /// </summary>
        private readonly object _saveLock = new object();

        public CacheFileManager() {
            // All cache files sit directly in this one folder, so the name alone has to tell
            // brands, spans and settings apart.
            _dir = new DirectoryInfo(Path.GetTempPath());
        }

        private void SaveInternal() {
            try {
                // Both branches and any exception still clear _saveData in finally. Save sets
                // _saveData and calls this under _saveLock, so each call keeps its own data.
                if (_saveData == null || _saveData.StockData.Count == 0) {
                    return;
                }
                string outputFileName = CreateFileName(_saveData);

                // A file for the same request is never overwritten, and no pruning runs in that
                // case.
                if (File.Exists(outputFileName)) {
                    return;
                }
                using (FileStream fs = new FileStream(outputFileName, System.IO.FileMode.Create)) {
                    // Pruning runs after the new file is created, so the new file's fresh write
                    // time keeps it from passing the age test.
                    DeleteSaveBrandIDFiles(_saveData);
                    BinaryFormatter formatter = new BinaryFormatter();
                    // Only the record array is written, not the StockDataBase object, so Load has
                    // to rebuild the wrapper itself.
                    formatter.Serialize(fs, _saveData.StockData.GetSourceArray());
                }
            } finally {
                _saveData = null;
            }
        }

        private void DeleteSaveBrandIDFiles(SaveDataInfo saveInfo) {
            // Matches every file for this brand and data type, whatever its span and flags.
            FileInfo[] files = _dir.GetFiles(string.Format("{0}*.{1}", saveInfo.StockData.Brand.BrandID, saveInfo.StockData.DataType.DataType));
            foreach (FileInfo file in files) {
                // Age is counted from today's midnight in whole days: a file written at noon four
                // days ago (3.5 days, Days = 3) is deleted, but one from noon three days ago (2.5
                // days, Days = 2) stays.
                if ((DateTime.Today - file.LastWriteTime).Days > 2) {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// The name is BrandID, span start and end as yyyyMMdd, each flag as 0 or 1, a dot, then
        /// the data type enum's name; with BrandID 1234, supplement true and adjust false it reads
        /// 1234, the two dates, 10, then the extension.
        /// </summary>
        private string CreateFileName(Brand b, DateSpan span, EnumStockDataType dataType, bool supplement, bool adjust) {
            string dir = _dir.FullName;
            string nameFormat = "{0}{1:yyyyMMdd}{2:yyyyMMdd}{3}{4}.{5}";
            string name = Path.Combine(dir, string.Format(nameFormat, b.BrandID, span.Start, span.End, Convert.ToInt32(supplement), Convert.ToInt32(adjust), dataType));
            return name;
        }
        /// <summary>
        /// The file is keyed on OriginalSpan, the span the caller asked for, which Load receives as
        /// its span argument.
        /// </summary>
        private string CreateFileName(SaveDataInfo sd) {
            return CreateFileName(sd.StockData.Brand, sd.OriginalSpan, sd.StockData.DataType.DataType, sd.StockData.SupplementNoneTrade, sd.StockData.UseAdjustValue);
        }

        private void FileSaveComplete(IAsyncResult ar) {
            // Save passed the delegate itself as the async state; EndInvoke completes the call and
            // rethrows any exception from the save.
            FileSaveDelegate d = ar.AsyncState as FileSaveDelegate;
            if (d != null) {
                try {
                    d.EndInvoke(ar);
                } catch (Exception) {
                    // A failed save only means no cache file is written; the data was already returned.
                }
            }
        }

        public void Save(SaveDataInfo saveData) {
            if (saveData == null) {
                throw new ArgumentNullException("saveData");
            }
            // The lock is taken inside the background call, so Save returns at once while
            // concurrent saves run one at a time.
            FileSaveDelegate d = delegate {
                lock (_saveLock) {
                    _saveData = saveData;
                    SaveInternal();
                }
            };
            // Delegate BeginInvoke runs the save on a thread-pool thread and calls
            // FileSaveComplete when it ends.
            d.BeginInvoke(new AsyncCallback(FileSaveComplete), d);
        }

        public StockDataBase Load(Brand b, DateSpan span,
                StockDataType dataType, bool supplement, bool adjust) {
            if (b == null) {
                throw new ArgumentNullException("b");
            }
            try {
                // Builds the same name Save would produce for this brand, span, flags and type.
                string preFileName = CreateFileName(b, span, dataType.DataType, supplement, adjust);

                if (!File.Exists(preFileName)) {
                    return null;
                }

                BinaryFormatter formatter = new BinaryFormatter();
                // The binder limits which types the formatter may create; a rejected type throws
                // and ends up in the catch below.
                formatter.Binder = new StockRecordBinder();
                StockRecord[] records;
                using (FileStream fs = new FileStream(preFileName, System.IO.FileMode.Open)) {
                    records = formatter.Deserialize(fs) as StockRecord[];
                    if ((records == null) || (records.Length == 0)) {
                        return null;
                    }
                    // The adjust flag only selects the file here; the wrapper itself is built with
                    // adjust false.
                    LocalStockData result = new LocalStockData(b, dataType, records, supplement, false);
                    return result;
                }
            } catch {
                return null;
            }
        }

        public void DeleteAllCacheFiles() {
            try {
                // Each enum value names one cache extension, so this removes files of every data
                // type and every brand from the temp folder.
                EnumStockDataType[] fileTypes = (EnumStockDataType[])Enum.GetValues(typeof(EnumStockDataType));
                FileInfo[] files;
                foreach (EnumStockDataType type in fileTypes) {
                    files = _dir.GetFiles(string.Format("*.{0}",type));
                    foreach (FileInfo file in files) {
                        file.Delete();
                    }
                }
            } catch (Exception ex) {
                throw new ApplicationException("ローカルキャッシュファイルを削除中にエラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// Pairs the data to save with the span originally requested, which names the file; data is
        /// required, and the span is kept as given.
        /// </summary>
        public class SaveDataInfo {
            private StockDataBase _data;
            private DateSpan _originalSpan;

            public SaveDataInfo(StockDataBase data, DateSpan originalSpan) {
                if (data == null) throw new ArgumentNullException("data");

                _data = data;
                _originalSpan = originalSpan;
            }

            public StockDataBase StockData { get { return _data; } }
            public DateSpan OriginalSpan { get { return _originalSpan; } }
        }

        private sealed class StockRecordBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // An unknown type name gives null here rather than an exception, and is then
                // rejected.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
                if (type == null) {
                    throw new SerializationException("Unknown type in cache file.");
                }
                // Arrays are unwrapped to their element type, so StockRecord[] is judged as
                // StockRecord.
                Type elementType = type;
                while (elementType.HasElementType) {
                    elementType = elementType.GetElementType();
                }
                // The allowed types are those from the assembly of StockRecord or of this class,
                // primitives, string, decimal and DateTime; anything else throws.
                if (elementType.Assembly == typeof(StockRecord).Assembly
                    || elementType.Assembly == typeof(CacheFileManager).Assembly
                    || elementType.IsPrimitive
                    || elementType == typeof(string)
                    || elementType == typeof(decimal)
                    || elementType == typeof(DateTime)) {
                    return type;
                }
                throw new SerializationException("Type not allowed in cache file.");
            }
        }

        /// <summary>
        /// Parameterless delegate whose BeginInvoke and EndInvoke carry Save's work into the
        /// background.
        /// </summary>
        private delegate void FileSaveDelegate();
    }
}

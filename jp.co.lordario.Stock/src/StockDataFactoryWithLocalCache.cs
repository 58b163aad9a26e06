using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;

namespace jp.co.lordario.Stock
{
	/// <summary>
	/// 取得した株価データをローカルドライブに一時的に保存する機能を提供します。
	/// </summary>
	/// <remarks>
	/// <para>
	/// ローカルキャッシュ機能を使用するクラスです。<br />
	/// ローカルドライブに保存可能な場合は株価データを保存が可能です。
	/// データを保存するパスは環境変数の<b>TEMP</b>を使用します。
	/// </para>
	/// <list type="table">
	/// <listheader>
	/// <term>存在するファイルの例</term>
	/// </listheader>
	/// <item><term>
	/// 株価データに対応するファイル名<br/>
	/// <i>20022</i><b>20050116</b><b>20050228</b><b>1</b><b>1</b>.<b>Day</b><br />
	/// 銘柄ID(<i>20022</i>)の<br />
	/// <b>Day</b>:＜日足＞データに対し<br />
	/// <b>20050116</b>～<b>20050228</b>期間のデータで、<br />
	/// <b>1</b>:＜空白部を補間する＞、<br />
	/// <b>1</b>:＜修正値を使用する＞データ
	/// </term></item>
	/// </list>
	/// 保存時に同じ銘柄、データ種類の2日より前のファイルを取り除きます。
	/// </remarks>
	public class StockDataFactoryWithLocalCache : StockDataFactoryBase
	{
		private IStockDataFactory _baseFac;
		private CacheFileManager _fileManager;
		private int _cacheDays;
		private bool _useCacheFile;
		private StockDataFactoryFilterType _filterType;

		private class CacheFileManager
		{
			private DirectoryInfo _dir;
			private SaveDataInfo _saveData;
			private int _cacheDays;
			private readonly object _saveLock = new object();
			public CacheFileManager()
			{
				// Cache files live directly in the user's temp folder from Path.GetTempPath.
				_dir = new DirectoryInfo(Path.GetTempPath());
			}

			public CacheFileManager(int cacheDays)
				: this()
			{
				_cacheDays = cacheDays;
			}

			private bool IsExpired(string fn)
			{
				return (DateTime.Today - File.GetLastWriteTime(fn).Date).Days >= _cacheDays;
			}

			/// <summary>
			/// 内部で保存処理を実行するデリゲート型
			/// </summary>
			private delegate void FileSaveDelegate();

			private void SaveInternal()
			{

				try
				{

					// Empty data is never written, so a later Load for the same key goes back to
					// the base factory.
					if (_saveData == null || _saveData.StockData.Count == 0)
						return;

					//保存するファイル名を作成
					string fn = CreateFileName(_saveData);
					//該当するファイルがすでに存在するならば中止
					if(File.Exists(fn) && !IsExpired(fn))
						return;
					using (FileStream fs = new FileStream(fn, FileMode.Create))
					{
						//2日より前の銘柄IDファイルを削除
						DeleteSaveBrandIDFiles(_saveData);
						BinaryFormatter f = new BinaryFormatter();
						f.Serialize(fs, _saveData.StockData.GetSourceArray());
					}
				}
				finally
				{
					// The pending data is cleared even when saving throws, so a failed save is not
					// retried.
					_saveData = null;
				}
			}

			/// <summary>
			/// 保存するデータと同じ銘柄、データ種類の2日より前のデータを削除します
			/// </summary>
			/// <param name="saveInfo"></param>
			private void DeleteSaveBrandIDFiles(SaveDataInfo saveInfo)
			{
				//銘柄IDとデータ期間種類を含む検索パターン
				FileInfo[] fis = _dir.GetFiles(string.Format("{0}*.{1}", saveInfo.StockData.Brand.BrandID, saveInfo.StockData.DataType.DataType));
				foreach (FileInfo fi in fis)
				{
					//2日より前の場合削除する
					if ((DateTime.Today - fi.LastWriteTime).Days > 2)
						fi.Delete();
				}
			}

			/// <summary>
			/// ファイル名を作成します。
			/// </summary>
			/// <param name="b"></param>
			/// <param name="span"></param>
			/// <param name="dataType"></param>
			/// <param name="supplement"></param>
			/// <param name="adjust"></param>
			/// <returns></returns>
			private string CreateFileName(Brand b, DateSpan span, EnumStockDataType dataType, bool supplement, bool adjust)
			{
				string d = _dir.FullName;
				// Example: brand 20022, span 2005-01-16 to 2005-02-28, supplement on, adjust on,
				// daily data gives "20022200501162005022811.Day".
				string fileName = string.Format("{0}{1:yyyyMMdd}{2:yyyyMMdd}{3}{4}.{5}",
							b.BrandID, span.Start, span.End, Convert.ToInt32(supplement), Convert.ToInt32(adjust), dataType);
				return Path.Combine(d, fileName);
			}

			/// <summary>
			/// ファイル名を作成します。
			/// </summary>
			/// <param name="sd"></param>
			/// <returns></returns>
			private string CreateFileName(SaveDataInfo sd)
			{
				//作成をメソッドに移譲する
				return CreateFileName(sd.StockData.Brand, sd.OriginalSpan, sd.StockData.DataType.DataType, sd.StockData.SupplementNoneTrade, sd.StockData.UseAdjustValue);
			}

			private void FileSaveComplete(IAsyncResult ar)
			{
				FileSaveDelegate fsd = ar.AsyncState as FileSaveDelegate;
				if (fsd != null)
				{
					try
					{
						fsd.EndInvoke(ar);
					}
					catch (Exception)
					{
						// A failed save only means no cache file is written; the data was already returned.
					}
				}
			}

			internal void Save(SaveDataInfo saveData)
			{
				if (saveData == null)
					throw new ArgumentNullException("saveData");
				// Saves run one at a time: each background call takes the lock and sets the
				// field to its own data before saving.
				FileSaveDelegate fsd = delegate
				{
					lock (_saveLock)
					{
						_saveData = saveData;
						SaveInternal();
					}
				};
				// The save runs on a thread-pool thread, and FileSaveComplete calls EndInvoke so
				// the call is completed and any exception from SaveInternal is caught there.
				fsd.BeginInvoke(new AsyncCallback(FileSaveComplete), fsd);
			}

			public StockData Load(Brand b, DateSpan span, StockDataType dataType, bool supplement, bool adjust)
			{
				if (b == null)
					throw new ArgumentNullException("b");

				try
				{
					string fp = CreateFileName(b, span, dataType.DataType, supplement, adjust);
					if (!File.Exists(fp))
						return null;
					if (IsExpired(fp))
						return null;
					using (FileStream f = new FileStream(fp, FileMode.Open))
					{
						//現在のユーザーが作成したファイル以外は読み込まない
						if (!IsOwnedByCurrentUser(f))
							return null;
						BinaryFormatter frm = new BinaryFormatter();
						IStockRecord[] ary = frm.Deserialize(f) as IStockRecord[];
						if (ary == null || ary.Length == 0)
							return null;
						// The reader is disposed once StockData has been built from it, so the
						// StockData constructor must read everything it needs before returning.
						using (IStockRecordReader reader = new StockRecordArrayReader(b, dataType.DataType, ary))
						{
							// The cached records are passed false for the third argument, so they
							// are loaded as stored rather than adjusted a second time.
							return new StockData(reader, supplement, false);
						}
					}

				}
				catch
				{
					return null;
				}

			}

			/// <summary>
			/// ファイルの所有者が現在のユーザーかどうかを返します
			/// </summary>
			/// <param name="fs"></param>
			/// <returns></returns>
			private static bool IsOwnedByCurrentUser(FileStream fs)
			{
				FileSecurity sec = fs.GetAccessControl();
				SecurityIdentifier owner = sec.GetOwner(typeof(SecurityIdentifier)) as SecurityIdentifier;
				SecurityIdentifier current = WindowsIdentity.GetCurrent().User;
				// A missing owner or missing current user SID counts as not owned.
				return owner != null && current != null && owner.Equals(current);
			}

			/// <summary>
			/// キャッシュを削除します
			/// </summary>
			public void DeleteAllCacheFiles()
			{
				try
				{
					//すべてのデータ期間
					EnumStockDataType[] e = (EnumStockDataType[])Enum.GetValues(typeof(EnumStockDataType));
					FileInfo[] fs;
					foreach (EnumStockDataType d in e)
					{
						fs = this._dir.GetFiles(string.Format("*.{0}", d));
						foreach (FileInfo f in fs)
						{
							f.Delete();
						}

					}
				}
				catch (Exception ex)
				{
					throw new ApplicationException("ローカルキャッシュファイルを削除中にエラーが発生しました。", ex);
				}
			}

		}


		private class SaveDataInfo
		{
			StockData _data;
			DateSpan _originalSpan;
			public SaveDataInfo(StockData data, DateSpan originalSpan)
			{
				if (data == null)
					throw new ArgumentNullException("data");
				_data = data;
				_originalSpan = originalSpan;
			}
			public StockData StockData
			{
				get { return _data; }
			}
			public DateSpan OriginalSpan
			{
				get { return _originalSpan; }
			}

		}


		/// <summary>
		/// StockDataFactoryWithLocalCacheクラスの新しいインスタンスを初期化し、
		/// 引数で指定した<see cref="IStockDataFactory"/>の実装クラスを使用できるようになります。
		/// </summary>
		/// <param name="baseFac">
		/// 基礎となる<see cref="IStockDataFactory"/>の実装クラスのオブジェクト
		/// </param>
		/// <param name="cacheDays">
		/// キャッシュを保持する日数
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// baseFacがnullです。
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// cacheDaysが1～7範囲外です。
		/// </exception>
		public StockDataFactoryWithLocalCache(IStockDataFactory baseFac, int cacheDays)
		{
			if (baseFac == null)
				throw new ArgumentNullException("baseFac");
			// Allowed range is 1 to 7 days.
			if (cacheDays < 1 || cacheDays > 7)
				throw new ArgumentOutOfRangeException("cacheDays", cacheDays, "キャッシュ期間は1～7を指定してください。");
			// Only an exact StockDataFactoryWithLocalCache is refused as the base; subclasses of
			// it are allowed.
			if (baseFac.GetType() == typeof(StockDataFactoryWithLocalCache))
				throw new ArgumentException("内部でStockDataFactoryWithLocalCacheを使用することはできません。", "baseFac");
			_baseFac = baseFac;
			_cacheDays = cacheDays;
			_useCacheFile = true;
			_fileManager = new CacheFileManager(cacheDays);
		}

		/// <summary>
		/// キャッシュ日数を既定（1日）として、対象データの種類を指定してインスタンスを初期化します。
		/// </summary>
		public StockDataFactoryWithLocalCache(IStockDataFactory baseFac, StockDataFactoryFilterType filterType)
			: this(baseFac, 1)
		{
			_filterType = filterType;
		}

		private CacheFileManager FileManager
		{
			get { return _fileManager; }
		}

		#region protected override method

		/// <summary>
		/// 基礎となるファクトリから銘柄辞書を作成します。
		/// </summary>
		protected override IBrandDictionary CreateBrandDictionaryInternal()
		{
			return _baseFac.CreateBrandDictionary();
		}

		/// <summary>
		/// 基礎となるファクトリから市場辞書を作成します。
		/// </summary>
		protected override IMarketDictionary CreateMarketDictionaryInternal()
		{
			return _baseFac.CreateMarketDictionary();
		}

		/// <summary>
		/// 株価データ読込み機能の実装を行います。
		/// </summary>
		/// <param name="brand">株価データを読み取る銘柄</param>
		/// <param name="dataType">読み取るデータ種類</param>
		/// <param name="span">データ読込み範囲</param>
		/// <param name="supplementNoneTrade">
		/// 取引のない日を補間するかを表す値
		/// </param>
		/// <param name="useAdjustValue">
		/// 修正値を使用するかどうかを表す値
		/// </param>
		/// <returns></returns>
		protected override StockData CreateNewStockDataInstance(
			Brand brand, StockDataType dataType, DateSpan span,
			bool supplementNoneTrade, bool useAdjustValue)
		{
			StockData stockData;
			//もしローカルキャッシュファイルの使用が有効であれば
			if (UseCacheFile)
			{
				// A cache hit skips the base factory entirely.
				stockData = FileManager.Load(brand, span, dataType, supplementNoneTrade, useAdjustValue);
				if (stockData == null)
				{
					//もしローカルキャッシュファイルが存在しない場合は基礎となるファクトリから取得
					stockData = _baseFac.CreateStockData(brand, dataType, span, supplementNoneTrade, useAdjustValue);
					//キャッシュファイルに保存
					if (stockData != null)
					{
						SaveDataInfo sd = new SaveDataInfo(stockData, span);
						// The freshly fetched data is returned at once while it is being written in
						// the background.
						FileManager.Save(sd);
					}
				}
			}
			//もしそうでなければ
			else
			{
				// With the cache turned off, nothing is read from or written to temp.
				stockData = _baseFac.CreateStockData(brand, dataType, span, supplementNoneTrade, useAdjustValue);
			}


			return stockData;
		}

		#endregion

		/// <summary>
		/// この<see cref="StockDataFactoryWithLocalCache"/>が内部で使用している
		/// <see cref="IStockDataFactory"/>の実装クラスのインスタンスを返します。
		/// </summary>
		public IStockDataFactory BaseFactory
		{
			get { return _baseFac; }
		}

		/// <summary>
		/// キャッシュを保持する日数
		/// </summary>
		public int CacheDays
		{
			get { return _cacheDays; }
		}

		/// <summary>
		/// ローカルキャッシュファイルを使用するかどうか
		/// </summary>
		public bool UseCacheFile
		{
			get { return _useCacheFile; }
			set { _useCacheFile = value; }
		}

		#region method
		/// <summary>ローカルキャッシュファイルを削除します</summary>
		public void DeleteCacheFiles()
		{
			FileManager.DeleteAllCacheFiles();
		}
		#endregion

		/// <summary>
		/// 基礎となるファクトリが使用している
		/// IStockRecordReaderFactoryの実装クラスのインスタンスを返します。
		/// </summary>
		protected override IStockRecordReaderFactory CreateStockRecordReaderFactory()
		{
			return _baseFac.StockRecordReaderFactory;
		}

	}
}

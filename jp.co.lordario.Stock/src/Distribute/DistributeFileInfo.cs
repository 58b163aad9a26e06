/*
 * Describes one distributed stock data file whose name is an eight-digit date, yyyyMMdd, followed
 * by an extension that selects the period type: .inv for day, .wek for week, .mon for month. Two
 * constructors parse the type and date out of a given file name; the third builds the name from a
 * date, a directory and a type. Static helpers convert between names, dates and types, and list
 * the matching files in a directory. DateToFileName is the inverse of FileNameToDateTime, and
 * GetFileExtension is the inverse of GetStockDataType.
 */
using System;
using System.IO;

namespace jp.co.lordario.Stock.Distribute
{
	/// <summary>
	/// IDistributeFileInfoの実装クラス
	/// </summary>
	public class DistributeFileInfo : IDistributeFileInfo
	{
		#region const definition
		/// <summary>
		/// These must stay lower-case, because GetStockDataType lower-cases the file extension
		/// before comparing, so ".INV" also maps to Day.
		/// </summary>
		const string DAY_FILE_EXTENSION = ".inv";
		const string WEEK_FILE_EXTENSION = ".wek";
		const string MONTH_FILE_EXTENSION = ".mon";
		#endregion

		#region definition fields
		FileInfo _fileInfo;
		StockDataType _dataType;
		DateTime _date;
		#endregion

		#region constructor
		/// <summary>
		/// DistributeFileInfoクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="fileInfo">
		/// 分配データファイル情報を表すFileInfoクラスのインスタンス
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// fileInfoがnull
		/// </exception>
		public DistributeFileInfo(FileInfo fileInfo)
		{
			if (fileInfo == null)
				throw new ArgumentNullException("fileInfo");

			_fileInfo = fileInfo;
			// Type and date come only from the name, so a name that does not fit the pattern
			// throws ArgumentException here. For example, "20050228.inv" gives Day and 2005-02-28.
			_dataType = GetStockDataType(fileInfo.Name);
			_date = FileNameToDateTime(_fileInfo.Name);

		}

		/// <summary>
		/// DistributeFileInfoクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="filePath">
		/// 分配データファイルパスを表すStringクラスのインスタンス
		/// </param>
		public DistributeFileInfo(string filePath)
		{
			if (filePath == null)
				throw new ArgumentNullException("filePath");

			_fileInfo = new FileInfo(filePath);
			// The whole path is passed, but the extension and date helpers look only at the
			// file-name part, so the result is the same as parsing the name alone.
			_dataType = GetStockDataType(filePath);
			_date = FileNameToDateTime(filePath);
		}


		/// <summary>
		/// DistributeFileInfoクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="marketDate">市場日付</param>
		/// <param name="directory">ファイルのディレクトリ</param>
		/// <param name="dataType">株価データ種類</param>
		public DistributeFileInfo(DateTime marketDate, string directory, StockDataType dataType)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (directory.Length == 0)
				throw new ArgumentException("param is empty", "directory");
			if (dataType == null)
				throw new ArgumentNullException("dataType");

			// For example, 2005-02-28 with Week gives "20050228.wek" under the directory. The file
			// does not have to exist; check Exists to find out.
			_fileInfo = new FileInfo(Path.Combine(directory,DateToFileName(marketDate, dataType)));
			_dataType = dataType;
			// Dropping the time of day keeps MarketDate equal to what parsing the generated name
			// would give.
			_date = marketDate.Date;
		}

		#endregion

		#region public property
		/// <summary>市場データ種類</summary>
		public StockDataType DataType
		{
			get { return _dataType; }
		}

		/// <summary>株価データのファイル名</summary>
		public FileInfo FileInfo
		{
			get { return _fileInfo; }
		}

		/// <summary>
		/// ファイルが存在するかどうかを示す値を取得します
		/// </summary>
		public bool Exists
		{
			get { return _fileInfo.Exists; }
		}

		/// <summary>配布日付</summary>
		[Obsolete("このプロパティをインターフェースに含まれません。新規では使用しないでください。")]
		public DateTime Date
		{
			get { return _date; }
		}

		#endregion

		#region public static method
		/// <summary>
		/// 株価データの拡張子
		/// </summary>
		/// <param name="dataType">株価データの期間種類</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">
		/// dataTypeがnull
		/// </exception>
		public static string GetFileExtension(StockDataType dataType)
		{
			if (dataType == null)
				throw new ArgumentNullException("dataType");

			// Only these three types map to an extension; any other StockDataType throws
			// ArgumentException.
			if (dataType == StockDataType.Day)
				return DAY_FILE_EXTENSION;
			else if (dataType == StockDataType.Week)
				return WEEK_FILE_EXTENSION;
			else if (dataType == StockDataType.Month)
				return MONTH_FILE_EXTENSION;
			else
				throw new ArgumentException("dataType is not invalied type", "dataType");


		}

		/// <summary>
		/// 日付と株価データの期間種類を株価データのファイル名に変換します
		/// </summary>
		/// <param name="marketDate">市場日付</param>
		/// <param name="dataType">株価データの期間種類</param>
		/// <returns>
		/// 株価データのファイル名
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// dataTypeがnull
		/// </exception>
		public static string DateToFileName(DateTime marketDate, StockDataType dataType)
		{
			if (dataType == null)
				throw new ArgumentNullException("dataType");

			// The date is formatted to its day only, so the time part is lost. Passing the result
			// to FileNameToDateTime returns the date at midnight.
			return string.Format("{0:yyyyMMdd}{1}", marketDate, GetFileExtension(dataType) );
		}

		/// <summary>
		/// 株価データのファイル名を日付に変換します
		/// </summary>
		/// <param name="fileName">株価データのファイル名</param>
		/// <returns>市場日付</returns>
		/// <exception cref="ArgumentNullException">
		/// fileNameがnull
		/// </exception>
		/// <exception cref="ArgumentException">
		/// fileNameの長さが0
		/// </exception>
		/// <exception cref="ArgumentException">
		/// 拡張子を除くfileNameの長さが8以外
		/// </exception>
		/// <exception cref="ArgumentException">
		/// fileNameの変換に失敗しました
		/// </exception>
		public static DateTime FileNameToDateTime(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			if (fileName.Length == 0)
				throw new ArgumentException("param is empty", "fileName");

			// Directory and extension are removed before the length check, so "2005022.inv" fails
			// because only 7 characters remain.
			string f = Path.GetFileNameWithoutExtension(fileName);
			if (f.Length != 8)
				throw new ArgumentException(fileName + " は正しい株価データファイル名ではありません。");

			try
			{
				// The eight characters are split into "yyyy/MM/dd" and parsed. A non-digit or
				// out-of-range part such as month 13 makes Parse throw, and that error is
				// rewrapped as an ArgumentException with the original as its inner exception.
				return DateTime.Parse(string.Format("{0}/{1}/{2}", f.Substring(0, 4), f.Substring(4, 2), f.Substring(6, 2)));
			}
			catch (Exception ex)
			{
				throw new ArgumentException(fileName + " は正しい株価データファイル名ではありません。", fileName, ex);
			}

		}

		/// <summary>
		/// 株価データファイル名を株価データの期間種類に変換します
		/// </summary>
		/// <param name="fileName">株価データのファイル名</param>
		/// <returns>
		/// 株価データの期間種類
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// fileNameがnull
		/// </exception>
		/// <exception cref="ArgumentException">
		/// fileNameが正しくない
		/// </exception>
		public static StockDataType GetStockDataType(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");

			// A name with no extension gives an empty string here and falls through to the
			// exception.
			string ex = Path.GetExtension(fileName).ToLower();
			if (ex == DAY_FILE_EXTENSION)
				return StockDataType.Day;
			else if (ex == WEEK_FILE_EXTENSION)
				return StockDataType.Week;
			else if (ex == MONTH_FILE_EXTENSION)
				return StockDataType.Month;
			else
				throw new ArgumentException(fileName + " は正しい株価データファイル名ではありません。", fileName);

			
		}

		/// <summary>
		/// 指定されたディレクトリ内の株価データファイル一覧を返します。
		/// </summary>
		/// <param name="directory">ディレクトリ</param>
		/// <param name="dataType">
		/// 戻る株価データの期間種類
		/// </param>
		/// <returns>
		/// 株価データファイル情報の一覧
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// directoryがnull
		/// </exception>
		/// <exception cref="ArgumentException">
		/// directoryの長さが0
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// dataTypeがnull
		/// </exception>
		public static DistributeFileInfoCollection GetFiles(string directory, StockDataType dataType)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (directory.Length == 0)
				throw new ArgumentException("param is empty", "directory");
			if (dataType == null)
				throw new ArgumentNullException("dataType");

			// Each matched name goes through the string constructor, so a match whose first eight
			// characters are not a valid date throws and aborts the whole listing.
			string[] files = Directory.GetFiles(directory, string.Format("????????{0}", GetFileExtension(dataType)));

			DistributeFileInfoCollection dst = new DistributeFileInfoCollection(files.Length);
			foreach (string s in files)
			{
				dst.Add(new DistributeFileInfo(s));
			}

			return dst;
		}

		/// <summary>
		/// 指定されたディレクトリ内の株価データを返します
		/// </summary>
		/// <param name="directory">ディレクトリ</param>
		/// <returns>
		/// 株価データファイル情報の一覧
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// directoryがnull
		/// </exception>
		/// <exception cref="ArgumentException">
		/// directoryの長さが0
		/// </exception>
		public static DistributeFileInfoCollection GetFiles(string directory)
		{
			// Each call checks the directory first, so a null or empty directory fails here. The
			// result is grouped as day, then week, then month files, each group in the order
			// Directory.GetFiles returned it.
			DistributeFileInfoCollection dst1 = GetFiles(directory, StockDataType.Day);
			DistributeFileInfoCollection dst2 = GetFiles(directory, StockDataType.Week);
			DistributeFileInfoCollection dst3 = GetFiles(directory, StockDataType.Month);
			DistributeFileInfoCollection dst
				= new DistributeFileInfoCollection(dst1.Count + dst2.Count + dst3.Count);
			dst.AddRange(dst1);
			dst.AddRange(dst2);
			dst.AddRange(dst3);
			return dst;
		}

		#endregion

		/// <summary>市場日付</summary>
		public DateTime MarketDate
		{
			// Holds either the date parsed from the name or the constructor's date with its time
			// removed; Date returns the same value.
			get { return _date; }
		}
	}
}

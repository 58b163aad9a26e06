/*
 * Loads one distributed price file, a Shift_JIS text file of comma-separated lines, into an array
 * of DistributeStockRecord items as soon as the object is constructed. FillData opens the file
 * and, for daily data, checks the header line through CheckHeader. It then turns each remaining
 * line into a record with Convert, which picks one of two column layouts by column count. Every
 * record takes its date from the file info rather than from the line. The loaded array can later
 * be sorted in place by code and market through the Sorted property.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;


namespace jp.co.lordario.Stock.Distribute
{
	/// <summary>
	/// CSVファイルから配信資料を読み、アイテムに展開するためのクラスです。
	/// 変更される可能性がある情報から構成されるため、<see cref="Serializable" /> 属性は
	/// 付与されていません。
	/// </summary>
	public class DistributeDataCsv : IDistributeData
	{
		/// <summary>
		/// Column count of the extended layout; lines with fewer columns are read in the short
		/// layout.
		/// </summary>
		private const int ITEM_COUNT = 13;
		private DistributeFileInfo _fileInfo;
		private IDistributeStockRecord[] _items;
		private bool _sorted;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileInfo"></param>
		/// <exception cref="System.ArgumentNullException">fileInfoにnullが指定されました。</exception>
		public DistributeDataCsv(DistributeFileInfo fileInfo)
		{
			if ( fileInfo == null )
				throw new ArgumentNullException("fileInfo");
			_fileInfo = fileInfo;
			// Reading happens here, so a bad file makes construction itself throw and no
			// half-filled instance exists.
			FillData();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="filePath"></param>
		/// <exception cref="FileNotFoundException">指定したファイルは見つかりませんでした。</exception>
		public DistributeDataCsv(string filePath)
		{
			_fileInfo = new DistributeFileInfo(filePath);
			FillData();
		}

		/// <summary>
		/// 指定された株価CSVの先頭1行目の形式が正しいかどうか確認します。
		/// </summary>
		/// <param name="line"></param>
		private void CheckHeader(string line)
		{
			if (line == null || line.Length == 0)
			{
				throw new InvalidStockDataException("指定された配信株価データファイルの先頭行がないかまたは空白です。");
			}

			string[] s = line.Split(',');
			// ファイル名と内容の日付の整合性のチェックをします。
			if (s.Length == 0)
			{
				throw new InvalidStockDataException("指定された配信株価データファイルの形式が正しくありません。");
			}
			DateTime mdate;
			try
			{
				// Column 0 of the header must parse as a YYYYMMDD date equal to the date held by
				// the file info.
				mdate = ConvertUtility.YYYYMMDDToDate(s[0]);
				if (mdate != this._fileInfo.MarketDate)
					throw new InvalidStockDataException("ファイル名とデータ内部の日付が異なります。");
			}
			catch (Exception ex)
			{
				// Every failure in the try block, including the date-mismatch exception thrown
				// just above, is caught and rethrown wrapped in a new InvalidStockDataException,
				// so callers see one exception type with the cause as its inner exception.
				throw new InvalidStockDataException("配信株価データファイルのヘッダ行を検証中にエラーが発生しました。", ex);
			}
		}


		/// <summary>
		/// スプリット調整値から 調整値を取得します。
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private double GetAdjustValue(string s)
		{
			// A split value of 0 means no adjustment and gives 1. Otherwise the result is
			// 100/(d+100): 100 gives 100/200 = 0.5, and 25 gives 100/125 = 0.8.
			double d = double.Parse(s);
			if ( d == 0 ) return 1d;
			// スプリット調整値から調整値を求める
			return 100/(d + 100);
		}

		/// <summary>
		/// スプリット調整値から MoveFlag を取得します。
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private EnumCapitalMoveFlag GetMoveFlag(string s)
		{
			// Any nonzero split value marks the day as Split; 0 gives None.
			double d = double.Parse(s);
			if ( d == 0 ) return EnumCapitalMoveFlag.None;
			return EnumCapitalMoveFlag.Split;
		}

		/// <summary>
		/// 文字列を指定して<see cref="DistributeStockRecord"/>インスタンスを取得します。
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		private DistributeStockRecord Convert(string line)
		{
			// A blank line or a line with fewer than 9 columns makes the indexing below throw
			// IndexOutOfRangeException, and a non-numeric field makes double.Parse throw; either
			// one aborts the whole load.
			string[] sa = line.Split(new char[] { ',' });
			IStockRecord v;
			// 列数が少ない場合はスプリット調整値から調整値を求める
			if (sa.Length < ITEM_COUNT)
			{
				// In the short layout, column 8 holds a split value, and both the adjustment value
				// and the move flag are derived from it. In both layouts, columns 3 to 7 are open,
				// high, low, close and volume.
				v = new StockRecord(MarketDate,	// 市場日
										double.Parse(sa[3]),	// 始値
										double.Parse(sa[4]),	// 高値
										double.Parse(sa[5]),	// 安値
										double.Parse(sa[6]),	// 終値
										double.Parse(sa[7]),	// 出来高
										GetAdjustValue(sa[8]),	// 調整値
										GetMoveFlag(sa[8])		// 移動フラグ
										);
			}
			else
			{
				// In the extended layout, column 11 is used directly as the adjustment value and
				// column 12 is cast to EnumCapitalMoveFlag; columns 8 to 10 are not read.
				v = new StockRecord(MarketDate,	// 市場日
										double.Parse(sa[3]),	// 始値
										double.Parse(sa[4]),	// 高値
										double.Parse(sa[5]),	// 安値
										double.Parse(sa[6]),	// 終値
										double.Parse(sa[7]),	// 出来高
										double.Parse(sa[11]),	// 調整値
										(EnumCapitalMoveFlag)int.Parse(sa[12])		// 移動フラグ
										);
			}
			
			// Columns 0 to 2 supply the code, market and name; the market column goes through
			// Converter.ConvertToNewMarketCode before it is stored.
			DistributeStockRecord record 
				= new DistributeStockRecord (v, 
				                        	 sa[0],	// 証券コード
				                        	 Converter.ConvertToNewMarketCode(sa[1]),	// 市場ｺｰﾄﾞ
				                        	 sa[2],	// 銘柄名
				                        	 _fileInfo.DataType	// データ種別
				                        	 );
			return record;
		}

		/// <summary>
		/// ファイルからデータを取得します。
		/// </summary>
		private void FillData()
		{
			// A missing file is reported as FileNotFoundException carrying the full path.
			if (!this._fileInfo.Exists)
			{
				throw new FileNotFoundException("指定された配信データが見つかりません。", this._fileInfo.FileInfo.FullName);
			}
			ArrayList outdata = new ArrayList(5000);	// Capacityは適当
			// ファイルを開く
			using (var sr = new StreamReader(_fileInfo.FileInfo.OpenRead(),
				TextEncodeUtility.Shift_JIS))
			{

				// 日足なら先頭1行目のチェックをします。
				if (_fileInfo.DataType == StockDataType.Day)
				{
					// Only daily files have a header line; for weekly and monthly files the first
					// line is read as data.
					string line0 = sr.ReadLine();
					CheckHeader(line0);
				}

				string line;
				while ((line = sr.ReadLine()) != null)
				{
					outdata.Add(this.Convert(line));
				}
				
				// The array is sized exactly to the lines read; a file with no data lines yields a
				// zero-length array, so Count is 0.
				this._items = new DistributeStockRecord[outdata.Count];
				if (outdata.Count > 0)
					outdata.CopyTo(this._items);
			}
		}

		#region IDistributeData メンバ

		/// <summary>
		/// ファイル情報を取得します。
		/// </summary>
		public DistributeFileInfo FileInfo
		{
			get { return this._fileInfo; }
		}

		/// <summary>
		/// アイテム配列を取得します。
		/// </summary>
		/// <returns></returns>
		public IDistributeStockRecord[] GetItemArray()
		{
			return _items;
		}

		/// <summary>
		/// 配信されたデータの基準日を取得します。
		/// </summary>
		public DateTime MarketDate
		{
			get { return _fileInfo.MarketDate; }
		}

		/// <summary>
		/// 配信されたデータの件数を取得します。
		/// </summary>
		public int Count
		{
			get { return _items.Length; }
		}

		/// <summary>
		/// 指定されたインデックスの要素を返します。
		/// </summary>
		public IDistributeStockRecord this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>
		/// 指定された配布ファイルのデータ種別を取得します。
		/// </summary>
		public StockDataType DataType
		{
			get { return _fileInfo.DataType; }
		}

		/// <summary>
		/// 指定された配信ファイルデータがソート済かどうかを取得します。
		/// 設定すると要素をソートします。
		/// </summary>
		public bool Sorted
		{ 
			get{ return _sorted; }
			set
			{
				Sort();
			}
		}

		#endregion

		private void Sort()
		{
			// Sorts in place; GetItemArray returns this same array, so arrays it handed out
			// earlier see the new order.
			Array.Sort(_items, new CompareByCodeAndMarket());
			_sorted = true;
		}

		/// <summary>
		/// 銘柄情報を比較します。
		/// </summary>
		#region Compare
		private class CompareByCodeAndMarket : IComparer
		{
			public int Compare(object x, object y)
			{
				ISimpleBrandInfo left = x as ISimpleBrandInfo;
				ISimpleBrandInfo right = y as ISimpleBrandInfo;
				
				// Orders by the concatenation of code and market code compared as strings, e.g.
				// code 1234 with market 1 sorts as "12341"; the elements are expected to implement
				// ISimpleBrandInfo.
				return (left.Code + left.MarketCode).CompareTo(
					right.Code + right.MarketCode);
			}
		}
		#endregion
	}

}

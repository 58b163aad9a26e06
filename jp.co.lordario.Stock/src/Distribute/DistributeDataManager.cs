/*
 * Finds per-day distributed stock data files in one directory and opens them as CSV-backed
 * IDistributeData. GetData builds a DistributeFileInfo from the date, the directory's full path
 * and the data type, and returns null when no such file exists. GetDataCollection calls GetData
 * for each date and keeps only the hits.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace jp.co.lordario.Stock.Distribute
{
    /// <summary>
    /// 速報株価データ管理クラスです。
    /// </summary>
    public class DistributeDataManager : IDistributeDataManager
    {
        private DirectoryInfo _directory;
        /// <summary>
        /// DistributeDataManagerクラスのインスタンスを初期化します。
        /// </summary>
        public DistributeDataManager(string directory)
            : this(directory, true)
        {
        }

        /// <summary>
        /// DistributeDataManagerクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="directory"></param>
        public DistributeDataManager(string directory, bool createDirectory)
        {
            // When createDirectory is false, a missing directory is left as it is and no error is
            // raised here.
            this._directory = new DirectoryInfo(directory);
            if (!this._directory.Exists)
            {
                if (createDirectory)
                {
                    this._directory.Create();  
                }
            }
        }

        /// <summary>
        /// 指定した市場日付のデータを取得します。
        /// </summary>
        /// <param name="marketDate"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public IDistributeData GetData(DateTime marketDate, StockDataType dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException("dataType");
            }
            DistributeFileInfo fileInfo = new DistributeFileInfo(marketDate, this._directory.FullName, dataType);
            // A missing file is not an error: null tells the caller that no data exists for that
            // date and type.
            if (fileInfo.Exists)
            {
                return new DistributeDataCsv(fileInfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 指定した市場日付のデータを配列形式で取得します
        /// </summary>
        /// <param name="marketDateList"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public IDistributeData[] GetDataCollection(DateTime[] marketDateList, StockDataType dataType)
        {
            if (marketDateList == null)
            {
                throw new ArgumentNullException("marketDateList");
            }
            // Results keep the order of marketDateList with missing dates dropped, so three dates
            // with one missing file give an array of length 2, and indexes no longer line up with
            // the input.
            System.Collections.ArrayList resultList = new System.Collections.ArrayList(marketDateList.Length);
            foreach (DateTime dt in marketDateList)
            {
                IDistributeData data = this.GetData(dt, dataType);
                if (data != null)
                {
                    resultList.Add(data);
                }
            }
            // The array's runtime type is DistributeDataCsv[]; CopyTo succeeds because GetData
            // only returns that type.
            IDistributeData[] result = new DistributeDataCsv[resultList.Count];
            resultList.CopyTo(result);
            
            return result;
        }
    }
}

/*
 * Supplies portfolio readers and writers bound to a single XML file path. Each call to GetReader
 * or GetWriter builds a new object for that path, so readers and writers are separate and nothing
 * is shared between calls.
 */
using System;
using System.Xml.Schema;

namespace jp.co.lordario.Stock.Portfolio
{
	/// <summary>
	/// ポートフォリオXMLファイルの読み込みまたは書き込みを行う
	/// <see cref="IPortfolioDataProvider"/>です。
	/// </summary>
	public class PortfolioXmlFileDataProvider : IPortfolioDataProvider
	{
		private string _fileName;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileName"></param>
		/// <exception cref="System.ArgumentException">ファイル名がnullまたは空です。</exception>
		public PortfolioXmlFileDataProvider(string fileName)
		{
			// A null, empty or whitespace-only name is rejected here; whether the file exists is
			// not checked until a reader is created.
			if ( fileName == null || fileName.Trim().Length == 0 )
				throw new ArgumentException("param is empty", "fileName");
			this._fileName = fileName;
		}

        /// <summary>
        /// ファイル名を取得します。
        /// </summary>
        private string FileName
        {
            get { return _fileName; }
        }

		#region IPortfolioDataProvider メンバ

		/// <summary>
		/// 現在このプロバイダが持つポートフォリオ情報を取得するためのリーダーを取得します。
		/// </summary>
		/// <returns></returns>
		public IPortfolioReader GetReader()
		{
            return new PortfolioXmlReader(FileName);
		}

		/// <summary>
		/// 現在このプロバイダが持つポートフォリオ情報にデータを書き込むためのライタを取得します。
		/// </summary>
		/// <returns></returns>
		public IPortfolioWriter GetWriter()
		{

            return new PortfolioXmlWriter(FileName);
		}

		#endregion

	}
}

/*
 * Manages named groups of brands kept in one XML file. The constructor loads every group through
 * NamedBrandXmlReader, a missing file giving no groups, and all reads and edits then act on an
 * in-memory NamedBrandManagerByCollections. Nothing is saved until Update rewrites the whole file
 * with the current groups.
 */
using System;
using System.Xml;

namespace jp.co.lordario.Stock.Data.Xml {
    /// <summary>
    /// 名称付き銘柄情報を管理します。
    /// </summary>
    public class NamedBrandManager : INamedBrandManager {
        /// <summary>
        /// The same path serves the initial load and every Update.
        /// </summary>
        private string _fileName;
        private NamedBrandManagerByCollections _manager;

        /// <summary>
        /// 管理対象Xmlファイル名を指定して作成します。
        /// </summary>
        /// <param name="fileName">Xmlファイル名を指定</param>
        public NamedBrandManager(string fileName) {
            if (fileName == null) {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0) {
                throw new ArgumentException("param is empty", "fileName");
            }
            this._fileName = fileName;
            Init();
        }

        private void Init() {
            NamedBrandXmlReader reader = new NamedBrandXmlReader();
            NamedBrandCollection[] items = reader.Read(_fileName);
            _manager = new NamedBrandManagerByCollections(items);
        }

        public NamedBrandCollection GetBrands(string name) {
            return _manager.GetBrands(name);
        }

        public NamedBrandCollection CreateNew(string name) {
            return _manager.CreateNew(name);
        }

        public string[] GetNames() {
            return _manager.GetNames();
        }

        public void Delete(string name) {
            _manager.Delete(name);
        }

        /// <summary>
        /// Overwrites the file with every group held now, reflecting adds and deletes made since
        /// loading.
        /// </summary>
        public void Update() {
            NamedBrandXmlWriter writer = new NamedBrandXmlWriter();
            writer.Write(_manager.GetCollectionList(), _fileName);
        }

        public void Add(NamedBrandCollection item) {
            _manager.Add(item);
        }
    }
}

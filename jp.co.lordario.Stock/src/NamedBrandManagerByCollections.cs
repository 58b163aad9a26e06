/*
 * Keeps named brand collections in an in-memory list and never persists them; Update does nothing
 * here and is virtual, so a subclass can add saving. Names are not kept unique: Add and CreateNew
 * append even when a collection of that name exists. GetBrands and Delete act on the first match
 * in insertion order.
 */
using System;
using System.Collections;

namespace jp.co.lordario.Stock
{
    /// <summary>
    /// メモリ上でのみ保持して保存を行わない、リストマネージャです
    /// </summary>
    public class NamedBrandManagerByCollections : INamedBrandManager 
    {
        private ArrayList _groups;
        public NamedBrandManagerByCollections(NamedBrandCollection[] groups)
        {
            if (groups == null)
            {
                throw new ArgumentNullException("groups");
            }
            // The ArrayList copies the array's elements, so later changes to the passed array do
            // not affect this manager.
            _groups = new ArrayList(groups);
        }
        public NamedBrandCollection[] GetCollectionList()
        {
            // Returns a new array on each call, so removing items from it leaves the manager
            // unchanged.
            return (NamedBrandCollection[])_groups.ToArray(typeof(NamedBrandCollection));
        }
        public NamedBrandCollection GetBrands(string name)
        {
            if (_groups.Count > 0)
            {
                // A linear scan using exact, case-sensitive string equality; it returns null when
                // no name matches.
                for (int i = 0; i < _groups.Count; i ++)
                {
                    NamedBrandCollection g = _groups[i] as NamedBrandCollection;
                    if (g.Name == name)
                    {
                        return g;
                    }
                 }
            }
            return null;
        }
        public string[] GetNames()
        {
            string[] names = new string[_groups.Count];
            if (names.Length > 0)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = ((NamedBrandCollection)_groups[i]).Name;
                }
            }
            return names;
        }
        public virtual void Update()
        {
        }
        public void Delete(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", "削除する銘柄コレクションの名前を指定してください。");
            }
            
            try
            {
                NamedBrandCollection target = GetBrands(name);
                if (target != null)
                {
                    // Removes only the first collection with this name; a second collection with
                    // the same name stays in the list.
                    _groups.Remove(target);
                }
            }
            catch (ArgumentException)
            {
                // すでに存在しない場合は異常ではない
            }
        }
        /// <summary>
        /// 名付き銘柄コレクションを追加します。
        /// </summary>
        /// <param name="item"></param>
        public void Add(NamedBrandCollection item)
        {
            _groups.Add(item);
        }
        public NamedBrandCollection CreateNew(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name.Length == 0)
            {
                throw new ArgumentException("param is empty", "name");
            }
            // The new collection is registered before it is returned, so GetBrands(name) finds it
            // at once unless an earlier collection has the same name.
            NamedBrandCollection l = new NamedBrandCollection(name);
            Add(l);
            return l;
        }        
    }
}

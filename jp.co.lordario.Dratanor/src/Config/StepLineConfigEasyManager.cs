/*
 * Keeps step line settings per brand in a caller-supplied collection held by reference. Additions
 * and deletions made here are therefore seen through the caller's collection, and GetCollection
 * returns that same object. Lookups search by BrandID, new entries can be created on demand, and
 * both Update overloads always throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

using jp.co.lordario.Stock.Chart;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor.Config
{
    public class StepLineConfigEasyManager : IStepTradeLineConfigManager
    {
        private BrandStepLineConfigCollection _items;

        public StepLineConfigEasyManager(BrandStepLineConfigCollection items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            _items = items;
        }

        #region IStepTradeLineConfigManager メンバ

        /// <summary>
        /// Returns the first entry whose BrandID matches. If none matches and createNew is true, it
        /// adds an entry with a Step config and a GoWithdraw config, both dated today, and returns
        /// it; otherwise it returns null.
        /// </summary>
        public BrandStepLineConfig GetConfig(Brand brand, bool createNew)
        {
            if (brand == null)
            {
                throw new ArgumentNullException("brand");
            }

            // コレクション上の位置を返す。
            int index = _items.FindIndex(new Predicate<BrandStepLineConfig>(
                delegate(BrandStepLineConfig config) { return config.BrandID == brand.BrandID; })
                );

            if (index >= 0)
            {
                return _items[index];
            }
            else if (createNew)
            {
                // 新規設定作成
                BrandStepLineConfig config = new BrandStepLineConfig(
                    brand.BrandID
                    ,new StepLineConfig(StepTradeLinePolicy.Step, DateTime.Today)
                    ,new StepLineConfig(StepTradeLinePolicy.GoWithdraw, DateTime.Today));

                _items.Add(config);

                return config;
            }

            return null;
        }

        public virtual void Update(BrandStepLineConfig config)
        {
            throw new NotSupportedException("XMLファイルを使用する場合はこのメソッドはサポートされていません。");
        }

        public virtual void Update(BrandStepLineConfigCollection configs)
        {
            throw new NotSupportedException("XMLファイルを使用する場合はこのメソッドはサポートされていません。");
        }

        public void Delete(BrandStepLineConfig config)
        {
            _items.Remove(config);
        }

        public BrandStepLineConfigCollection GetCollection()
        {
            return _items;
        }

        #endregion
    }
}

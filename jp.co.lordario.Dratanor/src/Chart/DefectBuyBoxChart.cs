/*
 * Specialises the box chart for defect-buy detections and reuses the balance-buy chart settings
 * type. A day is drawn only when the base chart allows it and no balance-buy detection falls among
 * the qualified days just before it. The window check is public and static, so it can be run on
 * analysed data without a chart instance.
 */
using System;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Chart
{
    /// <summary>
    /// 離脱買い用箱チャートです。
    /// </summary>
    public class DefectBuyBoxChart : BoxChartBase
    {
        #region コンストラクタ

        /// <summary>
        /// <see cref="DefectBuyBoxChart"/>クラスを初期化します。
        /// </summary>
        /// <param name="config">カスタマイズ設定</param>
        public DefectBuyBoxChart(DratanorAnalizedChartConfig config) : base(config) { }

        #endregion

        #region メソッド

        protected override EnumAnalysisType GetTargetAnalysisType()
        {
            return EnumAnalysisType.DefectBuy;
        }

        /// <summary>
        /// The type argument is ignored, so this chart always draws with the DefectBuy settings.
        /// </summary>
        protected override BalanceBuyChartConfig GetTargetChartConfig(EnumAnalysisType type)
        {
            return this.ChartConfig.DefectBuy;
        }

        protected override bool IsWritable(int index)
        {
            // 描画可能であれば、当該検出日より前の期間に残高買いがないかを調べる。
            return (base.IsWritable(index)
                && IsWritableWithBalanceBuy(this.DratanorData, index));
        }

        /// <summary>
        /// 指定されたデータ及びインデックスにおける離脱買い検出において、
        /// 当該検出日より前の40日間に残高買いが検出されていないことを確認します。
        /// </summary>
        /// <param name="data">アナライズするデータ</param>
        /// <param name="index">データのインデックス</param>
        /// <returns>
        /// 当該検出日より前の40日間に残高買いがない場合はtrue。
        /// 検出されているならfalse。
        /// </returns>
        public static bool IsWritableWithBalanceBuy(DratanorAnalizedData data, int index)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The window covers indexes index - 39 through index - 1. For index 100 that is 61 to
            // 99. For index 10 the start is clamped to 0, giving 0 to 9.
            int from = index - 39; // 40日

            // 40日以上前だったら、0（実行直後）からとする。
            if (from < 0)
            {
                from = 0;
            }

            if (data.QualifiedIndexs.Length > 0)
            {
                for (int i = 0; i < data.QualifiedIndexs.Length; i++)
                {
                    int pos = data.QualifiedIndexs[i];
                    // Only recorded qualified indexes are examined, and pos < index keeps the
                    // detection day itself out. The bitwise test matches a day flagged with either
                    // BalanceBuy or BalanceBuy2, even when other flags are set as well.
                    if (pos >= from && pos < index)
                    {
                        // 残高買いが当該離脱検出日より前にあれば、falseを返します。
                        if ((data[pos] & (EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2)) != 0)
                        {
                            return false;
                        }
                    }
                }
            }

            // This is also reached when QualifiedIndexs is empty, so data with no recorded
            // detections is always drawable.
            return true;
        }

        #endregion
    }
}

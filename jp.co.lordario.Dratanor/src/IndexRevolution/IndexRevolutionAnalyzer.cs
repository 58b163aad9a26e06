/*
 * Classifies rows of extracted index-revolution data into one of eight buy or sell categories and
 * writes the matches to the extended table. DoAnalyze tries the category tests in a fixed order
 * and returns the first that matches, or None. Every test follows one pattern: the category's Use
 * flag must be on, at least one sub-condition must be enabled, and every enabled sub-condition
 * must pass. Later checks are skipped once one fails. All thresholds are read from the single
 * condition object given at construction.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Dratanor;

namespace jp.co.lordario.Dratanor.IndexRevolution
{
    public class IndexRevolutionAnalyzer
    {
        #region field 

        // 分類ロジック
        private IndexRevolutionCondition _condtion;

        #endregion

        #region constructor

        /// <summary>
        /// <see cref="IndexRevolutionAnalyzer"/>クラスの初期化
        /// </summary>
        public IndexRevolutionAnalyzer(IndexRevolutionCondition condition)
        {
            // The condition object is required. Every test reads its thresholds from it on each
            // call, so changes made to it take effect on the next analysis.
            if (null == condition) { throw new ArgumentNullException("condition"); }

            _condtion = condition;
        }

        #endregion

        #region private method

        /// <summary>
        /// 大底逆張り買い1に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoActiveBuy1(double mRnF,EnumTrend mTrend,int mLineDays,double lowLineRate)
        {
            ActiveBuyCondition1 cond = _condtion.ActiveBuy1;
            
            // 共通 使用しないなら、false。
            if(!cond.Use) { return false; }

            // 共通 1種の条件も使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use);

            // M22／M21処理(M23<-M21)値が大きくマイナスであること
            if (useAnyCond && cond.Con1.Use)
            {
                // Con1's threshold is stored as a positive number and negated here. With
                // DoubleValue 5 and IntValue 3, an mRnF of -6 in a Down trend lasting 4 days
                // passes. An mRnF of -4, an Up trend or a 2-day run fails.
                useAnyCond = 
                    ((mRnF <= (-cond.Con1.DoubleValue))
                    && (mTrend == EnumTrend.Down)
                    // 連続期間値が期間日以上であること
                    && (mLineDays >= cond.Con1.IntValue)
                    );
            }

            // 一本でも有効なら、
            // 2101：安値線値が数値以上下放れであること
            if (useAnyCond && cond.Con2.Use)
            {
                // Reached only while useAnyCond is still true. With Con2.Value 2, a lowLineRate of
                // -2.5 passes and -1.5 fails, which turns the whole result false.
                useAnyCond = (lowLineRate <= -cond.Con2.Value);
            }

            // If Con1 and Con2 are both disabled, useAnyCond starts false and stays false. A
            // category that is switched on but has no enabled sub-condition therefore never
            // matches.
            return useAnyCond;
        }

        /// <summary>
        /// 大底逆張り買い2に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoActiveBuy2(double mDiss, double lDiss, double lowLineRate)
        {
            ActiveBuyCondition2 cond = _condtion.ActiveBuy2;

            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 1種の条件も使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use);

            // 3101:フィリスマル乖離値が数値以上下放れであり
            // 3102:ロマンゾフスキイ乖離値が数値以上下放れであること
            if (useAnyCond && cond.Con1.Use)
            {
                // Both divergence values must be at or below their own negated thresholds. With
                // Value1 10 and Value2 8, mDiss -12 with lDiss -9 passes, but lDiss -7 fails.
                useAnyCond =
                    (mDiss <= (-cond.Con1.Value1) && lDiss <= (-cond.Con1.Value2));
            }

            // 一本でも有効なら、
            // 2104：安値線値が数値以上下放れであること
            if (useAnyCond && cond.Con2.Use)
            {
                useAnyCond = (lowLineRate <= -cond.Con2.Value);
            }

            return useAnyCond;
        }

        /// <summary>
        /// 下降後反騰買いに当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoReverseBuy(EnumTrend mTrend, int mLineDays,double mRnF,double beforeRate)
        {
            ReverseBuyCondition cond = _condtion.ReverseBuy;
            
            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use);

            // 2121:M22/M21随行の傾向値が期間値以上であり
            // 2122:M22／M21処理(M23<-M21)値が数値以上下放れであること
            if (useAnyCond && cond.Con1.Use)
            {
                // Same trend and run-length test as ActiveBuy1's Con1, with the operands in a
                // different order. The Down trend and the minimum day count are both required.
                useAnyCond =
                    (mTrend == EnumTrend.Down)
                    && (mLineDays >= cond.Con1.IntValue)
                    && (mRnF <= (-cond.Con1.DoubleValue));
            }

            // 一本でも有効なら、
            // 21210：前日比値が数値以上上がり
            if (useAnyCond && cond.Con2.Use)
            {
                // Unlike the falling tests, the previous-day rate is compared without negation. A
                // Con2.Value of 3 needs a rise of at least 3 from the previous day.
                useAnyCond = (beforeRate >= cond.Con2.Value);
            }

            return useAnyCond;
        }

        /// <summary>
        /// 始動直前に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoReadyToGo(double mBrisk,double mBriskReduce,double beforeMBrisk)
        {
            ReadyToGoCondition cond = _condtion.ReadyToGo;
            
            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use || cond.Con3.Use);

            // 5103:M55／M55移動平均減少値が数値以上マイナスであり
            if (useAnyCond && cond.Con1.Use)
            {
                // This category has three sub-conditions, and each enabled one narrows the result.
                // With only Con3 enabled, the category matches whenever mBrisk is below its
                // previous value.
                useAnyCond = mBriskReduce <= -cond.Con1.Value;
            }

            // 5115:M55／M55値が数値以下急な下がりであり
            if (useAnyCond && cond.Con2.Use)
            {
                useAnyCond = mBrisk <= cond.Con2.Value;
            }

            // 5116:M55／M55値が前値より下回っていること
            if (useAnyCond && cond.Con3.Use)
            {
                // The comparison is strict, so a value unchanged from the previous day fails.
                useAnyCond = mBrisk < beforeMBrisk;
            }

            return useAnyCond;
        }

        /// <summary>
        /// 離脱買いに当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoDefectBuy(double beforeRate,double highLineRate,double volRate,EnumTrend mTrend,int mLineDays,double mBrisk)
        {
            DefectBuyCondition cond = _condtion.DefectBuy;

            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use || cond.Con3.Use);

            // 81201:前日比値が数値以上変化であり
            // 81202:高値線値が数値以上上放れであること
            if (useAnyCond && cond.Con1.Use)
            {
                // Both Con1 thresholds must hold and neither is negated. With Value1 3 and Value2
                // 2, a beforeRate of 4 with a highLineRate of 1 fails.
                useAnyCond =
                    (beforeRate >= cond.Con1.Value1)
                    && (highLineRate >= cond.Con1.Value2);
            }

            // 一本でも有効なら、
            // 81204:出来高進行値が数値以上増加であること
            if (useAnyCond && cond.Con2.Use)
            {
                useAnyCond = (volRate >= cond.Con2.Value);
            }

            // 一本でも有効なら、
            // 81215:M55/M55値が数値以下であること
            if (useAnyCond && cond.Con3.Use)
            {
                // 上昇トレンド時は、継続期間が期間日以下の場合のみ対象とする。
                useAnyCond =
                    ((mTrend != EnumTrend.Up) || ((mTrend == EnumTrend.Up) && (mLineDays <= cond.Con3.IntValue))) &&
                    mBrisk <= cond.Con3.DoubleValue;
            }

            // In Con3, any trend other than Up passes the trend part regardless of its length,
            // while an Up trend counts only up to IntValue days. With IntValue 5, an Up trend of 7
            // days fails even when mBrisk is at or below DoubleValue.
            return useAnyCond;
        }

        /// <summary>
        /// 超大幅高銘柄に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoSuddenRiseBuy(double beforeRate,double highLineRate,double volRate,double beforeSBrisk)
        {
            SuddenRiseBuyCondition cond = _condtion.SuddenRise;

            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use || cond.Con3.Use);

            // 61201：前日比値が数値以上変化であり
            // 61202：高値線値が数値以上上放れであること
            if (useAnyCond && cond.Con1.Use)
            {
                useAnyCond =
                    (beforeRate >= cond.Con1.Value1)
                    && (highLineRate >= cond.Con1.Value2);
            }

            // 一本でも有効なら、
            // 61204：出来高進行値が数値以上増加であること
            if (useAnyCond && cond.Con2.Use)
            {
                useAnyCond = (volRate >= cond.Con2.Value);
            }

            // 一本でも有効なら、
            // 61216：S1／M55前日値が数値以下であること
            if (useAnyCond && cond.Con3.Use)
            {
                // Here the previous day's value is compared with Con3. The Con1 and Con2 checks
                // have the same shape as in DoDefectBuy.
                useAnyCond = (beforeSBrisk <= cond.Con3.Value);
            }

            return useAnyCond;
        }

        /// <summary>
        /// 急騰後売り転換に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoSuddenFallSel(double mBrisk, EnumTrend mTrend, int mLineDays,double beforeRate)
        {
            SuddenFallSelCondition cond = _condtion.SuddenFall;

            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use);

            // 7117:M55/M55値が数値以上であり
            // 7118:M55/M55トレンドタイプが「上昇」であり
            // 7119:M55/M55トレンド継続期間値が期間日以上であること
            if (useAnyCond && cond.Con1.Use)
            {
                // The value must reach the threshold without negation in an Up trend lasting at
                // least IntValue days. With DoubleValue 20 and IntValue 5, mBrisk 25 in a 6-day Up
                // trend passes.
                useAnyCond =
                    (mBrisk >= cond.Con1.DoubleValue)
                    && (mTrend == EnumTrend.Up)
                    && (mLineDays >= cond.Con1.IntValue);
            }

            // 一本でも有効なら、
            // 7121:前日比値が数値以上マイナスであること
            if (useAnyCond && cond.Con2.Use)
            {
                // The drop is tested against the negated threshold. A Con2.Value of 4 needs
                // beforeRate at or below -4.
                useAnyCond = (beforeRate <= -cond.Con2.Value);
            }

            return useAnyCond;
        }

        /// <summary>
        /// 上昇後売り転換に当てはまるか判断して結果を返します。
        /// </summary>
        private bool DoReverseSel(double mRnF, EnumTrend mTrend, int mLineDays, double beforeRate)
        {
            ReverseSelCondition cond = _condtion.ReverseSel;

            // 共通 使用しないなら、false。
            if (!cond.Use) { return false; }

            // 共通 一つも使わないなら、使用しない。
            bool useAnyCond = (cond.Con1.Use || cond.Con2.Use);

            // 8112:M55/M55処理(M55/M53)値が数値以上上放れであり
            // 8113:M55/M55トレンドタイプが「上昇」であり
            // 8114:M55/M55トレンド継続期間値が期間日以上であること
            if (useAnyCond && cond.Con1.Use)
            {
                // Same shape as DoSuddenFallSel but tests mRnF instead of mBrisk. When both
                // categories match, DoAnalyze reports SuddenFallSel because it is tried first.
                useAnyCond =
                    (mRnF >= cond.Con1.DoubleValue)
                    && (mTrend == EnumTrend.Up)
                    && (mLineDays >= cond.Con1.IntValue);
            }

            // 一本でも有効なら、
            // 8116:前日比値が数値以上マイナスであること
            if (useAnyCond && cond.Con2.Use)
            {
                useAnyCond = (beforeRate <= -cond.Con2.Value);
            }

            return useAnyCond;
        }

        #endregion

        #region method

        /// <summary>
        /// 指数革命分類タイプを返します。
        /// </summary>
        /// <param name="srcRow">指数革命抽出データ</param>
        /// <returns>指数革命分類タイプ</returns>
        public EnumIndexRevolutionAnalysisType DoAnalyze(IndexRevolutionDataSet.ExtractedDataRow srcRow)
        {
            // Each call checks the categories afresh with no state kept between rows, so the
            // result depends only on the row and the current thresholds.
            if (null == srcRow) { throw new ArgumentNullException("srcRow"); }

            // 大底逆張り買い1
            if (DoActiveBuy1(srcRow.MRnF, (EnumTrend)srcRow.MTrend, srcRow.MLineDays, srcRow.BeforeLowRate))
            {
                // The order sets priority because the first matching category wins. A row meeting
                // both ActiveBuy1 and ReverseBuy is reported as ActiveBuy1, and reordering these
                // blocks changes results.
                return EnumIndexRevolutionAnalysisType.ActiveBuy1;
            }

            // 大底逆張り買い2
            if (DoActiveBuy2(srcRow.MDiss, srcRow.LDiss, srcRow.BeforeLowRate))
            {
                // Both ActiveBuy tests read the same BeforeLowRate column as their low-line rate.
                // Every trend-based test casts the row's MTrend to EnumTrend.
                return EnumIndexRevolutionAnalysisType.ActiveBuy2;
            }

            // 下降後反騰買い
            if (DoReverseBuy((EnumTrend)srcRow.MTrend, srcRow.MLineDays, srcRow.MRnF, srcRow.BeforeRate))
            {
                return EnumIndexRevolutionAnalysisType.ReverseBuy;
            }

            // 始動直前
            if (DoReadyToGo(srcRow.MBrisk, srcRow.MBriskReduce, srcRow.BeforeMBrisk))
            {
                return EnumIndexRevolutionAnalysisType.ReadyToGo;
            }

            // 離脱買い
            if (DoDefectBuy(srcRow.BeforeRate, srcRow.BeforeHighRate, srcRow.VolumeRate, (EnumTrend)srcRow.MTrend, srcRow.MLineDays, srcRow.MBrisk))
            {
                // DoDefectBuy and DoSuddenRiseBuy receive the same BeforeRate, BeforeHighRate and
                // VolumeRate columns, so a row passing both is reported as DefectBuy.
                return EnumIndexRevolutionAnalysisType.DefectBuy;
            }

            // 超大幅高銘柄
            if (DoSuddenRiseBuy(srcRow.BeforeRate, srcRow.BeforeHighRate, srcRow.VolumeRate, srcRow.BeforeSBrisk))
            {
                return EnumIndexRevolutionAnalysisType.SuddenRiseBuy;
            }

            // 急騰後売り転換
            if (DoSuddenFallSel(srcRow.MBrisk, (EnumTrend)srcRow.MTrend, srcRow.MLineDays, srcRow.BeforeRate))
            {
                return EnumIndexRevolutionAnalysisType.SuddenFallSel;
            }

            // 上昇後売り転換
            if (DoReverseSel(srcRow.MRnF, (EnumTrend)srcRow.MTrend, srcRow.MLineDays, srcRow.BeforeRate))
            {
                return EnumIndexRevolutionAnalysisType.ReverseSel;
            }

            // どれでもない
            return EnumIndexRevolutionAnalysisType.None;
        }

        /// <summary>
        /// 与えられた指数革命データセットを抽出し拡張抽出データに格納します。
        /// </summary>
        /// <param name="ds">指数革命データセット</param>
        public void Extract(IndexRevolutionDataSet ds)
        {
            // The extended table is cleared before the loop, so each call replaces earlier output
            // instead of appending to it. If DoAnalyze throws partway through, the rows added so
            // far remain.
            if (null == ds) { throw new ArgumentNullException("ds"); }

            // 拡張抽出データのクリア
            ds.ExtractedDataEx.Clear();

            EnumIndexRevolutionAnalysisType irType;
            foreach (IndexRevolutionDataSet.ExtractedDataRow row in ds.ExtractedData)
            {
                irType = DoAnalyze(row);

                // Rows classified as None are left out, so the extended table holds only matched
                // rows. Category stores the enum's integer value and CategoryName its display
                // text.
                if (EnumIndexRevolutionAnalysisType.None != irType)
                {
                    // ConditionName is the same for every row added in one call, and Comment is
                    // always empty.
                    ds.ExtractedDataEx.AddExtractedDataExRow(
                        row.MarketDate // MarketDate
                        , row.BrandID //BrandID
                        , (int)irType //Category
                        , IndexRevolutionUtil.GetAnalysisResultName(irType) //CategoryName
                        , _condtion.ConditionName //ConditionName
                        , String.Empty); //Comment
                }
            }
        }

        #endregion
        #region property

        /// <summary>
        /// 指数革命分析条件を取得。閲覧用。
        /// </summary>
        public IndexRevolutionCondition Condition { get { return _condtion; } }

        #endregion
    }
}

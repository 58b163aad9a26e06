/*
 * A variant of PriceMoveAverageDissociation whose values come from
 * PriceMoveAverage.GetDissociateFrequency, so gaps above the average are scaled by
 * DISSOCIATE_FREQUENCY_ADJUST while gaps below it are not.
 */
namespace jp.co.lordario.Stock.Analysis {
    /// <summary>
    /// 価格移動平均線乖離率/騰落度数データを表します
    /// </summary>
    public class PriceMoveAverageDissociateFrequency : PriceMoveAverageDissociation {
        /// <summary>
        /// Factor applied only to positive gaps.
        /// </summary>
        public const double DISSOCIATE_FREQUENCY_ADJUST = 0.7;

		
        /// <summary>
        /// <see cref="jp.co.lordario.Stock.Analysis.PriceMoveAverageDissociateFrequency">PriceMoveAverageDissociateFrequency</see>クラスの新しいインスタンスを初期化します。
        /// </summary>
    	public PriceMoveAverageDissociateFrequency(PriceMoveAverage ave) : base(ave) {
    	}
        /// <summary>
        /// 指定した要素番号の値を取得します
        /// </summary>
        public override double this[int index] {
            get { return _ave.GetDissociateFrequency(index); }
        }
    }
}

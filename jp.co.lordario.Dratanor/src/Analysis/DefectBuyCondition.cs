/*
 * Holds the condition set for the defect-buy balance analysis: a preliminary single-value
 * condition, a main days-and-percent condition and sixteen unqualifying conditions spread over
 * five condition classes. The constructor requires all eighteen to be non-null, and they are
 * exposed read-only. Use toggles only the preliminary and main conditions. The reported Type comes
 * from the virtual GetSelfType, so a derived class can report another analysis type, and with it
 * another Name, while reusing the same fields. Clone rebuilds an instance through the constructor
 * from each member's own Clone.
 */
using System;


namespace jp.co.lordario.Dratanor.Analysis
{
    /// <summary>
    /// 残高分析「離脱買い」の形式を定義します。
    /// </summary>
    [Serializable]
    public class DefectBuyCondition : IAnalysisCondition, ICloneable
    {
        #region フィールド

        /// <summary>
        /// The fields are grouped by condition class, not by number. The constructor parameters,
        /// the assignments, the UnN properties and the Clone arguments all follow numeric order.
        /// Adding or moving a condition therefore means keeping the field, parameter, assignment,
        /// property and Clone argument in step.
        /// </summary>
        private SingleValueCondition _pre;
        private SingleValueCondition _un11;
        private DaysAndPercentCondition _main;
        private DaysAndPercentCondition _un3;
        private DayCondition _un1;
        private DayCondition _un6;
        private DayCondition _un14;
        private DaysAndValueCondition _un9;
        private SingleValueCondition _un2;
        private SingleValueCondition _un4;
        private SingleValueCondition _un5;
        private SingleValueCondition _un7;
        private SingleValueCondition _un8;
        private SingleValueCondition _un10;
        private SingleValueCondition _un12;
        private SingleValueCondition _un13;
        private PercentCondition _un15;
        private PercentCondition _un16;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="DefectBuyCondition"/>クラスを初期化します。
        /// </summary>
        public DefectBuyCondition(
            SingleValueCondition pre
            , DaysAndPercentCondition main
            , DayCondition un1
            , SingleValueCondition un2
            , DaysAndPercentCondition un3
            , SingleValueCondition un4
            , SingleValueCondition un5
            , DayCondition un6
            , SingleValueCondition un7
            , SingleValueCondition un8
            , DaysAndValueCondition un9
            , SingleValueCondition un10
            , SingleValueCondition un11
            , SingleValueCondition un12
            , SingleValueCondition un13
            , DayCondition un14
            , PercentCondition un15
            , PercentCondition un16)
        {

            // Each parameter is checked before any field is written, so a null throws
            // ArgumentNullException naming the first null parameter in declaration order. No
            // partly filled instance is ever returned.
            if (pre == null)
            {
                throw new ArgumentNullException("pre");
            }

            if (main == null)
            {
                throw new ArgumentNullException("main");
            }

            if (un1 == null)
            {
                throw new ArgumentNullException("un1");
            }

            if (un2 == null)
            {
                throw new ArgumentNullException("un2");
            }

            if (un3 == null)
            {
                throw new ArgumentNullException("un3");
            }

            if (un4 == null)
            {
                throw new ArgumentNullException("un4");
            }

            if (un5 == null)
            {
                throw new ArgumentNullException("un5");
            }

            if (un6 == null)
            {
                throw new ArgumentNullException("un6");
            }

            if (un7 == null)
            {
                throw new ArgumentNullException("un7");
            }

            if (un8 == null)
            {
                throw new ArgumentNullException("un8");
            }

            if (un9 == null)
            {
                throw new ArgumentNullException("un9");
            }

            if (un10 == null)
            {
                throw new ArgumentNullException("un10");
            }

            if (un11 == null)
            {
                throw new ArgumentNullException("un11");
            }

            if (un12 == null)
            {
                throw new ArgumentNullException("un12");
            }

            if (un13 == null)
            {
                throw new ArgumentNullException("un13");
            }

            if (un14 == null)
            {
                throw new ArgumentNullException("un14");
            }

            if (un15 == null)
            {
                throw new ArgumentNullException("un15");
            }

            if (un16 == null)
            {
                throw new ArgumentNullException("un16");
            }

            // The references are kept as passed, so the caller's condition objects stay shared
            // with this instance. Clone is the way to get separate copies.
            _pre = pre;
            _main = main;
            _un1 = un1;
            _un2 = un2;
            _un3 = un3;
            _un4 = un4;
            _un5 = un5;
            _un6 = un6;
            _un7 = un7;
            _un8 = un8;
            _un9 = un9;
            _un10 = un10;
            _un11 = un11;
            _un12 = un12;
            _un13 = un13;
            _un14 = un14;
            _un15 = un15;
            _un16 = un16;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Returns DefectBuy by default. Type reads through this method, so an override changes
        /// both Type and Name without touching the stored conditions.
        /// </summary>
        protected virtual EnumAnalysisType GetSelfType() { return EnumAnalysisType.DefectBuy; }

        #endregion

        #region プロパティ

        /// <summary>
        /// 予備条件M13を取得します。
        /// </summary>
        public SingleValueCondition Pre
        {
            get { return _pre; }
        }

        /// <summary>
        /// 本番条件を取得します。
        /// </summary>
        public DaysAndPercentCondition Main
        {
            get { return _main; }
        }

        /// <summary>
        /// 不適格条件1a4を取得します。
        /// </summary>
        public DayCondition Un1
        {
            get { return _un1; }
        }

        /// <summary>
        /// 不適格条件1b6を取得します。
        /// </summary>
        public SingleValueCondition Un2
        {
            get { return _un2; }
        }

        /// <summary>
        /// 不適格条件1b8を取得します。
        /// </summary>
        public DaysAndPercentCondition Un3
        {
            get { return _un3; }
        }

        /// <summary>
        /// 不適格条件1b10を取得します。
        /// </summary>
        public SingleValueCondition Un4
        {
            get { return _un4; }
        }

        /// <summary>
        /// 不適格条件1b11を取得します。
        /// </summary>
        public SingleValueCondition Un5
        {
            get { return _un5; }
        }

        /// <summary>
        /// 不適格条件1b12を取得します。
        /// </summary>
        public DayCondition Un6
        {
            get { return _un6; }
        }

        /// <summary>
        /// 不適格条件1b13を取得します。
        /// </summary>
        public SingleValueCondition Un7
        {
            get { return _un7; }
        }

        /// <summary>
        /// 不適格条件1b14を取得します。
        /// </summary>
        public SingleValueCondition Un8
        {
            get { return _un8; }
        }

        /// <summary>
        /// 不適格条件1b16を取得します。
        /// </summary>
        public DaysAndValueCondition Un9
        {
            get { return _un9; }
        }

        /// <summary>
        /// 不適格条件1b17を取得します。
        /// </summary>
        public SingleValueCondition Un10
        {
            get { return _un10; }
        }

        /// <summary>
        /// 不適格条件2b1を取得します。
        /// </summary>
        public SingleValueCondition Un11
        {
            get { return _un11; }
        }

        /// <summary>
        /// 不適格条件2b2を取得します。
        /// </summary>
        public SingleValueCondition Un12
        {
            get { return _un12; }
        }

        /// <summary>
        /// 不適格条件2b3を取得します。
        /// </summary>
        public SingleValueCondition Un13
        {
            get { return _un13; }
        }

        /// <summary>
        /// 不適格条件2b4を取得します。
        /// </summary>
        public DayCondition Un14
        {
            get { return _un14; }
        }

        /// <summary>
        /// 不適格条件2b7を取得します。
        /// </summary>
        public PercentCondition Un15
        {
            get { return _un15; }
        }

        /// <summary>
        /// 不適格条件2d8を取得します。
        /// </summary>
        public PercentCondition Un16
        {
            get { return _un16; }
        }

        /// <summary>
        /// 検出抑止期間を取得します。
        /// </summary>
        public static int QualifiedProphibitSpan
        {
            // Fixed at 40 for every instance and static, so it can be read without an instance.
            // BalanceBuyCondition returns 30 for the same property.
            get { return 40; }
        }

        /// <summary>
        /// この分析条件を使用するかどうかを取得または設定します。
        /// </summary>
        public bool Use
        {
            // Unlike BalanceBuyCondition, this getter looks only at the main condition. With
            // Pre.Use true and Main.Use false it returns false.
            get { return _main.Use; }
            set
            {
                // Sets both the preliminary and main flags. After assigning true the getter reads
                // true even if Pre was off before. The unqualifying conditions keep their own
                // flags.
                _pre.Use = _main.Use = value;
            }
        }

        #endregion

        #region IAnalysisConditionメンバ

        /// <summary>
        /// 名称を取得します。
        /// </summary>
        public string Name
        {
            // Name follows Type, so it tracks whatever GetSelfType returns for the runtime class.
            get { return AnalysisConditionName.FromType(this.Type); }
        }

        /// <summary>
        /// このクラスの分析タイプを取得します。
        /// </summary>
        public EnumAnalysisType Type
        {
            get { return this.GetSelfType(); }
        }

        #endregion

        /// <summary>
        /// This body always constructs a DefectBuyCondition, whose Type is DefectBuy, whatever the
        /// runtime class of the original. Each member is copied by its own Clone and cast with as.
        /// A Clone result of an unexpected type would become null and make the constructor throw
        /// ArgumentNullException. The arguments are passed in constructor order, not field order.
        /// </summary>
        public virtual object Clone()
        {
            return new DefectBuyCondition(
                this.Pre.Clone() as SingleValueCondition
                , this.Main.Clone() as DaysAndPercentCondition
                , this.Un1.Clone() as DayCondition
                , this.Un2.Clone() as SingleValueCondition
                , this.Un3.Clone() as DaysAndPercentCondition
                , this.Un4.Clone() as SingleValueCondition
                , this.Un5.Clone() as SingleValueCondition
                , this.Un6.Clone() as DayCondition
                , this.Un7.Clone() as SingleValueCondition
                , this.Un8.Clone() as SingleValueCondition
                , this.Un9.Clone() as DaysAndValueCondition
                , this.Un10.Clone() as SingleValueCondition
                , this.Un11.Clone() as SingleValueCondition
                , this.Un12.Clone() as SingleValueCondition
                , this.Un13.Clone() as SingleValueCondition
                , this.Un14.Clone() as DayCondition
                , this.Un15.Clone() as PercentCondition
                , this.Un16.Clone() as PercentCondition
                );

        }
    }
}

/*
 * Holds the full condition set for the balance-buy analysis: one preliminary condition, one main
 * condition and twenty unqualifying conditions. The constructor requires all of them to be
 * non-null and no setter replaces any of them afterwards. Each one is exposed through a read-only
 * property. Only the Use flag can be changed later, and it acts on the preliminary and main
 * conditions alone. Name and Type always report the BalanceBuy analysis type. Clone builds a new
 * instance from each member's own Clone result, passing them back through the same constructor so
 * that its null checks run again.
 */
using System;


namespace jp.co.lordario.Dratanor.Analysis
{
    #region class BalanceBuyCondition

    /// <summary>
    /// 残高分析形態を定義します。
    /// </summary>
    [Serializable]
    public class BalanceBuyCondition : IAnalysisCondition, ICloneable
    {
        #region フィールド
        /// <summary>
        /// _pre and _main drive the Use flag. The twenty _un fields are only stored and returned,
        /// each paired by its number with a constructor parameter and an UnN property.
        /// </summary>
        private SingleValueCondition _pre;
        private SingleValueCondition _main;
        private SingleValueCondition _un1;
        private SingleValueCondition _un2;
        private SingleValueCondition _un3;
        private SingleValueCondition _un4;
        private SingleValueCondition _un5;
        private SingleValueCondition _un6;
        /// <summary>
        /// The field is declared as the base type, so code that reads Un7 has to test the runtime
        /// type before it uses members of a specific condition class.
        /// </summary>
        private AnalysisConditionBase _un7; // SingleValueCondition かDaysAndValueCondition
        private DayCondition _un8;
        private SingleValueCondition _un9;
        /// <summary>
        /// Uses the same base-typed pattern as _un7. Clone keeps whatever runtime type Un10.Clone
        /// returns, as long as it is an AnalysisConditionBase.
        /// </summary>
        private AnalysisConditionBase _un10; // SingleValueCondition かDaysAndValueCondition
        private DayCondition _un11;
        private DayCondition _un12;
        private DayCondition _un13;
        private DayCondition _un14;
        private SingleValueCondition _un15;
        private SingleValueCondition _un16;
        private SingleValueCondition _un17;
        private SingleValueCondition _un18;
        private SingleValueCondition _un19;
        private DayCondition _un20;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <see cref="BalanceBuyCondition"/>クラスを初期化します。
        /// </summary>
        public BalanceBuyCondition(
            SingleValueCondition pre, SingleValueCondition main
            , SingleValueCondition un1, SingleValueCondition un2, SingleValueCondition un3, SingleValueCondition un4, SingleValueCondition un5, SingleValueCondition un6
            , AnalysisConditionBase un7, DayCondition un8, SingleValueCondition un9, AnalysisConditionBase un10, DayCondition un11
            , DayCondition un12, DayCondition un13, DayCondition un14
            , SingleValueCondition un15, SingleValueCondition un16, SingleValueCondition un17, SingleValueCondition un18, SingleValueCondition un19, DayCondition un20)
        {

            // Every argument is checked before any field is assigned, so a single null throws
            // ArgumentNullException and no partly filled instance is left behind. The checks run
            // in parameter order, so with both un3 and un9 null the exception names un3.
            if (pre == null) { throw new ArgumentNullException("pre"); }
            if (main == null) { throw new ArgumentNullException("main"); }
            if (un1 == null) { throw new ArgumentNullException("un1"); }
            if (un2 == null) { throw new ArgumentNullException("un2"); }
            if (un3 == null) { throw new ArgumentNullException("un3"); }
            if (un4 == null) { throw new ArgumentNullException("un4"); }
            if (un5 == null) { throw new ArgumentNullException("un5"); }
            if (un6 == null) { throw new ArgumentNullException("un6"); }
            if (un7 == null) { throw new ArgumentNullException("un7"); }
            if (un8 == null) { throw new ArgumentNullException("un8"); }
            if (un9 == null) { throw new ArgumentNullException("un9"); }
            if (un10 == null) { throw new ArgumentNullException("un10"); }
            if (un11 == null) { throw new ArgumentNullException("un11"); }
            if (un12 == null) { throw new ArgumentNullException("un12"); }
            if (un13 == null) { throw new ArgumentNullException("un13"); }
            if (un14 == null) { throw new ArgumentNullException("un14"); }
            if (un15 == null) { throw new ArgumentNullException("un15"); }
            if (un16 == null) { throw new ArgumentNullException("un16"); }
            if (un17 == null) { throw new ArgumentNullException("un17"); }
            if (un18 == null) { throw new ArgumentNullException("un18"); }
            if (un19 == null) { throw new ArgumentNullException("un19"); }
            if (un20 == null) { throw new ArgumentNullException("un20"); }

            // The given references are stored as they are, so the caller's condition objects are
            // shared with this instance and later changes to them, such as their Use flags, show
            // through here. Clone is the way to get a separate set.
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
            _un17 = un17;
            _un18 = un18;
            _un19 = un19;
            _un20 = un20;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 予備条件M10を取得します。
        /// </summary>
        public SingleValueCondition Pre
        {
            get { return _pre; }
        }

        /// <summary>
        /// 本番条件M13を取得します。
        /// </summary>
        public SingleValueCondition Main
        {
            get { return _main; }
        }

        /// <summary>
        /// 不適格条件1a4を取得します。
        /// </summary>
        public SingleValueCondition Un1
        {
            get { return _un1; }
        }

        /// <summary>
        /// 不適格条件1a5を取得します。
        /// </summary>
        public SingleValueCondition Un2
        {
            get { return _un2; }
        }

        /// <summary>
        /// 不適格条件1a6を取得します。
        /// </summary>
        public SingleValueCondition Un3
        {
            get { return _un3; }
        }

        /// <summary>
        /// 不適格条件1a8を取得します。
        /// </summary>
        public SingleValueCondition Un4
        {
            get { return _un4; }
        }

        /// <summary>
        /// 不適格条件1a9を取得します。
        /// </summary>
        public SingleValueCondition Un5
        {
            get { return _un5; }
        }

        /// <summary>
        /// 不適格条件1a10を取得します。
        /// </summary>
        public SingleValueCondition Un6
        {
            get { return _un6; }
        }

        /// <summary>
        /// 不適格条件1a11を取得します。
        /// </summary>
        public AnalysisConditionBase Un7 // SingleValueCondition かDaysAndValueCondition
        {
            // The declared type is AnalysisConditionBase rather than a concrete condition class,
            // so callers receive the base type and cast as needed.
            get { return _un7; }
        }

        /// <summary>
        /// 不適格条件1a12を取得します。
        /// </summary>
        public DayCondition Un8
        {
            get { return _un8; }
        }

        /// <summary>
        /// 不適格条件1c1を取得します。
        /// </summary>
        public SingleValueCondition Un9
        {
            get { return _un9; }
        }

        /// <summary>
        /// 不適格条件1c2を取得します。
        /// </summary>
        public AnalysisConditionBase Un10
        {
            // Like Un7, this returns the base type, and the concrete class depends on what the
            // constructor was given.
            get { return _un10; }
        }

        /// <summary>
        /// 不適格条件1c3を取得します。
        /// </summary>
        public DayCondition Un11
        {
            get { return _un11; }
        }

        /// <summary>
        /// 不適格条件2b1を取得します。
        /// </summary>
        public DayCondition Un12
        {
            get { return _un12; }
        }

        /// <summary>
        /// 不適格条件2b2を取得します。
        /// </summary>
        public DayCondition Un13
        {
            get { return _un13; }
        }

        /// <summary>
        /// 不適格条件2b3を取得します。
        /// </summary>
        public DayCondition Un14
        {
            get { return _un14; }
        }

        /// <summary>
        /// 不適格条件2b5を取得します。
        /// </summary>
        public SingleValueCondition Un15
        {
            get { return _un15; }
        }

        /// <summary>
        /// 不適格条件2b7を取得します。
        /// </summary>
        public SingleValueCondition Un16
        {
            get { return _un16; }
        }

        /// <summary>
        /// 不適格条件2b9を取得します。
        /// </summary>
        public SingleValueCondition Un17
        {
            get { return _un17; }
        }

        /// <summary>
        /// 不適格条件2b10を取得します。
        /// </summary>
        public SingleValueCondition Un18
        {
            get { return _un18; }
        }

        /// <summary>
        /// 不適格条件2b11を取得します。
        /// </summary>
        public SingleValueCondition Un19
        {
            get { return _un19; }
        }

        /// <summary>
        /// 不適格条件2c1を取得します。
        /// </summary>
        public DayCondition Un20
        {
            get { return _un20; }
        }

        /// <summary>
        /// 検出抑止期間を取得します。
        /// </summary>
        public static int QualifiedProphibitSpan
        {
            // Fixed at 30 and static, so it is the same for every instance and can be read without
            // one. DefectBuyCondition returns 40 for its property of the same name.
            get { return 30; }
        }


        /// <summary>
        /// この分析条件を使用するかどうかを取得または設定します。
        /// </summary>
        public bool Use
        {
            // True when either the preliminary or the main condition is enabled. For example,
            // Pre.Use true and Main.Use false still reads as true. The unqualifying conditions'
            // flags play no part here.
            get { return this.Pre.Use || this.Main.Use; }
            // One chained assignment writes the same value to _pre and _main, so after Use = false
            // the getter reads false. The twenty unqualifying conditions keep their own flags
            // untouched.
            set
            {
                // 分析中につき変更できない…はずなので、そのままカマせる。
                this._pre.Use = this._main.Use = value;
            }
        }

        #endregion

        #region IAnalysisConditionメンバ

        /// <summary>
        /// 名称を取得します。
        /// </summary>
        public string Name
        {
            // The display name is looked up from Type, which is always BalanceBuy in this class,
            // so every instance yields the same name.
            get { return AnalysisConditionName.FromType(this.Type); }
        }

        /// <summary>
        /// このクラスの分析タイプを取得します。
        /// </summary>
        public EnumAnalysisType Type
        {
            get { return EnumAnalysisType.BalanceBuy; }
        }

        #endregion

        /// <summary>
        /// ディープコピーを行います。
        /// </summary>
        /// <returns>自身のディープコピー。</returns>
        public object Clone()
        {
            // Each sub-condition is copied with its own Clone and cast back with as. If a Clone
            // returned an object of another type, the cast would give null and the constructor
            // would throw ArgumentNullException for that position. The arguments must follow the
            // constructor's order exactly, because many neighbouring parameters share a type and a
            // swap would still compile.
            return new BalanceBuyCondition(
                Pre.Clone() as SingleValueCondition // 予備条件M10
                , Main.Clone() as SingleValueCondition // 本番条件M13
                , Un1.Clone() as SingleValueCondition// 不適格条件1a4
                , Un2.Clone() as SingleValueCondition// 不適格条件1a5
                , Un3.Clone() as SingleValueCondition// 不適格条件1a6
                , Un4.Clone() as SingleValueCondition// 不適格条件1a8
                , Un5.Clone() as SingleValueCondition// 不適格条件1a9
                , Un6.Clone() as SingleValueCondition // 不適格条件1a10
                , Un7.Clone() as AnalysisConditionBase // SingleValueCondition かDaysAndValueCondition
                , Un8.Clone() as DayCondition // 不適格条件1a12
                , Un9.Clone() as SingleValueCondition // 不適格条件1c1
                , Un10.Clone() as AnalysisConditionBase // SingleValueCondition かDaysAndValueCondition
                , Un11.Clone() as DayCondition // 不適格条件1c3
                , Un12.Clone() as DayCondition // 不適格条件2b1
                , Un13.Clone() as DayCondition // 不適格条件2b2
                , Un14.Clone() as DayCondition// 不適格条件2b3
                , Un15.Clone() as SingleValueCondition// 不適格条件2b5
                , Un16.Clone() as SingleValueCondition// 不適格条件2b7
                , Un17.Clone() as SingleValueCondition// 不適格条件2b9
                , Un18.Clone() as SingleValueCondition// 不適格条件2b10
                , Un19.Clone() as SingleValueCondition// 不適格条件2b11
                , Un20.Clone() as DayCondition// 不適格条件2c1
                );
        }
    }
    #endregion
}

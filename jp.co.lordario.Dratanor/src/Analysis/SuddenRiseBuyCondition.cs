/*
 * Holds the sixteen sub-conditions of one analysis condition, all passed at construction and none
 * allowed to be null. It exposes them through read-only properties, and the references never
 * change after construction. The Use flag spans only some of them: the getter reads main1 and
 * main2, and the setter writes pre, main1 and main2. Clone builds a deep copy by cloning each
 * sub-condition and passing the copies back through the constructor, so the copy goes through the
 * same null checks as a new instance.
 */
using System;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;

using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
    /// <summary>
    /// 急騰買に使う分析条件のクラスを定義する
    /// </summary>
    [Serializable]
    public class SuddenRiseBuyCondition : IAnalysisCondition,ICloneable
    {
        /// <summary>
        /// Set once in the constructor with no setters, so they can't be swapped later; callers can
        /// still change the objects they refer to, for example their Use flags.
        /// </summary>
        private DaysAndPercentCondition _pre;
        private DaysAndPercentCondition _un7;
        private SingleValueCondition _main1;
        private TowValueAndPercentCondition _main2;
        /// <summary>
        /// The [Serializable] attribute on the class only helps when serializing if each of these
        /// field types is serializable as well.
        /// </summary>
        private SingleValueCondition _un1, _un2, _un3, _un4, _un5,
            _un8, _un9, _un12, _un13;
        private DayCondition _un6;
        private DaysAndValueCondition _un10, _un11;
        /// <summary>
        /// 新しいインスタンスを初期化する
        /// </summary>
        /// <param name="pre">一段前提条件</param>
        /// <param name="main1">短期活性度数指標下抜け</param>
        /// <param name="main2">短期騰落分析指標超</param>
        /// <param name="un1">売られ過ぎシグナル(乖離率25日)</param>
        /// <param name="un2">５０点以上(1日前)</param>
        /// <param name="un3">５０点未満(当日)</param>
        /// <param name="un4">６０日線・乖離率以外条件(±-)(1日前)</param>
        /// <param name="un5">下抜け警戒サイン条件(1日前)</param>
        /// <param name="un6">下抜け警戒サイン条件(前日)(押し目)</param>
        /// <param name="un7">短期押し目期間</param>
        /// <param name="un8">短期下抜け警戒(1日前)</param>
        /// <param name="un9">売られ過ぎシグナル(本日)</param>
        /// <param name="un10">一段前期間</param>
        /// <param name="un11">15点以下期間</param>
        /// <param name="un12">下抜け警戒サイン条件(当日)</param>
        /// <param name="un13">下抜け警戒サイン条件(前日)</param>
        public SuddenRiseBuyCondition(DaysAndPercentCondition pre, SingleValueCondition main1,
            TowValueAndPercentCondition main2, SingleValueCondition un1,
            SingleValueCondition un2, SingleValueCondition un3,
            SingleValueCondition un4, SingleValueCondition un5,
            DayCondition un6, DaysAndPercentCondition un7,
            SingleValueCondition un8, SingleValueCondition un9,
            DaysAndValueCondition un10, DaysAndValueCondition un11,
            SingleValueCondition un12, SingleValueCondition un13)
        {
            // Every argument is checked before any field is assigned, so a null argument throws
            // ArgumentNullException naming that parameter and no half-filled instance is created.
            if (pre == null)
            {
                throw new ArgumentNullException("pre");
            }
            if (main1 == null)
            {
                throw new ArgumentNullException("main1");
            }
            if (main2 == null)
            {
                throw new ArgumentNullException("main2");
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
            // Assigned only after every check has passed, so each field of a built instance is
            // non-null.
            _pre = pre;
            _main1 = main1;
            _main2 = main2;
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
        }

        #region IAnalysisCondition メンバ

        /// <summary>
        /// The getter is true when either main condition is in use; pre and the un conditions are
        /// not read. For example, Use = true followed by Main1.Use = false still reads true,
        /// because Main2.Use stays true.
        /// </summary>
        public bool Use
        {
            get
            {
                return _main1.Use || _main2.Use;
            }
            set
            {
                // The chained assignment gives pre, main1 and main2 the same value; none of the
                // un1 to un13 conditions change their own Use flags.
                _pre.Use = _main1.Use = _main2.Use = value;
            }
        }

        /// <summary>
        /// 条件名の取得を行う
        /// </summary>
        public string Name
        {
            get
            {
                // Derived from Type, so the name always maps from EnumAnalysisType.SuddenRiseBuy.
                return AnalysisConditionName.FromType(this.Type);
            }
        }

        /// <summary>
        /// 条件種別の取得を行う
        /// </summary>
        public EnumAnalysisType Type
        {
            get
            {
                // Fixed for this class; Name depends on this value.
                return EnumAnalysisType.SuddenRiseBuy;
            }
        }

        #endregion

        #region プロパティ - 

        /// <summary>
        /// 急騰買一段前条件の取得を行う
        /// </summary>
        public DaysAndPercentCondition Pre
        {
            get { return _pre; }
        }

        /// <summary>
        /// 短期活性度数指標下抜け条件の取得を行う
        /// </summary>
        public SingleValueCondition Main1
        {
            get { return _main1; }
        }

        /// <summary>
        /// 短期騰落分析指標(天底近い)条件の取得を行う
        /// </summary>
        public TowValueAndPercentCondition Main2
        {
            get { return _main2; }
        }

        /// <summary>
        /// 売られ過ぎシグナル(乖離率25日)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un1
        {
            get { return _un1; }
        }

        /// <summary>
        /// ５０点以上(1日前)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un2
        {
            get { return _un2; }
        }

        /// <summary>
        /// ５０点未満(当日)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un3
        {
            get { return _un3; }
        }

        /// <summary>
        /// ６０日線・乖離率以外条件(±-)(1日前)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un4
        {
            get { return _un4; }
        }

        /// <summary>
        /// 下抜け警戒サイン条件(1日前)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un5
        {
            get { return _un5; }
        }

        /// <summary>
        /// 下抜け警戒サイン条件(前日)(押し目)条件の取得を行う
        /// </summary>
        public DayCondition Un6
        {
            get { return _un6; }
        }

        /// <summary>
        /// 短期押し目期間条件の取得を行う
        /// </summary>
        public DaysAndPercentCondition Un7
        {
            get { return _un7; }
        }

        /// <summary>
        /// 短期下抜け警戒(1日前)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un8
        {
            get { return _un8; }
        }

        /// <summary>
        /// 売られ過ぎシグナル(本日)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un9
        {
            get { return _un9; }
        }

        /// <summary>
        /// 一段前期間条件の取得を行う
        /// </summary>
        public DaysAndValueCondition Un10
        {
            get { return _un10; }
        }

        /// <summary>
        /// 15点以下期間条件の取得を行う
        /// </summary>
        public DaysAndValueCondition Un11
        {
            get { return _un11; }
        }

        /// <summary>
        /// 下抜け警戒サイン条件(当日)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un12
        {
            get { return _un12; }
        }

        /// <summary>
        /// 下抜け警戒サイン条件(前日)条件の取得を行う
        /// </summary>
        public SingleValueCondition Un13
        {
            get { return _un13; }
        }
        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// Each sub-condition is cloned through its getter and cast back with `as`. A Clone that
        /// returns a different type gives null there, and the constructor then throws
        /// ArgumentNullException for that slot. The new object's argument order has to match the
        /// constructor's parameter order, because several parameters share a type: a swapped un2
        /// and un3 would compile and silently mix them up.
        /// </summary>
        public object Clone()
        {
            return new SuddenRiseBuyCondition(this.Pre.Clone()as DaysAndPercentCondition,
                this.Main1.Clone() as SingleValueCondition,
                this.Main2.Clone() as TowValueAndPercentCondition,
                this.Un1.Clone() as SingleValueCondition,
                this.Un2.Clone() as SingleValueCondition,
                this.Un3.Clone() as SingleValueCondition,
                this.Un4.Clone() as SingleValueCondition,
                this.Un5.Clone() as SingleValueCondition,
                this.Un6.Clone() as DayCondition,
                this.Un7.Clone() as DaysAndPercentCondition,
                this.Un8.Clone() as SingleValueCondition,
                this.Un9.Clone() as SingleValueCondition,
                this.Un10.Clone() as DaysAndValueCondition,
                this.Un11.Clone() as DaysAndValueCondition,
                this.Un12.Clone() as SingleValueCondition,
                this.Un13.Clone() as SingleValueCondition);
        }

        #endregion
    }
}

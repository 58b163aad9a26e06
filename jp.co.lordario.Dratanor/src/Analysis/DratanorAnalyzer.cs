/*
 * Decides one automated trading signal per bar of a stock series by running a fixed chain of rule
 * analyzers. The constructor builds each analyzer from its own section of a
 * DratanorAnalysisCondition, and all of them share the one AnalysisMode. DoAnalyze walks the chain
 * in a fixed order and returns the first result that is not None: first the unqualified screen for
 * non-index brands, then the two balance buys, sudden-rise buy, defect buy, active buy and reverse
 * buy, then the three sell rules. A balance-buy or defect-buy hit is dropped when the same signal
 * already fired within a configured number of earlier bars; AllowQuaflified finds this by
 * re-running those rules on the past indices. When any rule that compares against the market index
 * is enabled, the Nikkei property must be set before analysis, because its setter is what hands
 * the series to the analyzers that read it.
 */
using System;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Dratanor.Analysis
{
  /// <summary>
  /// 自動売買判定クラス
  /// </summary>
  [Serializable]
  public class DratanorAnalyzer
  {
    #region 定数

    /// <summary>
    /// 自動売買判定を行う必要が最初にあるIndex番地を返します。<br/>
    /// データの数値を判定して、IndexがMIN_START_INDEX=99以上なければ判定を行いません。
    /// </summary>
    public const int MIN_START_INDEX = 99;

    #endregion // 定数

    #region 変数フィールド

    /// <summary>
    /// Buy-side rule analyzers, each created once in the constructor from the matching section of
    /// the condition and the shared mode.
    /// </summary>
    private UnqualifiedAnalyzer _unqualified;
    private SuddenRiseBuyAnalyzer _suddenRiseBuy;
    private DefectBuyAnalyzer _defectBuy;
    private ActiveBuyAnalyzer _activeBuy;
    private ReverseBuyAnalyzer _reverseBuy;
    private BalanceBuyAnalyzer _balanceBuy1;
    private BalanceBuyAnalyzer2 _balanceBuy2;

    /// <summary>
    /// Sell-side rule analyzers, consulted only after every buy rule has returned None.
    /// </summary>
    private SuddenFallSelAnalyzer _suddenFallSel;
    private ReverseSelAnalyzer _reverseSel;
    private DefectSelAnalyzer _defectSel;

    /// <summary>
    /// Kept for the Mode, ConditionName, ConditionKey and Condition properties; the sub-analyzers
    /// receive its sections rather than this object.
    /// </summary>
    private DratanorAnalysisCondition _config;

    /// <summary>
    /// Last value given to the Nikkei property; the setter also copies it into the defect-buy and
    /// both balance-buy analyzers, which are the only analyzers here that read the index series.
    /// </summary>
    private IDratanorStockData _nikkei = null;

    #endregion // 変数フィールド

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="config">自動売買条件</param>
    public DratanorAnalyzer(DratanorAnalysisCondition config)
    {
      // Checked before any sub-analyzer is built, because every constructor call below
      // dereferences config.
      if (config == null)
      {
        throw new ArgumentNullException("config");
      }

      // Every analyzer receives the same config.Mode, so all rules judge prices under one mode.
      _unqualified = new UnqualifiedAnalyzer(config.Unqualified, config.Mode);
      _suddenRiseBuy = new SuddenRiseBuyAnalyzer(config.SuddenRiseBuy, config.Mode);
      _defectBuy = new DefectBuyAnalyzer(config.DefectBuy, config.Mode);
      _activeBuy = new ActiveBuyAnalyzer(config.ActiveBuy, config.Mode);
      _reverseBuy = new ReverseBuyAnalyzer(config.ReverseBuy, config.Mode);
      _suddenFallSel = new SuddenFallSelAnalyzer(config.SuddenFallSel, config.Mode);
      _reverseSel = new ReverseSelAnalyzer(config.ReverseSel, config.Mode);
      _defectSel = new DefectSelAnalyzer(config.DefectSel, config.Mode);
      _balanceBuy1 = new BalanceBuyAnalyzer(config.BalanceBuy1, config.Mode);
      _balanceBuy2 = new BalanceBuyAnalyzer2(config.BalanceBuy2, config.Mode);

      _config = config;
    }

    #endregion // コンストラクタ

    #region メソッド

    /// <summary>
    /// Zizai分析を行うためのデータ配列を作成する。
    /// </summary>
    /// <param name="src">分析するデータ</param>
    /// <returns>Zizai分析を行うためのデータ配列</returns>
    public DratanorAnalizedData CreateAnalizedData( IDratanorStockData src )
    {
      return new DratanorAnalizedData( src, this );
    }

    /// <summary>
    /// 分析を行います。
    /// </summary>
    /// <param name="dratanorData">分析するデータ</param>
    /// <param name="index">分析するblank拡張インデックス</param>
    /// <returns>分析結果</returns>
    private EnumAnalysisType DoBalanceBuyAnalyze( IDratanorStockData dratanorData, int index, bool useRestrict )
    {
      // Runs the two balance-buy rules in order and applies the repeat-suppression window only
      // when useRestrict is true; AllowQuaflified calls this with false for past bars. The
      // unqualified screen is repeated here because those past-bar calls do not pass through
      // DoAnalyze.
      EnumAnalysisType result = EnumAnalysisType.None;

      if( !dratanorData.StockData.Brand.IsIndex )
      {
        result = _unqualified.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }
      }

        // The first balance rule has priority: a BalanceBuy hit is returned, or cleared to None,
        // without consulting the second rule, while any other result from it is overwritten by the
        // second rule's result.
        result = _balanceBuy1.DoAnalyze( dratanorData, index );

      if( result == EnumAnalysisType.BalanceBuy )
      {
        // Both balance variants share one suppression span and one combined type, so a hit of
        // either kind is blocked if either kind fired within the span; with a span of 5 at index
        // 150, a BalanceBuy2 found at 147 turns today's BalanceBuy into None.
        if( useRestrict && !AllowQuaflified( dratanorData, index, BalanceBuyCondition.QualifiedProphibitSpan,
            EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2 ) )
        {
          result = EnumAnalysisType.None;
        }

        return result;
      }

        // Reached only when the first rule did not return BalanceBuy.
        result = _balanceBuy2.DoAnalyze( dratanorData, index );

      if( result == EnumAnalysisType.BalanceBuy2 )
      {
        if( useRestrict
            && !AllowQuaflified( dratanorData, index, BalanceBuyCondition.QualifiedProphibitSpan, EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2 ) )
        {
          result = EnumAnalysisType.None;
        }

        return result;
      }

      // Whatever the second rule returned other than BalanceBuy2 passes through unchanged.
      return result;
    }

    private bool AllowQuaflified( IDratanorStockData dratanorData, int index, int prophibitSpan, EnumAnalysisType type )
    {
      // Only defect-buy and balance-buy types are subject to suppression; a type sharing no flag
      // with them is allowed without scanning.
      if( ( type & ( EnumAnalysisType.DefectBuy | EnumAnalysisType.BalanceBuy | EnumAnalysisType.BalanceBuy2 ) ) == EnumAnalysisType.None )
      {
        return true;
      }

      // The window covers the prophibitSpan bars before index, excluding index itself, clipped at
      // the start of the series: span 10 at index 105 scans 95 to 104, while span 10 at index 4
      // scans 0 to 3.
      int start = index - prophibitSpan;
      if( start < 0 ) { start = 0; }

      // An exact DefectBuy request replays the defect-buy rule; any other accepted type, including
      // the combined balance flags, replays the balance-buy chain.
      if( type == EnumAnalysisType.DefectBuy )
      {
        for( int i = start; i < index; i++ )
        {
          // useRestrict is false so each past bar is judged without its own suppression window;
          // passing true would make every past bar scan its own history again, recursively.
          EnumAnalysisType ret = this.DoDefectBuy( dratanorData, i, false );

          // A single earlier result sharing any flag with the requested type is enough to block
          // the current signal.
          if( ( ret & type ) > 0 ) { return false; }
        }
      }
      else
      {
        for( int i = start; i < index; i++ )
        {
          EnumAnalysisType ret = this.DoBalanceBuyAnalyze( dratanorData, i, false );

          if( ( ret & type ) > 0 ) { return false; }
        }
      }

      return true;
    }

    private EnumAnalysisType DoDefectBuy( IDratanorStockData dratanorData, int index, bool useRestrict )
    {
      // Same shape as the balance-buy helper but with one rule; AllowQuaflified replays it with
      // useRestrict false for past bars.
      EnumAnalysisType result = EnumAnalysisType.None;

      if( !dratanorData.StockData.Brand.IsIndex )
      {
        result = _unqualified.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }
      }

        result = _defectBuy.DoAnalyze( dratanorData, index );

      if( result == EnumAnalysisType.DefectBuy )
      {
        // A DefectBuy hit becomes None if the defect-buy rule also fired within
        // DefectBuyCondition.QualifiedProphibitSpan earlier bars.
        if( useRestrict
            && !AllowQuaflified( dratanorData, index, DefectBuyCondition.QualifiedProphibitSpan, EnumAnalysisType.DefectBuy ) )
        {
          result = EnumAnalysisType.None;
        }

        return result;
      }

      return result;
    }

    /// <summary>
    /// 分析を行います。
    /// </summary>
    /// <param name="dratanorData">分析するデータ</param>
    /// <param name="index">分析するblank拡張インデックス</param>
    /// <returns>分析結果</returns>
    public EnumAnalysisType DoAnalyze( IDratanorStockData dratanorData, int index )
    {
      // When a call below throws, result is still None, because each earlier step either returned
      // or left it None; the catch therefore yields None.
      EnumAnalysisType result = EnumAnalysisType.None;

      try
      {
        // Bars before MIN_START_INDEX are never judged: index 98 gives None while 99 runs the
        // chain.
        if( index < MIN_START_INDEX ) { return result; }

        // Index brands skip the unqualified screen; for other brands a non-None screen result is
        // the final answer and no buy or sell rule runs.
        if( !dratanorData.StockData.Brand.IsIndex )
        {
          result = _unqualified.DoAnalyze( dratanorData, index );

          if( result != EnumAnalysisType.None ) { return result; }
        }

        // The order below is the priority: an earlier rule's hit hides any later one, so balance
        // buys outrank the sudden-rise buy and every buy rule outranks the sell rules.
        result = DoBalanceBuyAnalyze( dratanorData, index, true );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _suddenRiseBuy.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }

        result = DoDefectBuy( dratanorData, index, true );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _activeBuy.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _reverseBuy.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _suddenFallSel.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _reverseSel.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }

        result = _defectSel.DoAnalyze( dratanorData, index );

        if( result != EnumAnalysisType.None ) { return result; }
      }
      catch
      {
      }

      return result;
    }

    /// <summary>
    /// 分析を行います。
    /// </summary>
    /// <param name="dratanorData">分析するデータ</param>
    /// <param name="marketDate">分析する日付</param>
    /// <returns>分析結果</returns>
    public EnumAnalysisType DoAnalyze( IDratanorStockData dratanorData, DateTime marketDate )
    {
      // A null dratanorData is sent to index 0, which is below MIN_START_INDEX, so the answer is None
      // rather than an exception.
      if( dratanorData == null ) { return this.DoAnalyze( dratanorData, 0 ); }

      // IndexOf gives a negative position when the date is not in the series.
      int index = dratanorData.StockData.IndexOf( marketDate, true );
      if( index < 0 )
      {
        // Unlike failures inside the index overload, this exception is raised outside its catch
        // and reaches the caller.
        throw new ArgumentOutOfRangeException(
          "marketDate",
          marketDate,
          "指定された日付は存在しません。" );
      }

      return this.DoAnalyze( dratanorData, index );
    }

    #endregion // メソッド

    #region プロパティ

    /// <summary>
    /// 呼値の種類を取得する。
    /// </summary>
    public AnalysisMode Mode { get { return _config.Mode; } }

    /// <summary>
    /// 条件名を取得する。
    /// </summary>
    public string ConditionName { get { return _config.ConditionName; } set { _config.ConditionName = value; } }

    /// <summary>
    /// 条件の比較に使用するハッシュキーを返す。
    /// </summary>
    public byte[] ConditionKey { get { return _config.HashValue; } }

    /// <summary>
    /// 離脱判定に使用する日経平均のZizaiStockDataを取得または設定する。
    /// </summary>
    public IDratanorStockData Nikkei
    {
      get { return _nikkei; }
      set
      {
        _nikkei = value;
        // The series reaches the defect-buy and both balance-buy analyzers only through this
        // setter, so assigning it later affects only calls made after the assignment.
        _defectBuy.Nikkei = _balanceBuy1.Nikkei = _balanceBuy2.Nikkei = value;
      }
    }

    /// <summary>
    /// 自動売買条件設定クラスを取得する。
    /// </summary>
    public DratanorAnalysisCondition Condition
    {
      // Returns the stored condition object itself, the same one the ConditionName setter writes
      // to.
      get { return _config; }
    }

    #endregion // プロパティ

    #region ネストしたクラスの定義

    /// <summary>
    /// Flags a stock as unqualified when any enabled price, fluctuation, volume or minimum-price
    /// test matches; DoAnalyze runs it first for non-index brands and returns its result when not
    /// None.
    /// </summary>
    [Serializable]
    internal class UnqualifiedAnalyzer : DratanorAnalyzerBase
    {
      private UnqualifiedCondition _config;

      public UnqualifiedAnalyzer( UnqualifiedCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      /// <summary>
      /// No precondition: the screen always goes on to its main tests.
      /// </summary>
      protected override bool AnalyzePre( IDratanorStockData data, int index ) { return true; }
      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        // The tests are ORed with short-circuiting, so later tests are not evaluated once one
        // matches.
        return VerifyPriceCondition( data, index )
            || VerifyFluctuationCondition( data, index )
            || VerifyVolumeCondition( data, index )
            || VerifyMinimumPriceCondition( data, index );
      }

      /// <summary>
      /// The screen has no exemption tests of its own.
      /// </summary>
      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        return false;
      }

      private bool VerifyPriceCondition( IDratanorStockData data, int index )
      {
        if( this._config.PriceCondition.Use )
        {
          // The window is Span+1 bars including index, clipped at 0; Span 20 at index 120 counts
          // bars 100 to 120.
          int start = index - this._config.PriceCondition.Span;

          if( start < 0 ) { start = 0; }

          int noTradeCount = 0, tradeCount = 0;

          for( int i = start; i <= index; i++ )
          {
            if( data.StockData[i].Traded ) { tradeCount++; }
            else { noTradeCount++; }
          }

          // Thin trading flags the stock: with NoneTradeDays 5, five untraded bars match, and a
          // window with at most one traded bar matches whatever the threshold.
          return noTradeCount >= this._config.PriceCondition.NoneTradeDays || tradeCount <= 1;
        }

        return false;
      }

      private bool VerifyFluctuationCondition( IDratanorStockData data, int index )
      {
        bool result = false;

        if( this._config.FluctuationCondition.Use )
        {
          HighLowValue hv = StockPriceHighLowLine.GetHighLow( data.StockData, index, this._config.FluctuationCondition.Span, true );
          double fluct = StockPriceHighLowLine.GetHighLowFluctuation( hv );

          // A high-low range over Span bars narrower than Fluctuaion flags the stock.
          result = fluct < this._config.FluctuationCondition.Fluctuaion;
        }

        return result;
      }

      private bool VerifyVolumeCondition( IDratanorStockData data, int index )
      {
        bool result = false;

        if( this._config.VolumeCondition.Use )
        {
          double vol = VolumeMoveAverage.GetAverage( data.StockData, index, this._config.VolumeCondition.Span );

          // VolumeAverage is scaled by 10,000, so a setting of 3 flags an average volume below
          // 30,000.
          result = vol < this._config.VolumeCondition.VolumeAverage * 10000;
        }

        return result;
      }


      private bool VerifyMinimumPriceCondition( IDratanorStockData data, int index )
      {
        // index > 0 guards the previous-bar read; a close at or below MinPrice on the previous bar
        // or this bar flags the stock, so MinPrice 100 with closes 105 then 100 matches.
        return this._config.MinPriceCondition.Use
            && index > 0
            && ( data.StockData[index - 1].ClosePrice <= this._config.MinPriceCondition.MinPrice
             || data.StockData[index].ClosePrice <= this._config.MinPriceCondition.MinPrice );
      }

      protected override bool UseThisCondition()
      {
        return _config.Use;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.Unqualified;
      }
    }

    /// <summary>
    /// Sudden-rise buy rule: a close near the recent high plus a large day-over-day gain, subject
    /// to thirteen optional disqualifying tests.
    /// </summary>
    [Serializable]
    private class SuddenRiseBuyAnalyzer : DratanorAnalyzerBase
    {
      private SuddenRiseBuyCondition _config;

      public SuddenRiseBuyAnalyzer( SuddenRiseBuyCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        if( this._config.Pre.Use )
        {
          if( index > 0 )
          {
            // With a Days-bar high of 1,000 and Percent 0.05, the close must be at least 950; at
            // index 0 this precondition returns false.
            HighLowValue hv = StockPriceHighLowLine.GetHighLow( data.StockData, index, _config.Pre.Days, true );

            return ( data.StockData[index].ClosePrice >= hv.High * ( 1 - _config.Pre.Percent ) );
          }
          else
          {
            return false;
          }
        }
        else
        {
          return true;
        }
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        // Starts true so the main check passes when neither main test is enabled.
        bool result = true;
        if( _config.Main1.Use )
        {
          result = data.StockData.GetClosePriceBeforeRate( index ) >= _config.Main1.Value;

          // Main1 alone is sufficient; when it fails and Main2 is disabled, its false result
          // stands.
          if( result ) return result;
        }

        if( _config.Main2.Use )
        {
          // Main2 replaces any Main1 failure: the previous close must clear both Value1 and
          // Value2, in effect the larger of the two, and the gain rate must reach Percent.
          result = data.StockData[index - 1].ClosePrice >= _config.Main2.Value1
                && data.StockData[index - 1].ClosePrice >= _config.Main2.Value2
                && data.StockData.GetClosePriceBeforeRate( index ) >= _config.Main2.Percent;
        }

        return result;
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        // Each enabled test is checked in order and the first match returns true; several read the
        // previous bar, so index must be at least 1, and Un7 reads Un7.Days bars back.
        SuddenRiseBuyCondition cnd = _config;

        // 解除対象：前日比
        if( cnd.Un1.Use && data.StockData.GetClosePriceBeforeRate( index ) >= cnd.Un1.Value )
        {
          return true;
        }

        // 解除対象：高安始点の買い推移過多
        if( cnd.Un2.Use && ( data.SHighLow ).GetBriskFrequency( index - 1 ) >= cnd.Un2.Value )
        {
          return true;
        }

        // 解除対象：始点変換線の買い推移過多
        if( cnd.Un3.Use && ( data.MHighLow ).GetBriskFrequency( index - 1 ) >= cnd.Un3.Value )
        {
          return true;
        }

        // Un4 and Un5 trip when the MLine or SLine average stands too far above LLine; with Value
        // 0.1 and an LLine average of 500, the trigger is 550 or more.
        if( cnd.Un4.Use && ( data.MLine ).Ave[index] >= data.LLine.Ave[index] * ( 1 + cnd.Un4.Value ) )
        {
          return true;
        }

        if( cnd.Un5.Use && ( data.SLine ).Ave[index] >= data.LLine.Ave[index] * ( 1 + cnd.Un5.Value ) )
        {
          return true;
        }

        // Disqualifies when MLine has been rising for at least Un6.Days bars.
        if( cnd.Un6.Use )
        {
          MLinePoint mp = ( data.MLine )[index];

          if( mp.Trend == EnumTrend.PlusTrend )
          {
            if( ( data.MLine )[index].Span.Days >= cnd.Un6.Days )
            {
              return true;
            }
          }
        }

        // The recent low fell by Percent against the low Un7.Days bars back: with 0.05 and an
        // earlier low of 800, this trips at 760 or below.
        if( cnd.Un7.Use && ( data.NearHighLow )[index - 1].Low <= ( data.NearHighLow )[index - cnd.Un7.Days].Low * ( 1 - cnd.Un7.Percent ) )
        {
          return true;
        }

        // The previous close sits below the MLine average by Value and also at or below the LLine
        // average.
        if( cnd.Un8.Use
          && data.StockData[index - 1].ClosePrice <= ( data.MLine ).Ave[index - 1] * ( 1 - cnd.Un8.Value )
          && data.StockData[index - 1].ClosePrice <= ( data.LLine ).Ave[index - 1] )
        {
          return true;
        }

        if( cnd.Un9.Use
          && data.SLine.Ave[index] <= data.MLine.Ave[index] * ( 1 - cnd.Un9.Value ) )
        {
          return true;
        }

        // Average volume over Un10.Days ending at the previous bar is compared with Value
        // unscaled, unlike Un12 below, which multiplies by 10,000.
        if( cnd.Un10.Use
                    && VolumeMoveAverage.GetAverage( data.StockData, index - 1, cnd.Un10.Days ) <= cnd.Un10.Value )
        {
          return true;
        }

        // Today's volume must beat Value times the prior average; with Value 1.5 and an average of
        // 20,000, a volume of 30,000 or less disqualifies.
        if( cnd.Un11.Use
            && data.StockData[index].Volume
            <= VolumeMoveAverage.GetAverage( data.StockData, index - 1, cnd.Un11.Days ) * cnd.Un11.Value )
        {
          return true;
        }

        if( cnd.Un12.Use && data.StockData[index].Volume <= cnd.Un12.Value * 10000 )
        {
          return true;
        }

        if( cnd.Un13.Use && data.StockData[index - 1].ClosePrice >= data.MLine.Ave[index - 1] * ( 1 + cnd.Un13.Value ) )
        {
          return true;
        }

        return false;
      }

      protected override bool UseThisCondition()
      {
        return this._config.Use;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.SuddenRiseBuy;
      }
    }

    /// <summary>
    /// Defect buy rule: a breakout above the recent high after a momentum drop, subject to sixteen
    /// disqualifying tests, two of which read the Nikkei series set through
    /// DratanorAnalyzer.Nikkei.
    /// </summary>
    [Serializable]
    internal class DefectBuyAnalyzer : DratanorAnalyzerBase
    {
      private DefectBuyCondition _config;

      public DefectBuyAnalyzer( DefectBuyCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        // Either the previous bar or the bar ten back must show an MBrisk reduction value at or
        // below -Pre.Value.
        return ( !this._config.Pre.Use
            || data.MBrisk.GetReduceValue( index - 1 ) <= -this._config.Pre.Value
            || data.MBrisk.GetReduceValue( index - 10 ) <= -this._config.Pre.Value );
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        if( this._config.Main.Use )
        {
          HighLowValue hv = StockPriceHighLowLine.GetHighLow(
              data.StockData, index - 1, this._config.Main.Days, true );

          // Breakout over the Days bars ending at the previous bar: with a high of 1,000 and
          // Percent 0.02, the close must be 1,020 or more.
          return data.StockData[index].ClosePrice >= hv.High * ( 1 + this._config.Main.Percent );
        }
        else { return true; }
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        DefectBuyCondition cnd = _config;

        if( cnd.Un1.Use )
        {
          MLinePoint p = ( data.LLine )[index];

          if( p.Trend == EnumTrend.PlusTrend
              && ( data.LLine )[index].Span.Days >= cnd.Un1.Days )
          {
            return true;
          }
        }

        // Reads the LMData value forty bars before index.
        if( cnd.Un2.Use && ( data.LMData )[index - 40] >= cnd.Un2.Value )
        {
          return true;
        }

        if( cnd.Un3.Use
            && ( data.NearHighLow )[index - 1].Low <= ( data.NearHighLow )[index - cnd.Un3.Days].Low
            * ( 1 - cnd.Un3.Percent ) )
        {
          return true;
        }

        // Un4 here and Un8 below bound the day-over-day rate from both sides: with Un4 0.02 and
        // Un8 0.10, only rates from 0.02 up to but not including 0.10 survive.
        if( cnd.Un4.Use && data.StockData.GetClosePriceBeforeRate( index ) < cnd.Un4.Value ) { return true; }

        if( cnd.Un5.Use && ( data.MBrisk )[index] >= cnd.Un5.Value ) { return true; }

        if( cnd.Un6.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.PlusTrend
            && ( data.MLine )[index].Span.Days >= cnd.Un6.Days )
          {
            return true;
          }
        }

        if( cnd.Un7.Use
            && data.StockData[index - 1].ClosePrice >= ( data.LLine ).Ave[index - 1] * ( 1 + cnd.Un7.Value ) )
        {
          return true;
        }

        if( cnd.Un8.Use && data.StockData.GetClosePriceBeforeRate( index ) >= cnd.Un8.Value )
        {
          return true;
        }

        if( cnd.Un9.Use
            && data.StockData[index].Volume
            <= VolumeMoveAverage.GetAverage( data.StockData, index - 1, cnd.Un9.Days ) * cnd.Un9.Value )
        {
          return true;
        }

        // Turnover, volume times close, below Value scaled by 10,000 disqualifies.
        if( cnd.Un10.Use && data.StockData[index].Volume * data.StockData[index].ClosePrice
            < cnd.Un10.Value * 10000 )
        {
          return true;
        }

        if( cnd.Un11.Use && data.MBrisk[index - 1] >= _config.Un11.Value )
        {
          return true;
        }

        if( cnd.Un12.Use )
        {
          MLinePoint p = ( data.MLine )[index - 1];

          if( p.RiseNFallFreq >= _config.Un12.Value )
          {
            return true;
          }
        }

        if( cnd.Un13.Use
            && data.StockData[index].ClosePrice <= data.StockData[index].HighPrice * ( 1 - cnd.Un13.Value ) )
        {
          return true;
        }

        // The converse of Un6: disqualifies unless MLine has been rising for at least Un14.Days
        // bars.
        if( cnd.Un14.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend != EnumTrend.PlusTrend || ( data.MLine )[index].Span.Days < _config.Un14.Days )
          {
            return true;
          }
        }

        // Shared by Un15 and Un16 so the Nikkei position can be reused; -1 means not yet resolved.
        int NikkeiIdx = -1;

        if( cnd.Un15.Use )
        {
          // When reached through DratanorAnalyzer.DoAnalyze, this exception cannot escape, because
          // the catch there absorbs it.
          if( null == this.Nikkei ) { throw new InvalidOperationException( "離脱買い条件で日経平均データが設定されていません。" ); }

          // Tries the same position first, on the assumption that the two series are aligned, and
          // falls back to a date lookup only when the dates differ.
          NikkeiIdx = index;

          if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[NikkeiIdx].MarketDate )
          {
            NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
          }

          // A not-found (negative) position and position 0 both skip the test.
          if( NikkeiIdx > 0 )
          {
            // The base is the larger of the two LMData averages; a Nikkei close of 27,000 against
            // a base of 30,000 gives -0.1, which trips a Percent of -0.05.
            double baseVal = Nikkei.LMData.Data1.Ave[NikkeiIdx] > Nikkei.LMData.Data2.Ave[NikkeiIdx] ? Nikkei.LMData.Data1.Ave[NikkeiIdx] : Nikkei.LMData.Data2.Ave[NikkeiIdx];

            if( Nikkei.StockData[NikkeiIdx].ClosePrice / baseVal - 1 <= _config.Un15.Percent )
            {
              return true;
            }
          }
        }

        if( cnd.Un16.Use )
        {
          // Reuses the position Un15 found when that test ran; otherwise it resolves the position
          // the same way.
          if( NikkeiIdx < 0 ) { NikkeiIdx = index; }

          if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[index].MarketDate )
          {
            NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
          }

          if( ( NikkeiIdx > 0 ) && ( this.Nikkei.SLine.Ave.GetDissociateFrequency( NikkeiIdx ) < cnd.Un16.Percent ) )
          {
            return true;
          }
        }

        return false;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.DefectBuy;
      }

      protected override bool UseThisCondition() { return this._config.Use; }
    }

    /// <summary>
    /// Active buy rule: a close well below the recent low, combined with a falling MLine.
    /// </summary>
    [Serializable]
    internal class ActiveBuyAnalyzer : DratanorAnalyzerBase
    {
      private ActiveBuyCondition _config;

      public ActiveBuyAnalyzer( ActiveBuyCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        // With a previous near low of 1,000 and Pre.Value 0.05, the close must be 950 or less.
        return ( !_config.Pre.Use
            || data.StockData[index].ClosePrice <= data.NearHighLow[index - 1].Low * ( 1 - _config.Pre.Value )
            );
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        // A disabled main test takes a neutral value: m1 becomes CombineM1M2 (true under AND,
        // false under OR) and m2 copies m1, so with both tests disabled the result equals
        // CombineM1M2.
        bool m1 = true;
        bool m2 = true;

        if( this._config.Main1.Use )
        {
          m1 = ( data.MLine )[index].RiseNFallFreq <= -_config.Main1.Value;
        }
        else
        {
          m1 = _config.CombineM1M2;
        }

        if( this._config.Main2.Use )
        {
          m2 = ( data.MLine ).Ave.GetDissociateFrequency( index ) <= -_config.Main2.Value1
            && ( data.LLine ).Ave.GetDissociateFrequency( index ) <= -_config.Main2.Value2;
        }
        else
        {
          m2 = m1;
        }

        return _config.CombineM1M2 ? ( m1 && m2 ) : ( m1 || m2 );
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        ActiveBuyCondition cnd = _config;

        // Un1 here and Un7 below bracket the drop: with Un1 0.03 and Un7 0.10, only a day-over-day
        // rate above -0.10 and at or below -0.03 survives.
        if( cnd.Un1.Use && data.StockData.GetClosePriceBeforeRate( index ) > -cnd.Un1.Value )
        {
          return true;
        }

        // Disqualifies a falling SLine that has fallen for fewer than Un2.Days bars.
        if( cnd.Un2.Use )
        {
          MLinePoint p = ( data.SLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.SLine )[index].Span.Days < cnd.Un2.Days )
          {
            return true;
          }
        }

        // Un3 through Un6 apply the same test with their own Days and Value: a recent MLine
        // downturn that has not yet diverged by at least Value.
        if( cnd.Un3.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.MLine )[index].Span.Days < cnd.Un3.Days
            && ( data.MLine ).Ave.GetDissociateFrequency( index ) >= -cnd.Un3.Value )
          {
            return true;
          }
        }

        if( cnd.Un4.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.MLine )[index].Span.Days < cnd.Un4.Days
            && ( data.MLine ).Ave.GetDissociateFrequency( index ) >= -cnd.Un4.Value )
          {
            return true;
          }
        }

        if( cnd.Un5.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.MLine )[index].Span.Days < cnd.Un5.Days
            && ( data.MLine ).Ave.GetDissociateFrequency( index ) >= -cnd.Un5.Value )
          {
            return true;
          }
        }

        if( cnd.Un6.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.MLine )[index].Span.Days < cnd.Un6.Days
            && ( data.MLine ).Ave.GetDissociateFrequency( index ) >= -cnd.Un6.Value )
          {
            return true;
          }
        }

        if( cnd.Un7.Use && data.StockData.GetClosePriceBeforeRate( index ) <= -cnd.Un7.Value )
        {
          return true;
        }

        return false;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.ActiveBuy;
      }

      protected override bool UseThisCondition() { return this._config.Use; }
    }

    /// <summary>
    /// Reverse buy rule: a bounce off the recent low after a long MLine decline.
    /// </summary>
    [Serializable]
    private class ReverseBuyAnalyzer : DratanorAnalyzerBase
    {
      private ReverseBuyCondition _config;

      public ReverseBuyAnalyzer( ReverseBuyCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        bool result = true;

        if( this._config.Pre.Use )
        {
          try
          {
            // The catch turns any failure while reading the near low into a failed precondition.
            result = data.StockData[index].ClosePrice
              >= ( data.NearHighLow )[index - 1].Low * ( 1 + _config.Pre.Value );
          }
          catch
          {
            result = false;
          }
        }

        return result;
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        bool result = true;

        if( this._config.Main.Use )
        {
          try
          {
            MLinePoint p = ( data.MLine )[index];

            // MLine must have been falling for at least Days bars, with RiseNFallFreq at or below
            // -Value.
            result = p.Trend == EnumTrend.MinusTrend
              && ( data.MLine )[index].Span.Days >= this._config.Main.Days
              && ( data.MLine )[index].RiseNFallFreq <= -_config.Main.Value;
          }
          catch
          {
            result = false;
          }
        }

        return result;
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        ReverseBuyCondition cnd = this._config;

        if( cnd.Un1.Use && data.StockData.GetClosePriceBeforeRate( index ) < cnd.Un1.Value ) { return true; }

        // No new high: a close not above the Days-bar high up to the previous bar disqualifies.
        if( cnd.Un2.Use
            && data.StockData[index].ClosePrice
            <= StockPriceHighLowLine.GetHighLow( data.StockData, index - 1, cnd.Un2.Days, true ).High )
        {
          return true;
        }

        // Pre and Un3 form a band above the near low: with Pre.Value 0.03, Un3.Value 0.10 and a
        // low of 1,000, closes from 1,030 up to but not including 1,100 survive.
        if( cnd.Un3.Use
            && data.StockData[index].ClosePrice
            >= ( data.NearHighLow )[index - 1].Low * ( 1 + cnd.Un3.Value ) )
        {
          return true;
        }

        if( cnd.Un4.Use
            && data.StockData[index - 1].ClosePrice
            >= ( data.NearHighLow )[index - 1].Low * ( 1 + cnd.Un4.Value ) )
        {
          return true;
        }

        // Low too recent: with Days 5 at index 200, a low index of 196 or later disqualifies.
        if( cnd.Un5.Use
            && ( data.NearHighLow ).GetIndex( index ).LowIndex >= index - ( cnd.Un5.Days - 1 ) )
        {
          return true;
        }

        // Low too old: with Days 10 and a low at 190, index 199 and later disqualify.
        if( cnd.Un6.Use
            && index >= ( data.NearHighLow ).GetIndex( index ).LowIndex + ( cnd.Un6.Days - 1 ) )
        {
          return true;
        }

        if( cnd.Un7.Use )
        {
          MLinePoint p = ( data.SLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
              && ( data.SLine )[index].Span.Days < cnd.Un7.Days )
          {
            return true;
          }
        }

        return false;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.ReverseBuy;
      }

      protected override bool UseThisCondition() { return this._config.Use; }
    }

    #region Sellを行うZizaiAnalyzer

    /// <summary>
    /// Sudden-fall sell rule: a close well below the recent high, together with a strong MHighLow
    /// brisk frequency.
    /// </summary>
    [Serializable]
    private class SuddenFallSelAnalyzer : DratanorAnalyzerBase
    {
      private SuddenFallSelCondition _config;

      public SuddenFallSelAnalyzer( SuddenFallSelCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        // With a previous near high of 1,000 and Pre.Value 0.03, the close must be 970 or less.
        return !_config.Pre.Use
            || data.StockData[index].ClosePrice
              <= data.NearHighLow[index - 1].High * ( 1 - _config.Pre.Value );
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        return ( !this._config.Main.Use
            || ( data.MHighLow ).GetBriskFrequency( index ) >= this._config.Main.Value );
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        SuddenFallSelCondition cnd = _config;

        // 解除対象：前日比
        if( cnd.Un1.Use && data.StockData.GetClosePriceBeforeRate( index ) > -cnd.Un1.Value ) { return true; }

        // Two-bar change: a close of 1,050 against 1,000 two bars back gives 0.05, which
        // disqualifies when Value is below that.
        if( cnd.Un2.Use
            && data.StockData[index].ClosePrice / data.StockData[index - 2].ClosePrice - 1
                > cnd.Un2.Value )
        {
          return true;
        }

        // Pre and Un3 bracket the fall from the near high: with Pre 0.03, Un3 0.10 and a high of
        // 1,000, closes above 900 and at most 970 survive.
        if( cnd.Un3.Use
            && data.StockData[index].ClosePrice <= ( data.NearHighLow )[index - 1].High * ( 1 - cnd.Un3.Value ) )
        {
          return true;
        }

        if( cnd.Un4.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.PlusTrend
            && ( data.MLine )[index].Span.Days < cnd.Un4.Days )
          {
            return true;
          }
        }

        return false;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.SuddenFallSel;
      }

      protected override bool UseThisCondition() { return this._config.Use; }
    }

    /// <summary>
    /// Reverse sell rule, the mirror of the reverse buy: a turn down from the recent high after a
    /// long MLine rise.
    /// </summary>
    [Serializable]
    private class ReverseSelAnalyzer : DratanorAnalyzerBase
    {
      private ReverseSelCondition _config;

      public ReverseSelAnalyzer( ReverseSelCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        return !_config.Pre.Use
            || data.StockData[index].ClosePrice
              <= data.NearHighLow[index - 1].High * ( 1 - _config.Pre.Value );
      }

      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        bool result = true;

        if( this._config.Main.Use )
        {
          try
          {
            MLinePoint p = ( data.MLine )[index];

            // MLine must have been rising for at least Days bars, with RiseNFallFreq at or above
            // Value; any failure reading it counts as false.
            result = p.Trend == EnumTrend.PlusTrend
                  && ( data.MLine )[index].Span.Days >= this._config.Main.Days
                  && ( data.MLine )[index].RiseNFallFreq >= _config.Main.Value;
          }
          catch
          {
            result = false;
          }
        }

        return result;
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        ReverseSelCondition cnd = _config;

        if( cnd.Un1.Use && data.StockData.GetClosePriceBeforeRate( index ) > -cnd.Un1.Value ) { return true; }

        // No new low: a close not below the Days-bar low up to the previous bar disqualifies.
        if( cnd.Un2.Use
            && data.StockData[index].ClosePrice
            >= StockPriceHighLowLine.GetHighLow( data.StockData, index - 1, cnd.Un2.Days, true ).Low )
        {
          return true;
        }

        if( cnd.Un3.Use
            && data.StockData[index].ClosePrice
            <= ( data.NearHighLow )[index - 1].High * ( 1 - cnd.Un3.Value ) )
        {
          return true;
        }

        if( cnd.Un4.Use
            && data.StockData[index - 1].ClosePrice
            <= ( data.NearHighLow )[index - 1].High * ( 1 - cnd.Un4.Value ) )
        {
          return true;
        }

        // Un5 and Un6 judge the near-high index the way the reverse buy judges the low index: a
        // high that is too recent or too old disqualifies.
        if( cnd.Un5.Use
            && ( data.NearHighLow ).GetIndex( index ).HighIndex >= index - ( cnd.Un5.Days - 1 ) )
        {
          return true;
        }

        if( cnd.Un6.Use
            && index >= ( data.NearHighLow ).GetIndex( index ).HighIndex + ( cnd.Un6.Days - 1 ) )
        {
          return true;
        }

        if( cnd.Un7.Use )
        {
          MLinePoint p = ( data.SLine )[index];

          if( p.Trend == EnumTrend.PlusTrend
              && ( data.SLine )[index].Span.Days < cnd.Un7.Days )
          {
            return true;
          }
        }

        return false;
      }

      protected override bool UseThisCondition() { return this._config.Use; }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.ReverseSel;
      }
    }

    #region DratanorAnalyzer.DefectSelAnalyzer クラス

    /// <summary>
    /// 不良返済条件からなる離脱判定を行うクラス
    /// </summary>
    [Serializable]
    internal class DefectSelAnalyzer : DratanorAnalyzerBase
    {
      private DefectSelCondition _config;

      /// <summary>
      /// インスタンスを初期化します。
      /// </summary>
      /// <param name="config">不良返済条件</param>
      /// <param name="mode">呼値の種類</param>
      public DefectSelAnalyzer( DefectSelCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        // Passes when the MBrisk reduction at index is above -Pre.Value, the opposite side of the
        // threshold from the defect-buy precondition.
        return !_config.Pre.Use
            || data.MBrisk.GetReduceValue( index ) > -_config.Pre.Value;
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        if( this._config.Main.Use )
        {
          HighLowValue hv = StockPriceHighLowLine.GetHighLow( data.StockData, index - 1, this._config.Main.Days, true );

          // Breakdown: with a Days-bar low of 1,000 and Percent 0.02, the close must be 980 or
          // less.
          return data.StockData[index].ClosePrice
            <= hv.Low * ( 1 - this._config.Main.Percent );
        }
        else { return true; }
      }

      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        DefectSelCondition cnd = _config;

        if( cnd.Un1.Use )
        {
          MLinePoint p = ( data.LLine )[index];

          if( p.Trend == EnumTrend.MinusTrend && ( data.LLine )[index].Span.Days >= cnd.Un1.Days )
          {
            return true;
          }
        }

        // MLine and LLine averages closer than Value disqualify; 505 against 500 gives 0.01.
        if( cnd.Un2.Use
            && Math.Abs( ( data.MLine ).Ave[index] / ( data.LLine ).Ave[index] - 1 )
            < cnd.Un2.Value )
        {
          return true;
        }

        // The near high rose by Percent or more against its value Un3.Days bars back.
        if( cnd.Un3.Use
            && ( data.NearHighLow )[index - 1].High
            >= ( data.NearHighLow )[index - cnd.Un3.Days].High * ( 1 + cnd.Un3.Percent ) )
        {
          return true;
        }

        // Un4 here and Un8 below bracket the day's fall in the same way as the active buy's Un1
        // and Un7.
        if( cnd.Un4.Use && data.StockData.GetClosePriceBeforeRate( index ) > -cnd.Un4.Value ) { return true; }

        if( cnd.Un5.Use
          && ( data.MHighLow ).GetBriskFrequency( index ) < cnd.Un5.Value )
        {
          return true;
        }

        if( cnd.Un6.Use )
        {
          MLinePoint p = ( data.MLine )[index];

          if( p.Trend == EnumTrend.MinusTrend
            && ( data.MLine )[index].Span.Days >= cnd.Un6.Days )
          {
            return true;
          }
        }

        if( cnd.Un7.Use
            && data.StockData[index - 1].ClosePrice <= ( data.LLine ).Ave[index - 1] * ( 1 + cnd.Un7.Value ) )
        {
          return true;
        }

        if( cnd.Un8.Use && data.StockData.GetClosePriceBeforeRate( index ) <= -cnd.Un8.Value ) { return true; }

        return false;
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        return EnumAnalysisType.DefectSel;
      }

      protected override bool UseThisCondition() { return this._config.Use; }
    }

    #endregion

    #endregion

    #region 買いと返済両方を行うZizaiAnalyzer

    #region DratanorAnalyzer.BalanceBuyAnalyzer クラス

    /// <summary>
    /// 均衡買い条件からなる待機時間帯を行うクラス
    /// </summary>
    [Serializable]
    private class BalanceBuyAnalyzer : DratanorAnalyzerBase
    {
      private BalanceBuyCondition _config;

      /// <summary>
      /// インスタンスを初期化します。
      /// </summary>
      /// <param name="config">均衡買い条件</param>
      /// <param name="mode">呼値の種類</param>
      public BalanceBuyAnalyzer( BalanceBuyCondition config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        bool result = true;
        if( !this._config.Pre.Use ) { return result; }

        try
        {
          // The base is the higher of the two LMData averages: with averages of 480 and 500 and
          // Value 0.02, the close must exceed 510.
          double baseVal = data.LMData.Data1.Ave[index] > data.LMData.Data2.Ave[index] ? data.LMData.Data1.Ave[index] : data.LMData.Data2.Ave[index];

          return data.StockData[index].ClosePrice > baseVal * ( 1 + _config.Pre.Value );
        }
        catch
        {
          // Any failure counts as the precondition not met.
          return false;
        }
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        if( !this._config.Main.Use ) { return true; }

        try
        {
          // The MBrisk reduction value at index must be at or below -Main.Value; any failure
          // counts as false.
          return data.MBrisk.GetReduceValue( index ) <= -this._config.Main.Value;
        }
        catch
        {
          return false;
        }
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        // All tests run inside one try; an exception from any of them ends the scan with false,
        // meaning not disqualified.
        try
        {
          if( _config.Un1.Use && data.MBrisk.GetMaxValue( index - 1 ) <= _config.Un1.Value ) { return true; }

          if( _config.Un2.Use && data.MBrisk[index] >= _config.Un2.Value ) { return true; }

          // The fixed offsets in this method (60, 40, 30, 20 and 70) read that many bars before
          // index.
          if( _config.Un3.Use && ( data.MBrisk )[index - 60] >= _config.Un3.Value ) { return true; }

          if( _config.Un4.Use && ( data.LMData )[index] >= _config.Un4.Value ) { return true; }

          if( _config.Un5.Use && ( data.LMData )[index - 40] >= _config.Un5.Value ) { return true; }

          if( _config.Un6.Use && data.StockData.GetClosePriceBeforeRate( index ) < _config.Un6.Value ) { return true; }

          if( _config.Un7.Use && data.StockData[index].ClosePrice <
              StockPriceHighLowLine.GetHighLow( data.StockData, index, 10, true ).High )
          { return true; }

          if( _config.Un8.Use )
          {
            // Walks back over consecutive high runs in MHighLow, starting at index and stepping
            // back by the run length recorded at each position, while staying within the last
            // Un8.Days bars, clipped at 0.
            int i = index, maxIndex = index - ( _config.Un8.Days - 1 );
            if( maxIndex < 0 ) { maxIndex = 0; }

            const double v = 0.1D;

            for( ; i >= maxIndex; i -= ( data.MHighLow ).LastSequenceDays[i].HighDays )
            {
              // For each run that fits within Un8.Days counting its distance from index, it checks
              // MBrisk at the first bar of the run ending at index against 0.1; a current run of 3
              // at index 200 reads MBrisk[198].
              if( ( data.MHighLow ).LastSequenceDays[i].HighDays + ( index - i )
                  <= _config.Un8.Days )
              {
                if( data.MBrisk[index - ( ( data.MHighLow ).LastSequenceDays[index].HighDays - 1 )] > v )
                {
                  return true;
                }
              }
            }
          }

          // The MHighLow low fell by Value against its value thirty bars back.
          if( _config.Un9.Use && ( data.MHighLow )[index].Low
              <= ( data.MHighLow )[index - 30].Low * ( 1 - _config.Un9.Value ) )
          {
            return true;
          }

          // Disqualifies when MLine was above LLine both 20 and 70 bars ago.
          if( _config.Un10.Use
              && ( data.MLine ).Ave[index - 20] > data.LLine.Ave[index - 20]
              && ( data.MLine ).Ave[index - 70] > data.LLine.Ave[index - 70] ) { return true; }

          if( _config.Un11.Use )
          {
            MLinePoint p = ( data.MLine )[index];

            if( p.Trend == EnumTrend.MinusTrend
                && ( data.MLine )[index].Span.Days >= _config.Un11.Days )
            {
              return true;
            }
          }

          if( _config.Un12.Use )
          {
            MLinePoint p = ( data.LLine )[index];

            if( p.Trend == EnumTrend.MinusTrend
            && ( data.LLine )[index].Span.Days >= _config.Un12.Days )
            {
              return true;
            }
          }

          if( _config.Un13.Use )
          {
            MLinePoint p = ( data.MLine )[index];

            if( p.Trend == EnumTrend.PlusTrend
                && ( data.MLine )[index].Span.Days >= _config.Un13.Days )
            {
              return true;
            }
          }

          if( _config.Un14.Use )
          {
            MLinePoint p = ( data.LLine )[index];

            if( p.Trend == EnumTrend.PlusTrend
                && ( data.LLine )[index].Span.Days >= _config.Un14.Days )
            {
              return true;
            }
          }

          if( _config.Un15.Use
            && data.StockData.GetClosePriceBeforeRate( index ) >= _config.Un15.Value )
          {
            return true;
          }

          if( _config.Un16.Use
              && ( data.StockData[index].ClosePrice
              >= ( data.MHighLow )[index].Low * ( 1 + _config.Un16.Value ) ) )
          {
            return true;
          }

          // Index brands skip this Nikkei comparison.
          if( _config.Un17.Use && !data.StockData.Brand.IsIndex )
          {
            // These throws land in the method's catch, so a missing Nikkei series makes the method
            // return false instead of raising.
            if( null == this.Nikkei ) { throw new InvalidOperationException( "Nikkei is null" ); }
            if( null == this.Nikkei.LMData ) { throw new InvalidOperationException( "Nikkei.LMData is null" ); }
            if( null == this.Nikkei.LMData.Data1 ) { throw new InvalidOperationException( "Nikkei.LMData.Data1 is null" ); }
            if( null == this.Nikkei.LMData.Data2 ) { throw new InvalidOperationException( "Nikkei.LMData.Data2 is null" ); }

            // Here the position is always found by date, with no aligned-index shortcut.
            int i = this.Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );

            if( i > 0 )
            {
              double baseVal = Nikkei.LMData.Data1.Ave[i] > Nikkei.LMData.Data2.Ave[i] ? Nikkei.LMData.Data1.Ave[i] : Nikkei.LMData.Data2.Ave[i];

              // With a base of 30,000 and Value 0.05, a Nikkei close of 28,500 or less
              // disqualifies.
              if( Nikkei.StockData[i].ClosePrice <= baseVal * ( 1 - _config.Un17.Value ) )
              {
                return true;
              }
            }
          }

          if( _config.Un18.Use && ( data.StockData[index].ClosePrice
                <= ( data.SHighLow )[index].High * ( 1 - _config.Un18.Value ) ) )
          {
            return true;
          }

          if( _config.Un19.Use && ( data.StockData[index].ClosePrice
                <= ( data.MHighLow )[index].High * ( 1 - _config.Un19.Value ) ) )
          {
            return true;
          }

          if( _config.Un20.Use )
          {
            // Reads the LLine state Un20.Days bars before index; a rise lasting at least 90 bars
            // at that point disqualifies.
            MLinePoint p = ( data.LLine )[index - _config.Un20.Days];

            if( p.Trend == EnumTrend.PlusTrend
                && ( data.LLine )[index - _config.Un20.Days].Span.Days >= 90 )
            {
              return true;
            }
          }

          return false;
        }
        catch
        {
          return false;
        }
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        // This is the value DoBalanceBuyAnalyze looks for to decide that the suppression window
        // applies.
        return EnumAnalysisType.BalanceBuy;
      }
    }

    #endregion

    #region DratanorAnalyzer.BalanceBuyAnalyzer2 クラス

    /// <summary>
    /// 均衡買い条件２からなる待機時間帯を行うクラス
    /// </summary>
    [Serializable]
    private class BalanceBuyAnalyzer2 : DratanorAnalyzerBase
    {
      private BalanceBuyConditionMid _config;

      /// <summary>
      /// インスタンスを初期化します。
      /// </summary>
      /// <param name="config">均衡買い条件</param>
      /// <param name="mode">呼値の種類</param>
      public BalanceBuyAnalyzer2( BalanceBuyConditionMid config, AnalysisMode mode )
        : base( config, mode )
      {
        this._config = config;
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzeMain( IDratanorStockData data, int index )
      {
        if( !this._config.Main.Use ) { return true; }

        // Previous-bar MBrisk times Value must be at least previous-bar SBrisk; MBrisk 2 with
        // Value 1.5 passes against an SBrisk of 3.
        return ( data.MBrisk[index - 1] * _config.Main.Value >= data.SBrisk[index - 1] );
      }

      protected override bool AnalyzePre( IDratanorStockData data, int index )
      {
        // A disabled Pre makes this return false. When enabled, it passes if today's or
        // yesterday's SHighLow high is within Value of the high 25 bars back; 1,010 against 1,000
        // gives 0.01.
        if( this._config.Pre.Use )
        {
          if( Math.Abs( ( data.SHighLow )[index].High / ( data.SHighLow )[index - 25].High - 1 ) <= _config.Pre.Value )
          {
            return true;
          }

          if( Math.Abs( ( data.SHighLow )[index - 1].High / ( data.SHighLow )[index - 25].High - 1 ) <= _config.Pre.Value )
          {
            return true;
          }
        }

        return false;
      }

      /// <summary>
      /// 条件に合致するかどうかを判定します。
      /// </summary>
      protected override bool AnalyzeUnqualified( IDratanorStockData data, int index )
      {
        // As in the first balance rule, an exception anywhere below yields false.
        try
        {
          if( _config.Un1.Use && data.MBrisk.GetMaxValue( index ) <= _config.Un1.Value ) { return true; }

          if( _config.Un2.Use && data.MBrisk[index - 10] <= _config.Un2.Value ) { return true; }

          if( _config.Un3.Use && ( data.LMData )[index - 40] >= _config.Un3.Value ) { return true; }

          if( _config.Un4.Use && data.StockData.GetClosePriceBeforeRate( index ) < _config.Un4.Value ) { return true; }

          if( _config.Un5.Use && ( data.StockData[index].ClosePrice
                <= ( data.MHighLow )[index].High * ( 1 - _config.Un5.Value ) ) )
          {
            return true;
          }

          if( _config.Un6.Use && data.StockData[index].ClosePrice <
              StockPriceHighLowLine.GetHighLow( data.StockData, index, 10, true ).High )
          { return true; }

          if( _config.Un7.Use )
          {
            double baseVal = data.LMData.Data1.Ave[index] > data.LMData.Data2.Ave[index] ? data.LMData.Data1.Ave[index] : data.LMData.Data2.Ave[index];

            if( data.StockData[index].ClosePrice < baseVal * ( 1 + _config.Un7.Value ) )
            {
              return true;
            }
          }

          if( _config.Un8.Use && ( data.StockData[index].ClosePrice
                  >= ( data.SHighLow )[index].Low * ( 1 + _config.Un8.Value ) ) )
          {
            return true;
          }

          if( _config.Un9.Use && ( data.LMData )[index] >= this._config.Un9.Value ) { return true; }

          if( _config.Un10.Use )
          {
            MLinePoint p = ( data.MLine )[index];

            if( p.Trend == EnumTrend.PlusTrend
                && ( data.MLine )[index].Span.Days >= _config.Un10.Days )
            {
              return true;
            }
          }

          if( _config.Un11.Use )
          {
            MLinePoint p = ( data.LLine )[index];

            if( p.Trend == EnumTrend.PlusTrend
                && ( data.LLine )[index].Span.Days >= _config.Un11.Days )
            {
              return true;
            }
          }

          // Volume is checked only when the MHighLow high rose at least 0.5% from the previous
          // bar; today's volume over the previous VolumeAve below Value then disqualifies.
          if( _config.Un12.Use && ( ( data.MHighLow )[index].High >= ( data.MHighLow )[index - 1].High * 1.005 ) )
          {
            if( data.StockData[index].Volume / ( data.VolumeAve )[index - 1] < _config.Un12.Value ) { return true; }
          }

          // Turnover in millions: a close of 500 and volume of 100,000 give 50.
          if( _config.Un13.Use
              && ( ( data.StockData[index].ClosePrice * data.StockData[index].Volume ) / 1000000 <= _config.Un13.Value ) )
          {
            return true;
          }

          // The SHighLow low moved by Value or more in either direction against its value 15 bars
          // back.
          if( _config.Un14.Use && Math.Abs( ( data.SHighLow )[index].Low / ( data.SHighLow )[index - 15].Low - 1 )
                >= _config.Un14.Value ) { return true; }

          // Shared by Un15 and Un20 to Un22; -1 means not yet resolved.
          int NikkeiIdx = -1;

          // No null check precedes this test, so an unset Nikkei falls into the catch and the
          // method returns false.
          if( _config.Un15.Use && !data.StockData.Brand.IsIndex )
          {
            NikkeiIdx = index;

            if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[index].MarketDate )
            {
              NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
            }

            if( NikkeiIdx > 0 )
            {
              double baseVal = Nikkei.LMData.Data1.Ave[NikkeiIdx] > Nikkei.LMData.Data2.Ave[NikkeiIdx] ? Nikkei.LMData.Data1.Ave[NikkeiIdx] : Nikkei.LMData.Data2.Ave[NikkeiIdx];

              if( Nikkei.StockData[NikkeiIdx].ClosePrice <= baseVal * ( 1 - _config.Un15.Value ) )
              {
                return true;
              }
            }
          }

          // An SHighLow low below the MHighLow low raised by Value disqualifies.
          if( _config.Un16.Use
            && ( data.MHighLow )[index].Low * ( 1 + _config.Un16.Value )
            > ( data.SHighLow )[index].Low )
          {
            return true;
          }

          // Disqualifies unless MLine has been rising for at least Un17.Days bars.
          if( _config.Un17.Use )
          {
            MLinePoint p = ( data.MLine )[index];

            if( p.Trend == EnumTrend.PlusTrend )
            {
              if( ( data.MLine )[index].Span.Days < _config.Un17.Days )
              {
                return true;
              }
            }
            else { return true; }
          }

          // Entered only when the high run ending at the previous bar is no longer than Un18.Days;
          // it then walks the runs back from the previous bar.
          if( _config.Un18.Use && ( data.MHighLow ).LastSequenceDays[index - 1].HighDays <= _config.Un18.Days )
          {
            int i = index - 1, minIndex = index - ( _config.Un18.Days - 1 );
            if( minIndex < 0 ) { minIndex = 0; }

            for( ; i >= minIndex; i -= ( data.MHighLow ).LastSequenceDays[i].HighDays )
            {
              if( ( data.MHighLow ).LastSequenceDays[i].HighDays + ( index - i - 1 ) <= _config.Un18.Days )
              {
                // tgtIdx is the first bar of the run at i; a high there at least 1% above the bar
                // before, such as 1,010 over 1,000, disqualifies.
                int tgtIdx = i - ( ( data.MHighLow ).LastSequenceDays[i].HighDays - 1 );

                if( ( ( data.MHighLow )[tgtIdx].High / ( data.MHighLow )[tgtIdx - 1].High ) >= 1.01 ) { return true; }
              }
            }
          }

          if( _config.Un19.Use && data.StockData[index].Volume
                <= VolumeMoveAverage.GetAverage( data.StockData, index - 1, _config.Un19.Days ) * _config.Un19.Value )
          {
            return true;
          }

          if( _config.Un20.Use )
          {
            // These throws land in the catch, so the method returns false.
            if( null == this.Nikkei ) { throw new InvalidOperationException( "Nikkei is null" ); }
            if( null == this.Nikkei.LMData ) { throw new InvalidOperationException( "Nikkei.LMData is null" ); }
            if( null == this.Nikkei.LMData.Data1 ) { throw new InvalidOperationException( "Nikkei.LMData.Data1 is null" ); }
            if( null == this.Nikkei.LMData.Data2 ) { throw new InvalidOperationException( "Nikkei.LMData.Data2 is null" ); }

            if( NikkeiIdx < 0 ) { NikkeiIdx = index; }

            if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[index].MarketDate )
            {
              NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
            }

            if( NikkeiIdx > 0 )
            {
              double baseVal = Nikkei.LMData.Data1.Ave[NikkeiIdx] > Nikkei.LMData.Data2.Ave[NikkeiIdx] ? Nikkei.LMData.Data1.Ave[NikkeiIdx] : Nikkei.LMData.Data2.Ave[NikkeiIdx];

              if( Nikkei.StockData[NikkeiIdx].ClosePrice / baseVal - 1 <= _config.Un20.Percent )
              {
                return true;
              }
            }
          }

          if( _config.Un21.Use )
          {
            if( NikkeiIdx < 0 ) { NikkeiIdx = index; }

            if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[index].MarketDate )
            {
              NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
            }

            // An SLine dissociation frequency for the Nikkei below Un21.Percent disqualifies.
            if( ( NikkeiIdx > 0 ) && ( this.Nikkei.SLine.Ave.GetDissociateFrequency( NikkeiIdx ) < _config.Un21.Percent ) )
            {
              return true;
            }
          }

          if( _config.Un22.Use )
          {
            if( NikkeiIdx < 0 ) { NikkeiIdx = index; }

            if( Nikkei.StockData[NikkeiIdx].MarketDate != data.StockData[index].MarketDate )
            {
              NikkeiIdx = Nikkei.StockData.IndexOf( data.StockData[index].MarketDate, true );
            }

            if( NikkeiIdx > 0 )
            {
              // A Nikkei MLine to LLine spread of Percent or more in either direction
              // disqualifies; 31,500 over 30,000 gives 0.05.
              double val = ( Nikkei.MLine.Ave[NikkeiIdx] / Nikkei.LLine.Ave[NikkeiIdx] ) - 1;

              if( Math.Abs( val ) >= _config.Un22.Percent ) return true;
            }
          }

          return false;
        }
        catch
        {
          return false;
        }
      }

      protected override EnumAnalysisType GetThisAnalysisResult()
      {
        // DoBalanceBuyAnalyze checks for this value before applying the shared suppression window.
        return EnumAnalysisType.BalanceBuy2;
      }
    }

    #endregion

    #endregion

    #endregion // ネストしたクラスの定義
  }
}

/*
 * Runs an analyzer over every day of a stock's Dratanor data once, at construction. It keeps the
 * per-day result types, the indexes of the days that qualified, and a list of 果敢の買い entries that
 * are stepped into levels. Every other member passes straight through to the wrapped data. The
 * stock's index flag must match the analyzer's Index mode, or construction fails.
 */
using System;
using System.Collections;

using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Stock.Chart;

using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor
{
	///<summary>自在分析データクラス</summary>
	public class DratanorAnalizedData : IDratanorStockData
	{
		private DratanorAnalyzer _analyzer;
		private IDratanorStockData _dratanorStockData;
		private EnumAnalysisType[] _items;
		private DratanorActiveBuyCollection _activeBuyList;
		private int[] _qualifiedIndexList;

		///<summary><see cref="DratanorAnalizedData"/>クラスのインスタンスを生成します。</summary>
		///<param name="dratanorData">対象の株価情報</param>
		///<exception cref="System.ArgumentNullException">引数<c>dratanorData</c>または引数<c>analyzer</c>が<c>null</c>です。</exception>
		///<exception cref="System.ArgumentException">指定された株式銘柄が指定された分析モードに一致しません。</exception>
		public DratanorAnalizedData(IDratanorStockData dratanorData, DratanorAnalyzer analyzer)
		{
			if(dratanorData == null)
				throw new ArgumentNullException("dratanorData");
			if(analyzer == null)
				throw new ArgumentNullException("analyzer");
			// An index brand needs an analyzer in Index mode and a non-index brand needs any other
			// mode; a mismatch throws ArgumentException.
			if(dratanorData.StockData.Brand.IsIndex != (analyzer.Mode.Mode == EnumAnalysisMode.Index))
				throw new ArgumentException("指定された銘柄は指定された分析モードの条件では分析できません。");

			_analyzer = analyzer;
			_dratanorStockData = dratanorData;
			// One result slot per day, so Count equals the wrapped data's count at construction.
			_items = new EnumAnalysisType[_dratanorStockData.Count];
			_activeBuyList = new DratanorActiveBuyCollection();
			DoAnalyze();
			// DoAnalyze leaves the list null when there is too little data, so it becomes an empty
			// array and QualifiedIndexs never returns null.
			if(_qualifiedIndexList == null)
				_qualifiedIndexList = new int[]{};
		}

		///<summary>自在アルゴリズムに合致する買いポイントへのインデックスの配列を取得します。</summary>
		private void DoAnalyze()
		{
			//計算対象調査
			ArrayList numList = new ArrayList();
			// With fewer entries than MIN_START_INDEX nothing is analyzed, and every slot keeps
			// the enum's default value.
			if(_dratanorStockData.Count < DratanorAnalyzer.MIN_START_INDEX)
				return;

			//計算
			EnumAnalysisType analysisType;
			// Every index from 0 upward is passed to the analyzer, and qualifying indexes are
			// appended in that order, so QualifiedIndexs is ascending.
			for(int i = 0; i < _dratanorStockData.Count; i++)
			{
				analysisType = _analyzer.DoAnalyze(_dratanorStockData, i);
				if(analysisType == EnumAnalysisType.ActiveBuy)
					SetActiveBuyPoint(i);
				// A day qualifies for any result other than Unqualified and None, ActiveBuy
				// included.
				if(analysisType != EnumAnalysisType.Unqualified && analysisType != EnumAnalysisType.None)
					numList.Add(i);
				_items[i] = analysisType;
			}

			//計算結果格納
			_qualifiedIndexList = new int[numList.Count];
			numList.CopyTo(_qualifiedIndexList);
		}

		///<summary>果敢の買いが存在するかを調査し、存在する場合は<c>_activeBuyList</c>に追加する。</summary>
		///<param name="index">指定した日</param>
		private void SetActiveBuyPoint(int index)
		{
			// A new entry at level 0 is added when the list is empty or when the day's M-line
			// turning point comes after the last entry's point.
			if(_activeBuyList.Count == 0 || _activeBuyList.Last.MPoint.PointIndex < _dratanorStockData.MLine[index].PointIndex)
			{//最初の果敢の買いもまたは今までに出現した果敢の買いより一つ次のM転換点上である場合
				_activeBuyList.Add(new DratanorActiveBuyInfo(_dratanorStockData.StockData, index, 0, _dratanorStockData.MLine[index]));
				return;
			}
			DratanorAnalyzer analyzer = _analyzer;
			if(analyzer != null)
			{
				double value;
				// On the same turning point, a further entry needs a drop from the last entry's
				// close. Main3 sets the drop as the turning point value times Main3.Value;
				// otherwise Main4 sets it as the last close times Main4.Value. With neither in
				// use, nothing is added.
				if(analyzer.Condition.ActiveBuy.Main3.Use)
					value = _dratanorStockData.MLine[index].PointValue * analyzer.Condition.ActiveBuy.Main3.Value;
				else if(analyzer.Condition.ActiveBuy.Main4.Use)
					value = _activeBuyList.Last.TargetStock.ClosePrice * analyzer.Condition.ActiveBuy.Main4.Value;
				else
					return;
				// E.g. a last close of 1000 with Main4 on at 0.05 and Main3 off gives a drop of
				// 50, so a close of 950 or below adds an entry one level above the last.
				if(_dratanorStockData.StockData[index].ClosePrice <= (_activeBuyList.Last.TargetStock.ClosePrice - value))
					_activeBuyList.Add(new DratanorActiveBuyInfo(_dratanorStockData.StockData, index, _activeBuyList.Last.Level + 1, _dratanorStockData.MLine[index]));
			}
		}

		#region IDratanorStockData メンバ

		///<summary>指定した日に自在解析の結果を取得します。</summary>
		public EnumAnalysisType this[int index]
		{
			// Returns the stored result for that day; an index outside 0 to Count-1 throws
			// IndexOutOfRangeException.
			get {return _items[index];}
		}

		///<summary>自在アルゴリズムに合致する買いポイントの一覧を取得します。</summary>
		public DratanorActiveBuyCollection ActiveBuys
		{
			get {return _activeBuyList;}
		}

		///<summary>分析に使用された<see cref="DratanorAnalyzer"/>を返します。</summary>		
		public DratanorAnalyzer Analyzer
		{
			get
			{
				return _analyzer;
			}
		}

		///<summary>自在アルゴリズムに合致する買いポイントへのインデックスの配列を取得します。</summary>
		public int[] QualifiedIndexs
		{
			get {return _qualifiedIndexList;}
		}

		///<summary>X長転換情報を取得します。</summary>
		public VisibleMLineData XSLine{get{return _dratanorStockData.XSLine;}}
		
		///<summary>S長転換情報を取得します。</summary>
		public VisibleMLineData SLine{get{return _dratanorStockData.SLine;}}
		
		///<summary>M長転換情報を取得します。</summary>
		public VisibleMLineData MLine{get{return _dratanorStockData.MLine;}}
		
		///<summary>L長転換情報を取得します。</summary>
		public VisibleMLineData LLine{get{return _dratanorStockData.LLine;}}
		
		///<summary>単位株単位離散Mm情報を取得します。</summary>
		public MLineDissociateData LMData{get{return _dratanorStockData.LMData;}}
		
		///<summary>S長活況頻度を取得します。</summary>
		public BriskFrequencyData SBrisk{get{return _dratanorStockData.SBrisk;}}
		
		///<summary>M長活況頻度を取得します。</summary>
		public BriskFrequencyData MBrisk{get{return _dratanorStockData.MBrisk;}}
		
		///<summary>S長高安値情報を取得します。</summary>
		public VisibleStockPriceHighLowLine SHighLow{get{return _dratanorStockData.SHighLow;}}
		
		///<summary>M長高安値情報を取得します。</summary>
		public VisibleStockPriceHighLowLine MHighLow{get{return _dratanorStockData.MHighLow;}}
		
		///<summary>L長高低所</summary>
		public VisibleStockPriceHighLowLine LHighLow{get{return _dratanorStockData.LHighLow;}}
		
		///<summary>限近短期高低値を取得します。</summary>
		public VisibleStockPriceHighLowLine NearHighLow{get{return _dratanorStockData.NearHighLow;}}
		
		///<summary>高値安値および概算変動幅を計算します。</summary>
		///<param name="span">期間</param>
		///<returns>高値安値および概算変動幅を示す<see cref="jp.co.lordario.Stock.PriceRange">PriceRange</see>構造体</returns>
		public PriceRange GetRange(DateSpan span)
		{
			return _dratanorStockData.GetRange(span);
		}
		
		///<summary>高値安値および概算変動幅を計算します。</summary>
		///<param name="startDate">開始日</param>
		///<param name="endDate">終了日</param>
		///<returns>高値安値および概算変動幅を示す<see cref="jp.co.lordario.Stock.PriceRange">PriceRange</see>構造体</returns>
		public PriceRange GetRange(DateTime startDate, DateTime endDate)
		{
			return _dratanorStockData.GetRange(startDate, endDate);
		}
		
		///<summary>指定日の概算変動幅を計算します。</summary>
		///<param name="index">指定日</param>
		///<returns>概算変動幅</returns>
		public double GetGeneralFluctuation(int index)
		{
			return _dratanorStockData.GetGeneralFluctuation(index);
		}
		
		///<summary>異なる変動幅制約を満たすM転換線を取得します。</summary>
		///<returns>異なる M転換地の配列</returns>
		public VisibleMLineData[] GetMLines()
		{
			return _dratanorStockData.GetMLines();
		}
		
		///<summary>出来高移動平均値情報を取得します。</summary>
		public VisibleVolumeMoveAverage VolumeAve{get{return _dratanorStockData.VolumeAve;}}

		///<summary>株式値を取得します。</summary>
		public StockData StockData
		{
			get {return _dratanorStockData.StockData;}
		}

		///<summary>このデータが始まる日を表すインデックスを取得します。</summary>
		public int StartIndex
		{
			get {return _dratanorStockData.StartIndex;}
		}

		#endregion

		#region IStockCalculator メンバ

		public VisiblePriceMoveAverageCollection PriceAves
		{
			get{return _dratanorStockData.PriceAves;}
		}

		#endregion

		#region IList メンバ

		///<summary>株価情報の個数を取得します。</summary>
		public int Count
		{
			// Counts the result slots, which are fixed at construction, not the wrapped data's
			// current count.
			get {return _items.Length;}
		}

		#endregion
	}
}

using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// Zizai分析条件タイプ
	/// </summary>
	[Serializable]
	public class AnalysisType
	{
		#region メンバ変数
		/// <summary>
		/// Starts as None (zero); the only constructor overwrites it, so the default is never seen
		/// through this class.
		/// </summary>
		EnumAnalysisType _type = new EnumAnalysisType();
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="analysisType">ZizaiのAnalysisType</param>
		private AnalysisType(EnumAnalysisType analysisType)
		{
			// The constructor is private, so instances can only be created from inside this class.
			_type = analysisType;
		}
		#endregion

		#region 公開プロパティ
		/// <summary>
		/// 基本タイプ
		/// </summary>
		public EnumAnalysisType Type
		{
			get
			{
				return _type;
			}
		}

		/// <summary>
		/// 条件名を取得する。
		/// </summary>
		public string Name
		{
			get
			{
				// The display name is looked up from the type each time rather than stored, so it
				// follows the type.
				return AnalysisConditionName.FromType(_type);
			}
		}
		#endregion

		#region Overrideメソッド
		///<summary>
		///Returns a String that represents the current Object.
		///</summary>
		///<returns></returns>
		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region 定数
		/// <summary>大幅高始動銘柄</summary>
		public static string SUDDEN_RISE_BUY_NAME = "大幅高始動銘柄";
		/// <summary>離脱買い</summary>
		public static string DEFECT_BUY_NAME = "離脱買い";
		/// <summary>離脱買い2</summary>
		public static string DEFECT_BUY2_NAME = "離脱買い2";
		/// <summary>大底逆張り買い</summary>
		public static string ACTIVE_BUY_NAME = "大底逆張り買い";
		/// <summary>下降後反騰買い</summary>
		public static string REVERSE_BUY_NAME = "下降後反騰買い";
		/// <summary>急騰後売り転換</summary>
		public static string SUDDEN_FALL_SEL_NAME = "急騰後売り転換";
		/// <summary>上昇後売り転換</summary>
		public static string REVERSE_SEL_NAME = "上昇後売り転換";
		/// <summary>離脱売り転換</summary>
		public static string DEFECT_SEL_NAME = "離脱売り転換";
		/// <summary>分析不適格</summary>
		public static string UNQUALIFIED_NAME = "分析不適格";
		/// <summary>急騰直前買い</summary>
		public static string BALANCE_BUY_NAME = "急騰直前買い";
		/// <summary>
		/// These names are public static fields, not constants, so any code can reassign them at
		/// run time.
		/// </summary>
		public static string BALANCE_BUY2_NAME = "急騰直前買い2";
		#endregion
	}
}

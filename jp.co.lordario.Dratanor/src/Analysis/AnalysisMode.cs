using System;

namespace jp.co.lordario.Dratanor.Analysis
{
	/// <summary>
	/// 分析モードの情報を管理します。
	/// </summary>
	[Serializable]
	public class AnalysisMode
	{
		#region メンバー

		/// <summary>
		/// Shared lazily created instances; creation is not locked, so two threads may briefly get
		/// different objects.
		/// </summary>
		private static AnalysisMode _indexMode;
		private static AnalysisMode _normalMode;
		private EnumAnalysisMode _mode;

		#endregion

		#region 初期化

		/// <summary>
		/// <see cref="AnalysisMode"/> クラスの、新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mode">新しいインスタンスの Mode プロパティ</param>
		public AnalysisMode(EnumAnalysisMode mode)
		{
			_mode = mode;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 分析モードの指を取得します。
		/// </summary>
		public EnumAnalysisMode Mode { get { return _mode; } }

		/// <summary>
		/// 分析モード名を取得します。
		/// </summary>
		public string Name
		{
			get
			{
				// Any mode value other than Index and Normal gives an empty name.
				if (_mode == EnumAnalysisMode.Index)
				{
					return "指数型";
				}
				else if (_mode == EnumAnalysisMode.Normal)
				{
					return "個別型";
				}
				else
				{
					return "";
				}
			}
		}

		#endregion

		#region 静的プロパティ

		/// <summary>
		/// Index 固定の <see cref="AnalysisMode"/> オブジェクトを取得します。
		/// </summary>
		public static AnalysisMode IndexMode
		{
			get
			{
				if (_indexMode == null)
				{
					_indexMode = new AnalysisMode(EnumAnalysisMode.Index);
				}

				return _indexMode;
			}
		}

		/// <summary>
		/// Normal 固定の <see cref="AnalysisMode"/> オブジェクトを取得します。
		/// </summary>
		public static AnalysisMode NormalMode
		{
			get
			{
				if (_normalMode == null)
				{
					_normalMode = new AnalysisMode(EnumAnalysisMode.Normal);
				}

				return _normalMode;
			}
		}

		#endregion
	}
}

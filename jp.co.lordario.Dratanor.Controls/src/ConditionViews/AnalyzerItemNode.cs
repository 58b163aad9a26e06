/*
 * Wraps one DratanorAnalyzerItem as a tree node with two children, which show its index condition
 * and its normal condition. Each child is a RootConditionNode built with the shared
 * ConditionTextXmlReader. Edit state and updates are forwarded to both children: the node counts
 * as edited when either child is, and UpdateCondition writes both children back.
 */
using System;
using jp.co.lordario.Dratanor;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
	/// <summary>
	/// 分析項目のノードを表す。
	///		このノードの下には 指数条件ノード、一般条件ノードが追加される。
	/// </summary>
	public class AnalyzerItemNode : System.Windows.Forms.TreeNode, IConditionNode
	{
		#region  コンストラクタ

		/// <summary>
		/// アナライザに特化したコンストラクタ
		/// </summary>
		/// <param name="analyzer">アナライザ</param>
		/// <param name="textReader">条件のテキスト表示を行うオブジェクト</param>
		public AnalyzerItemNode(DratanorAnalyzerItem analyzer, ConditionTextXmlReader textReader)
		{
			// The analyzer is read for its name and for both sub-analyzers, and textReader is
			// passed to both children, so both arguments must be present.
			if (analyzer == null)
			{
				throw new ArgumentNullException("analyzer");
			}

			if (textReader == null)
			{
				throw new ArgumentNullException("textReader");
			}

			this._analyzer = analyzer;

			//--- アナライザ情報を表示 (読み取り専用, 構成条件など)
			if (analyzer.ReadOnly)
			{
				this.Text = analyzer.Name+" (読み取り専用)";
			}
			else
			{
				this.Text = analyzer.Name;
			}

			//--- 指数条件部のノード、一般条件部のノードを作成し、
			//    表示用テキストのロードも行う
			this._indexNode = new RootConditionNode(this._analyzer.IndexAnalyzer.Condition,textReader);
			this._normalNode = new RootConditionNode(this._analyzer.NormalAnalyzer.Condition,textReader);
			
			//--- 作成したルート条件ノードを子ノードとして追加
			this.Nodes.Add(this._indexNode); //指数条件部
			// Added after the index node, so it is always the second child.
			this.Nodes.Add(this._normalNode); //一般条件部
		}

		#endregion  コンストラクタ

		//
		// IConditionNode インタフェースの実装
		//

		#region  保持データ

		private DratanorAnalyzerItem _analyzer;

		//アナライザの内容を格納したノード
		private RootConditionNode _indexNode;
		private RootConditionNode _normalNode;

		#endregion  保持データ

		/// <summary>
		/// このノードが表すアナライザオブジェクト
		/// </summary>
		public DratanorAnalyzerItem Analyzer
		{
			get{return this._analyzer;}
		}

		#region IConditionNode メンバ

		/// <summary>
		/// アナライザを構成する条件が編集されているかどうか
		/// (このアナライザの下にある子ノードが編集されているかどうか)
		/// </summary>
		public bool IsConditionEdited
		{
			get{return this._indexNode.IsEdited || this._normalNode.IsEdited;}
		}

		/// <summary>
		/// 現在の入力内容を条件に適用する
		/// </summary>
		public void UpdateCondition()
		{
			// The index part is written back before the normal part, so an exception from the
			// first call leaves the second part not updated.
			this._indexNode.UpdateCondition();
			this._normalNode.UpdateCondition();
		}

		/// <summary>
		/// 条件の名前 (アナライザの名前)
		/// </summary>
		public string ConditionName
		{
			get{return this._analyzer.Name;}
		}

		#endregion
	}
}

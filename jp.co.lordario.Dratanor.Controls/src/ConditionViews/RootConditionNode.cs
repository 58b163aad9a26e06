/*
 * Tree node at the root of a condition tree. It wraps one DratanorAnalysisCondition and adds one
 * ConditionNode child for each condition returned by GetConditions. The children hold the editing
 * state: IsEdited and UpdateCondition both walk the direct children, skip any that are not
 * ConditionNode, and ask each whether its condition was edited. FindNode searches the same
 * children by condition type.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    /// <summary>
    /// 条件コントロールのツリーのルートノード を表現します。
    /// </summary>
    public class RootConditionNode : TreeNode, IConditionNode
    {
        /// <summary>
        /// この条件オブジェクト
        /// </summary>
        private DratanorAnalysisCondition _condition;

        /// <summary>
        /// このクラスのインスタンスを作成すると字彩条件オブジェクトが持つ各条件オブジェクトを子ノードとして追加します。
        /// </summary>
        /// <param name="condition">この条件オブジェクト</param>
        /// <param name="textReader">文章の書式管理オブジェクト</param>
        /// <exception cref="System.ArgumentNullException">conditionで指定された条件がnullです</exception>
        public RootConditionNode(DratanorAnalysisCondition condition, ConditionTextXmlReader textReader)
        {
            // Both arguments are checked before anything is stored, so a failed constructor adds
            // no children.
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            if (textReader == null)
            {
                throw new ArgumentNullException("textReader");
            }

            _condition = condition;

            // The node caption comes from the condition's mode name, not from ConditionName.
            this.Text = _condition.Mode.Name;

            //子ノードを追加していく
            IAnalysisCondition[] conditions = _condition.GetConditions();

            // index never changes inside the loop, so every child uses image 2 for both its normal
            // and selected states.
            int index = 2;

            foreach (IAnalysisCondition con in conditions)
            {
                // Each child gets its own condition, the whole root condition and the shared text
                // reader.
                ConditionNode node = new ConditionNode(con, _condition, textReader);
                node.ImageIndex = index;
                node.SelectedImageIndex = index;
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// すべての条件オブジェクトを画面で入力された値で上書きします。
        /// </summary>
        public void UpdateCondition()
        {
            // A read-only condition is never overwritten, even when children report edits.
            if (Condition.ReadOnly)
            {
                return;
            }

            foreach (TreeNode node in this.Nodes)
            {
                ConditionNode cNode = node as ConditionNode;

                if (cNode != null)
                {
                    // Only children that report an edit are written back; the others are left as
                    // they are.
                    if (cNode.IsConditionEdited)
                    {
                        cNode.UpdateCondition();
                    }
                }
            }
        }

        /// <summary>
        /// このツリーを構成する字彩条件オブジェクトを取得します。
        /// </summary>
        public DratanorAnalysisCondition Condition
        {
            get { return _condition; }
        }

        /// <summary>
        /// 画面が初期値から書き換えられているかどうかを示す値を取得します。
        /// </summary>
        /// <value>
        /// 画面が初期値から書き換えられている場合は true。 それ以外の場合は、false。
        /// </value>
        public bool IsEdited
        {
            get
            {
                // Returns true at the first edited child; a root with no ConditionNode children
                // reports false.
                foreach (TreeNode node in this.Nodes)
                {
                    ConditionNode cNode = node as ConditionNode;

                    if (cNode != null)
                    {
                        if (cNode.IsConditionEdited)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 指定した解析条件オブジェクトを持つノードを検索して返却します。
        /// </summary>
        /// <param name="type">条件の種類</param>
        /// <returns>見つかった場合はそのノード。存在しない場合はnull。</returns>
        public ConditionNode FindNode(EnumAnalysisType type)
        {
            // Returns the first child whose condition has the given type, so when two children
            // share a type only the earlier one is ever found.
            foreach (TreeNode node in this.Nodes)
            {
                ConditionNode cNode = node as ConditionNode;

                if (cNode != null)
                {
                    if (cNode.Condition.Type == type)
                    {
                        return cNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Forwarded to the wrapped condition on every read; nothing is cached here.
        /// </summary>
        public string ConditionName
        {
            get { return _condition.ConditionName; }
        }

    }
}

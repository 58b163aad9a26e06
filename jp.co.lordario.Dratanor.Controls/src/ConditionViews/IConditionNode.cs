/*
 * Defines a node that exposes its condition name as a read-only string.
 */
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    public interface IConditionNode
    {
        string ConditionName { get; }
    }
}

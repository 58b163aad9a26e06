/*
 * Lists the two display modes a condition view control can take.
 */
namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    /// <summary>
    /// コントロールの表示するモードを表す
    /// </summary>
    public enum ConditionViewMode
    {
        PreMain,
        Unqualified
    }
}

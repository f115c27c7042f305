using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// A group runs its items side by side when its text carries the " &lt;concurrent&gt;" suffix.
    /// </summary>
    internal static bool IsConcurrentGroup(TreeNode tn)
    {
        return tn.Text.EndsWith(" <concurrent>");
    }
}

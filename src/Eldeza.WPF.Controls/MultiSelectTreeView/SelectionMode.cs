/*
 * Lists the two selection modes, single and multiple, used by the multi-select tree view.
 */
namespace Eldeza.WPF.Controls.MultiSelectTreeView;

public enum SelectionMode
{
    Single,
    Multiple
}

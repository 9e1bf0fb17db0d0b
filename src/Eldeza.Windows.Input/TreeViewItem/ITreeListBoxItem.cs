using System.ComponentModel;

namespace Eldeza.Windows.Input.TreeViewItem
{
    /// <summary>
    /// An item of a tree shown as a list box: it expands to show its represented children.
    /// </summary>
    public interface ITreeListBoxItem : INotifyPropertyChanged
    {
        IReadOnlyList<ITreeListBoxItem> RepresentedChildrenItems { get; }

        bool IsExpanded { get; set; }

        /// <summary>
        /// The number of represented children.
        /// </summary>
        int Count => RepresentedChildrenItems.Count;
    }
}

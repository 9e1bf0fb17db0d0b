/*
 * A tree list box item that carries a counter's instance id and supplies a double-click command
 * through IDoubleClickCommandProvider.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
using Guard;
using Microsoft.Expression.Interactivity.Core;
using System.Windows.Input;

namespace Eldeza.TableView.Visualization;

public sealed class CounterTreeItem : FilteringSortedTreeListBoxItem<FilteringTreeViewItemNode>, IDoubleClickCommandProvider
{
    public CounterTreeItem(
        string name,
        InstanceId counterId,
        ICommand? doubleClickCommand = default) : base(name)
    {
        ThrowIf.Argument.IsNull(name, nameof(name));
        CounterId = counterId;
        // When no command is passed, a no-op ActionCommand keeps DoubleClickCommand non-null for
        // consumers.
        DoubleClickCommand = doubleClickCommand ?? new ActionCommand(_ => { });
    }

    public InstanceId CounterId { get; }

    public ICommand DoubleClickCommand { get; }
}

using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The counters a mask editor offers: a group's counters as list items; choosing one raises
/// <see cref="CounterSelected"/> with the counter to insert into the mask.
/// </summary>
public interface ITableViewCountersViewModel
{
    IReadOnlyList<ITreeListBoxItem> Counters { get; }

    ITreeListBoxItem? SelectedItem { get; set; }

    CountersNames CountersNames { get; }

    InstanceId GlobalCounterId { get; }

    event EventHandler<GroupCounter>? CounterSelected;
}

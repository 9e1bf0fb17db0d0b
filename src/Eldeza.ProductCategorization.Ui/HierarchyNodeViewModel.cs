using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// A node of a checkable category tree: a catalog holding sorted nodes, or a leaf (an object) when
/// a derived node says so.
/// </summary>
public class HierarchyNodeViewModel : FilteringSortedTreeListBoxItem<HierarchyNodeViewModel>, IIsCheckedProvider
{
    private bool _isChecked;

    public HierarchyNodeViewModel(
        string name, IComparer<HierarchyNodeViewModel> itemsComparer, IReadOnlyCollection<HierarchyNodeViewModel>? items = null)
        : base(name, items, itemsComparer)
    {
        Guard.ThrowIf.Argument.IsNull(itemsComparer);
    }

    /// <summary>
    /// A catalog is no leaf, even while it holds no nodes.
    /// </summary>
    public virtual bool IsLeaf => false;

    /// <summary>
    /// A leaf keeps its own state; a catalog is checked when it holds nodes and all are checked,
    /// and checking it checks all of them.
    /// </summary>
    public bool IsChecked
    {
        get => IsLeaf ? _isChecked : Items.Count > 0 && Items.All(static item => item.IsChecked);
        set
        {
            if (!IsLeaf)
            {
                foreach (var item in Items)
                {
                    item.IsChecked = value;
                }

                return;
            }

            if (_isChecked == value)
            {
                return;
            }

            _isChecked = value;
            OnPropertyChanged(nameof(IsChecked));
        }
    }

    /// <summary>
    /// Adds the node and tells of this catalog's <see cref="IsChecked"/> whenever the node's changes.
    /// </summary>
    public void AddItemAndSubscribe(HierarchyNodeViewModel item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        AddItem(item);
        item.PropertyChanged += OnItemPropertyChanged;
    }

    private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (nameof(IsChecked).Equals(e.PropertyName, StringComparison.Ordinal))
        {
            OnPropertyChanged(nameof(IsChecked));
        }
    }
}

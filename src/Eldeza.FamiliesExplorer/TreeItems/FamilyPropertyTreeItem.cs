/*
 * Tree node for one property of a family. It keeps the parent family node, the property data and a
 * double-click command, and it can hold two optional callbacks that other code in the assembly
 * reads. The label shows the property name in italics, and the node can be created disabled.
 */
namespace Eldeza.FamiliesExplorer.TreeItems;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Microsoft.Expression.Interactivity.Core;
using System.Windows.Input;

public sealed class FamilyPropertyTreeItem :
    FilteringTreeListBoxItem<FilteringTreeViewItemNode>,
    IFamilyExplorerTreeItem,
    IDoubleClickCommandProvider
{
    public FamilyPropertyTreeItem(
        FamilyTreeItem parentFamilyTreeItem,
        IPropertyData propertyData,
        ICommand? doubleClickCommand = null,
        Action<FamilyLocationInHierarchy>? addPropertyWithFamilyLocation = null,
        Action<ConstantList<PropertyInHierarchyData>>? addNestedProperty = null,
        bool isEnabled = true)
        : base(propertyData.Name)
    {
        Guard.ThrowIf.Argument.IsNull(propertyData);
        Guard.ThrowIf.Argument.IsNull(parentFamilyTreeItem);

        ParentFamilyTreeItem = parentFamilyTreeItem;
        PropertyData = propertyData;
        // A no-op command is used when none is given, so DoubleClickCommand is never null and a
        // double-click does nothing.
        DoubleClickCommand = doubleClickCommand ?? new ActionCommand(_ => { });
        AddPropertyWithFamilyLocation = addPropertyWithFamilyLocation;
        AddNestedProperty = addNestedProperty;
        // The base constructor received the plain name; it is replaced here by italic formatted
        // text.
        Name = FormattedText.CreateItalic(propertyData.Name);
        // FamilyTreeItem may turn this off again after construction by combining it with its own
        // IsEnabled.
        IsEnabled = isEnabled;
    }

    public FamilyTreeItem ParentFamilyTreeItem { get; }

    public IPropertyData PropertyData { get; }

    public ICommand DoubleClickCommand { get; }

    /// <summary>
    /// Left null when the caller supplies no callback, so code reading these must check for null.
    /// </summary>
    internal Action<FamilyLocationInHierarchy>? AddPropertyWithFamilyLocation { get; }

    internal Action<ConstantList<PropertyInHierarchyData>>? AddNestedProperty { get; }
}

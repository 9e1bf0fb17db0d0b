using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

/// <summary>
/// The joint elements selection profile editor window's model: the profile's tree, the selected item's property grid,
/// the rule list of the selected joint element type and the issues found reading the profile.
/// </summary>
public interface IConcurrentEditJointElementsSelectionProfileViewModel : IConcurrentEditTemplateConfigurationTreeViewModel, INotifyPropertyChanged
{
    IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel { get; }

    IEditJointElementsSelectionRulesViewModel SelectionRulesViewModel { get; }

    /// <summary>
    /// The tree: the profile's root item.
    /// </summary>
    IReadOnlyList<FilteringTreeViewItemNode> ElementsTemplate { get; }

    ITemplateConfigurationTreeViewItem? SelectedTreeItem { get; set; }

    ConstantList<string> ProfileIssues { get; }
}

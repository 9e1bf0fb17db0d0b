using System.ComponentModel;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

/// <summary>
/// A selection rule item of the joint elements selection profile editor's tree; it tells of its changed properties to
/// the property grid that shows it.
/// </summary>
public interface IJointElementSelectionRuleItem : ITemplateConfigurationTreeViewItem, INotifyPropertyChanged
{
}

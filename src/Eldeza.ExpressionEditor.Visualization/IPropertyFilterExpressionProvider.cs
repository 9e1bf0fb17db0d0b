using System.Threading.Tasks;
using System.Windows;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Lets the user edit a property filter expression in a dialog.
/// </summary>
public interface IPropertyFilterExpressionProvider<TFilterExpression>
{
    /// <summary>
    /// The edited expression, or default when the dialog is cancelled.
    /// </summary>
    Task<TFilterExpression> TryProvide(Window ownerWindow, IPropertyData propertyData, TFilterExpression initialExpression,
        ITemplateConfigurationTreeViewPropertyFilterItem selectedTreeItem);
}

/*
 * Flags a column reflection tree item whose default value for absent properties contains an
 * invalid string representation of a special symbol. When one is found, the error text is built
 * from the localized property name and the offending symbol. Otherwise the result is false with an
 * empty message.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DefaultValueForAbsentPropertiesHasInvalidSpecialSymbolErrorProvider : ITableViewColumnReflectionErrorProvider
{
    public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem);

        // Only the first invalid symbol is reported, even when the value contains several.
        if (treeItem.DefaultValueForAbsentProperties.TryGetFirstInvalidStringRepresentationOfSpecialSymbol(out string invalidSpecialSymbol))
        {
            error = Strings.InvalidSpecialSymbolInProperty(ModelsRepository.BasicData.Resources.Strings.DefaultValueForAbsentProperties, invalidSpecialSymbol);
            return true;
        }

        error = string.Empty;
        return false;
    }
}

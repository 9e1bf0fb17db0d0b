/*
 * Answers whether a column, column reflection or group reflection tree item has a validation error
 * by consulting the list of error providers injected for that item kind. Each public check rejects
 * a null item and then delegates to one shared helper that walks the matching list in order. The
 * first provider that reports an error decides both the result and the message, and the providers
 * after it are not asked. The three lists are set at construction and only read afterwards.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTreeItemValidator : IConcurrentTreeItemValidator
{
    private readonly IReadOnlyList<ITableViewColumnErrorProvider> _columnErrorProviders;
    private readonly IReadOnlyList<ITableViewColumnReflectionErrorProvider> _columnReflectionErrorProviders;
    private readonly IReadOnlyList<ITableViewGroupReflectionErrorProvider> _groupReflectionErrorProviders;

    public ConcurrentTreeItemValidator(
        IReadOnlyList<ITableViewColumnErrorProvider> columnErrorProviders,
        IReadOnlyList<ITableViewColumnReflectionErrorProvider> columnReflectionErrorProviders,
        IReadOnlyList<ITableViewGroupReflectionErrorProvider> groupReflectionErrorProviders)
    {
        Guard.ThrowIf.Argument.IsNull(groupReflectionErrorProviders);
        Guard.ThrowIf.Argument.IsNull(columnReflectionErrorProviders);
        Guard.ThrowIf.Argument.IsNull(columnErrorProviders);

        _columnErrorProviders = columnErrorProviders;
        _columnReflectionErrorProviders = columnReflectionErrorProviders;
        _groupReflectionErrorProviders = groupReflectionErrorProviders;
    }

    /// <summary>
    /// Returns true with the first provider's message, or false with an empty message when no
    /// column provider reports anything.
    /// </summary>
    public bool DoesColumnHaveErrors(TableViewColumnTreeItem columnItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(columnItem);

        return DoesTreeItemHaveError(_columnErrorProviders, columnItem, out error);
    }

    public bool DoesReflectionHaveErrors(TableViewColumnReflectionTreeItem reflectionItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(reflectionItem);

        return DoesTreeItemHaveError(_columnReflectionErrorProviders, reflectionItem, out error);
    }

    public bool DoesGroupReflectionHaveErrors(TableViewGroupReflectionTreeItem groupReflectionItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(groupReflectionItem);

        return DoesTreeItemHaveError(_groupReflectionErrorProviders, groupReflectionItem, out error);
    }

    /// <summary>
    /// With an empty list, or when no provider reports an error, the result is false and error is
    /// the empty string. Example: with providers [A, B], where A finds nothing and B reports "X",
    /// the result is true with "X". If A reported "Y", the result would be "Y" and B would never
    /// run.
    /// </summary>
    private static bool DoesTreeItemHaveError<TItem>(IReadOnlyList<TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<TItem>> errorProviders, TItem item, out string error)
        where TItem : TableView.Visualization.TreeItems.ITableViewTreeItem
    {
        foreach (var provider in errorProviders.ToReadOnly())
        {
            if (provider.DoesTreeItemHaveError(item, out error))
            {
                return true;
            }
        }

        // Error is reset here because a provider that returned false may still have assigned text
        // to the out parameter.
        error = string.Empty;
        return false;
    }
}

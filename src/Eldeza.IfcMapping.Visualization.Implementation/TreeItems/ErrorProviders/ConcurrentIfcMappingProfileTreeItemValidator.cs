/*
 * Runs a list of error providers over a tree item and reports the first error found. Providers are
 * asked in list order, and the first one that returns true ends the loop. The list is fixed at
 * construction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcMappingProfileTreeItemValidator
    : IConcurrentIfcMappingProfileTreeItemValidator
{
    private readonly IReadOnlyList<IIfcMappingProfileTreeItemErrorProvider> _errorProviders;

    public ConcurrentIfcMappingProfileTreeItemValidator(IReadOnlyList<IIfcMappingProfileTreeItemErrorProvider> errorProviders)
    {
        Guard.ThrowIf.Argument.IsNull(errorProviders, nameof(errorProviders));
        _errorProviders = errorProviders;
    }

    public bool DoesTreeItemHaveErrors(IIfcMappingProfileTreeItem item,
                                       out string                 error)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Order matters: with providers [A, B], if A reports an error, B is never called and A's
        // message is the one shown.
        foreach (IIfcMappingProfileTreeItemErrorProvider errorProvider in _errorProviders)
        {
            // A provider that returns false still assigns error, but that value is overwritten by
            // the next provider or by the empty string below.
            if (errorProvider.DoesTreeItemHaveError(item, out error))
            {
                return true;
            }
        }

        // Also reached when the list is empty, giving false and an empty message.
        error = string.Empty;
        return false;
    }
}

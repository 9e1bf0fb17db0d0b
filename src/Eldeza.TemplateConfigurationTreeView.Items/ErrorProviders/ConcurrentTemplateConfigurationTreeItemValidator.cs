/*
 * Asks each injected family-filter error provider, in list order, whether a family filter item has
 * an error, and passes back the first message found. The container creates one instance for each
 * lifetime scope that matches the project lifetime tag. Tree items call it from their own error
 * checks.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTemplateConfigurationTreeItemValidator :
        IConcurrentTemplateConfigurationTreeItemValidator
    {
        private readonly IReadOnlyList<ITemplateConfigurationFamilyFilterErrorProvider>
            _familyFilterErrorProviders;

        public ConcurrentTemplateConfigurationTreeItemValidator(
            IReadOnlyList<ITemplateConfigurationFamilyFilterErrorProvider> familyFilterErrorProviders)
        {
            // A null list fails here, so later calls can enumerate the providers without a check.
            Guard.ThrowIf.Argument.IsNull(familyFilterErrorProviders, nameof(familyFilterErrorProviders));

            _familyFilterErrorProviders = familyFilterErrorProviders;
        }

        /// <summary>
        /// Returns true with the first reporting provider's message and skips the rest of the
        /// providers. With an empty list, or when no provider reports an error, it returns false
        /// and sets error to string.Empty.
        /// </summary>
        public bool DoesFamilyFilterHaveErrors(
            TemplateConfigurationFamilyFilterItem familyFilterItem,
            out string error)
        {
            Guard.ThrowIf.Argument.IsNull(familyFilterItem, nameof(familyFilterItem));

            using (var enumerator = _familyFilterErrorProviders.ToReadOnly().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.DoesTreeItemHaveError(familyFilterItem, out error))
                    {
                        return true;
                    }
                }
            }

            error = string.Empty;
            return false;
        }
    }
}

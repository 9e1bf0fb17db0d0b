/*
 * Reports every documentation set in the project whose content is mixed, with one error message
 * per set keyed by the set's repository object id and worded with the set name. Because the set
 * name is the data kept for each message, renaming a set that stays mixed hides its message and
 * shows a new one with the new name.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMixedDocumentationSetsNotifier :
    ConcurrentIncorrectProductsNotifier<RepositoryObjectId, string, ProjectDocumentationSetsData>
{
    public ConcurrentMixedDocumentationSetsNotifier(IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog)
        : base(clientRepository, notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, string> GetIncorrectProducts(
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        var setsWithInternalErrors = new Dictionary<RepositoryObjectId, string>();
        foreach (IDataCacheEntry<IProductData> set in clientRepository.GetProjectDocumentationSetsData().Sets)
        {
            // Sets whose cached data cannot be read are left out, so any existing message for such
            // a set is hidden on this update.
            if (set.TryGetData(out IProductData? setData))
            {
                if (setData.GetDocumentationSetContent().IsMixed)
                {
                    string setName = setData.ProductName.Name;
                    // Dictionary.Add throws if two sets share the same data object id.
                    setsWithInternalErrors.Add(set.Id.DataObjectId, setName);
                }
            }
        }

        return setsWithInternalErrors;
    }

    protected override string GetMessage(string setName)
    {
        Guard.ThrowIf.Argument.IsNull(setName, nameof(setName));

        return Resources.Strings.DocumentationSetContainsMainSetSheetsAndDocuments(setName);
    }
}

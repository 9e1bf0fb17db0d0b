/*
 * Decides whether the current CAD document is itself a product in the DocumentationSets category,
 * and gives that product's model id as the set id. It gets the current document's id, then scans
 * the client repository's products for one with the same model id. The container keeps one
 * instance per project lifetime scope.
 */
using Eldeza.CadCommands;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCurrentDocumentationSheetProvider : IConcurrentCurrentDocumentationSheetProvider
{
    private readonly IConcurrentCurrentDocumentProvider _currentDocumentProvider;

    private readonly IConcurrentClientRepository _clientRepository;

    public ConcurrentCurrentDocumentationSheetProvider
    (
        IConcurrentCurrentDocumentProvider currentDocumentProvider,
        IConcurrentClientRepository        clientRepository
    )
    {
        Guard.ThrowIf.Argument.IsNull(currentDocumentProvider);

        Guard.ThrowIf.Argument.IsNull(clientRepository);

        _currentDocumentProvider = currentDocumentProvider;
        _clientRepository        = clientRepository;
    }

    /// <summary>
    /// Discards the id; true only when TryGetCurrentDocumentationSetId finds a matching product in
    /// the DocumentationSets category.
    /// </summary>
    public Boolean IsCurrentDocumentDocumentationSheet()
    {
        return TryGetCurrentDocumentationSetId(out _);
    }

    public Boolean TryGetCurrentDocumentationSetId(out ModelId setId)
    {
        // Set first so that the out value is default on every false return.
        setId = default;

        // No current document means no set, so the method returns false before reading the
        // repository.
        if (_currentDocumentProvider.TryGetCurrentDocument(out var currentDocumentationSheetId) == false)
        {
            return false;
        }

        // Stops at the first product whose model id equals the document's. A match in another
        // category returns false without looking further, and no match returns false after the
        // loop.
        foreach (var entry in _clientRepository.GetProductsData().Products)
        {
            var productId = entry.Id.DataObjectId.ModelId;

            // Reads as (productId == document model id) == false, so products with other ids are
            // skipped.
            if (productId == currentDocumentationSheetId.DataObjectId.ModelId == false)
            {
                continue;
            }

            if (entry.IsEntryOfGivenCategoryProduct(Eldeza.ModelsRepository.BasicData.BuiltInCategories.DocumentationSets) == false)
            {
                return false;
            }

            setId = productId;

            return true;
        }

        return false;
    }
}

/*
 * Points a product view at the system and construction that trace routing should use.
 * TryConfigureView sets the current system first and the construction second, stopping with false
 * at the first failure. For the system, it adds the selection family if needed and skips the work
 * when the ids already match. Otherwise it imports the program product through the import helper
 * and stores the imported id. For the construction, it checks that the id exists in the product's
 * construction tree, adds the construction view families on demand and writes the id only when it
 * differs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewForTraceRoutingConfigurator : IConcurrentViewForTraceRoutingConfigurator
{
    private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;

    public ConcurrentViewForTraceRoutingConfigurator(IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
    {
        ThrowIf.Argument.IsNull(programRepositoriesImportHelper);

        _programRepositoriesImportHelper = programRepositoriesImportHelper;
    }

    public bool TryConfigureView(
        IProduct product,
        IProductView view,
        TraceSystemAndConstruction systemAndConstruction,
        RepositoryWriteAccess writeAccess)
    {
        ThrowIf.Argument.IsNull(product);
        ThrowIf.Argument.IsNull(view);
        // If the system step fails, the construction is left as it was, though a system selection
        // family added along the way remains on the view.
        ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized);

        if (!TrySetCurrentSystem(view, systemAndConstruction.SystemId, writeAccess))
        {
            return false;
        }

        return TrySetCurrentConstruction(product, view, systemAndConstruction.ConstructionId);
    }

    private bool TrySetCurrentSystem(IProductView view, ProductId systemId, RepositoryWriteAccess writeAccess)
    {
        // A view without a system selection gets one added before the comparison.
        if (!view.TryGetPredefinedFamily<Eldeza.ModelsRepository.BasicData.ICurrentSystemSelection>(out var currentSystemSelection))
        {
            currentSystemSelection = view.AddPredefinedFamilyOrThrow<Eldeza.ModelsRepository.BasicData.ICurrentSystemSelection>();
        }

        // Ids are compared by model object id only, so a matching system returns true without any
        // import.
        if (new ProductId(currentSystemSelection.Facade().SystemId).EqualsByModelObjectId(systemId))
        {
            return true;
        }

        if (!TryEnsureImported(writeAccess, systemId, out var actualSystemId))
        {
            return false;
        }

        // The stored value is the id of the imported product, which can differ from the requested
        // systemId.
        currentSystemSelection
            .EditableFacade()
            .SetProperty(s => s.SystemId, actualSystemId.RepositoryObjectId);

        return true;
    }

    private bool TryEnsureImported
    (
        RepositoryWriteAccess writeAccess,
        ProductId systemId,
        out ProductId actualSystemId
    )
    {
        actualSystemId = ProductId.Empty;

        // An empty systemId needs no import: it succeeds with ProductId.Empty, which the caller
        // then writes as the selection.
        if (systemId.IsEmpty())
        {
            return true;
        }

        // The product is fetched or imported through the cloning repository access obtained from
        // writeAccess.
        if (!_programRepositoriesImportHelper.TryGetOrImportProgramProduct(systemId.ModelId, writeAccess.GetCloningRepositoryAccess(), out var system))
        {
            return false;
        }

        // An imported product without the ISystem family is rejected, and the current selection
        // stays unchanged.
        if (!system.ContainsPredefinedFamilies<Eldeza.ModelsRepository.BasicData.ISystem>())
        {
            return false;
        }

        actualSystemId = system.Id;

        return true;
    }

    private static bool TrySetCurrentConstruction(
       IProduct product,
       IProductView view,
       ProductInstanceId constructionId)
    {
        // A valid id that is missing from the product's construction tree fails before the view is
        // touched; an invalid id means no construction and skips the check.
        if (constructionId.IsValid &&
            !Eldeza.Constructions.ConstructionNavigation.TryGetConstructionInTree(product.AsReadOnly(), constructionId, out _))
        {
            return false;
        }

        if (!view.TryGetPredefinedFamily<Eldeza.ModelsRepository.BasicData.Constructions.IViewCurrentConstruction>(out var viewCurrentConstruction))
        {
            // With no construction family on the view and no construction requested, there is
            // nothing to clear.
            if (!constructionId.IsValid)
            {
                return true;
            }

            // Adds the construction families to the product's views and then reads the family
            // again; if it is still missing, the method returns false.
            Eldeza.Constructions.ConstructionViewFamilies.EnsureAddedToViews(product);

            if (!view.TryGetPredefinedFamily<Eldeza.ModelsRepository.BasicData.Constructions.IViewCurrentConstruction>(out viewCurrentConstruction))
            {
                return false;
            }
        }

        // The id is written only on a change, so a view that already shows this construction is
        // not edited.
        if (viewCurrentConstruction.Facade().ConstructionId == constructionId)
        {
            return true;
        }

        viewCurrentConstruction.EditableFacade()
            .SetProperty(s => s.ConstructionId, constructionId);

        return true;
    }
}

/*
 * Works out where a product being inserted into a view should be attached in the construction
 * tree. The repository is asked for mapping candidates for the destination model, view and
 * inserted model. A single resolved construction becomes the insertion target directly. Several
 * candidates open a modal dialog so the user can pick one. Every other outcome becomes a failure
 * message. The result has three states: a failure, success with no value when the user cancels,
 * and success with insertion details that may or may not carry a construction target.
 */
namespace Eldeza.CadConstructions.CadIntegration;

using System.Diagnostics.CodeAnalysis;

using Eldeza.CadPlatform.Tasks;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientCommands.SelectConstruction;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Wpf;
using Eldeza.Functional;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionInsertionResolver : IProductInsertionResolver
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentDataCache<IProductData> _productDataCache;
    private readonly IModalWindowService _modalWindowService;

    public ConstructionInsertionResolver(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCache<IProductData> productDataCache,
        IModalWindowService modalWindowService)
    {
        ThrowIf.Argument.IsNull(commandsClient);
        ThrowIf.Argument.IsNull(productDataCache);
        ThrowIf.Argument.IsNull(modalWindowService);
        _commandsClient = commandsClient;
        _productDataCache = productDataCache;
        _modalWindowService = modalWindowService;
    }

    /// <summary>
    /// The caller resumes on the CAD thread after the repository command, which lets Choose open a
    /// modal window directly.
    /// </summary>
    public async CadTask<Fallible<Optional<InsertionDetails>>> ResolveAsync(
        ModelId destinationProductId,
        ViewId viewId,
        ProductId productToInsertId)
    {
        // Only the model id of the inserted product is sent; the full product id is kept for
        // looking up the product's name.
        ICommandResult<Optional<ConstructionMappingResolution>> commandResult =
            await _commandsClient
                .ExecuteCommandAsync(new SelectConstructionMappingCandidatesCommand(destinationProductId, viewId, productToInsertId.ModelId))
                .ContinueOnCadThread();

        if (!commandResult.TryGetOutput(out Optional<ConstructionMappingResolution> resolution))
        {
            return Fallible<Optional<InsertionDetails>>.Failure(Strings.CannotSelectConstructions);
        }
        // With no resolution at all, insertion goes ahead with empty details and no construction
        // target. This differs from the empty Optional that Choose returns on cancel.
        if (!resolution.HasValue)
        {
            return Fallible<Optional<InsertionDetails>>.Success(InsertionDetails.Empty);
        }

        if (resolution.Value.TryGetResolvedConstruction(out ProductInstanceId constructionId))
        {
            return MappedTo(constructionId);
        }

        if (resolution.Value.TryGetUnresolvedCandidates(out var candidates))
        {
            return Choose(productToInsertId, candidates);
        }

        // Only the several-root-constructions case gets its own message. Any other absence, or a
        // resolution of none of the three kinds, falls through to the generic failure below.
        if (resolution.Value.TryGetDestinationTreeAbsence(out var absence))
        {
            if (absence is ConstructionTreeAbsence.SeveralRootConstructions)
            {
                return Fallible<Optional<InsertionDetails>>.Failure(Strings.SeveralRootConstructions);
            }
        }

        return Fallible<Optional<InsertionDetails>>.Failure(Strings.NoConstructionForInsertion);
    }

    /// <summary>
    /// The dialog writes the user's pick into the shared choice object. A null or false dialog
    /// result counts as a cancel and yields success without a value.
    /// </summary>
    private Fallible<Optional<InsertionDetails>> Choose(
        ProductId productToInsertId,
        ConstantList<ConstructionCandidate> candidates)
    {
        var choice = new ConstructionChoice(GetProductName(productToInsertId), candidates.AsReadOnly());
        var dialog = new SelectConstructionWindow(new SelectConstructionViewModel(choice));
        if (!_modalWindowService.ShowDialogOnOwner(dialog).GetValueOrDefault())
        {
            return Fallible<Optional<InsertionDetails>>.Success(Optional<InsertionDetails>.None);
        }
        var selectedCandidate = choice.SelectedCandidate;
        // A confirmed dialog is expected to have a selected candidate, so a missing one throws
        // instead of being treated as a cancel.
        ThrowIf.Variable.IsNull(selectedCandidate);
        return MappedTo(selectedCandidate.ConstructionId);
    }

    /// <summary>
    /// The product to insert must already be in the client data cache; otherwise the invariant
    /// check throws before the dialog is built.
    /// </summary>
    private string GetProductName(ProductId productId)
    {
        bool isProductInCache = _productDataCache.TryGetCacheEntry(productId.AsUntyped(), out IDataCacheEntry<IProductData>? product);
        ThrowIf.Invariant.Failed(isProductInCache, "Product to insert is missing in the client data cache");
        return product!.GetProductName();
    }
    /// <summary>
    /// Wraps the construction id as the only target on otherwise empty insertion details.
    /// </summary>
    private static Fallible<Optional<InsertionDetails>> MappedTo(ProductInstanceId constructionId) =>
        Fallible<Optional<InsertionDetails>>.Success(InsertionDetails.Empty.With(new ConstructionInsertionTarget(constructionId)));
}

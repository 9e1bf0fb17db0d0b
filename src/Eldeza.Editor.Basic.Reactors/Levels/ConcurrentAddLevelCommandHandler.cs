/*
 * Fills in the hooks of the shared product-instance insertion base for level commands: the level
 * product is looked up by the command's id, insertion errors are reworded as a component-instance
 * error, and the new instance's placement, number and name are written through editable facades.
 * The inserter and transaction description are passed up to the base, and this class keeps no
 * state of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Reactors.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Levels;

/// <summary>
/// Handles <see cref="AddLevelCommand"/>: inserts an instance of the level product into the product
/// on the view, places it by the command's transformation and writes the level's number and name;
/// a failure rolls the transaction back and answers with its error.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddLevelCommandHandler
    : ConcurrentInsertProductInstanceCommandHandlerBase<AddLevelCommand>
{
    public ConcurrentAddLevelCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter)
        : base(repository, productInstanceInserter, TransactionDescription.AddingLevel)
    {
    }

    protected override bool TryGetInsertedProduct(
        RepositoryWriteAccess writeAccess,
        AddLevelCommand command,
        [MaybeNullWhen(false)] out IProduct product,
        [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // A missing product yields the components-not-found message and leaves the product unset.
        // A found one yields a null message, which is what the return value tests.
        errorMessage = writeAccess.TryGetProduct(command.LevelProductId, out product) ? null : Strings.OneOrMoreComponentsNotFound;
        return errorMessage is null;
    }

    protected override string FormatInsertionError(string errorDescription) =>
        Strings.CantInsertComponentInstance(errorDescription);

    protected override void OnInstanceInserted(
        AddLevelCommand command,
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        // Both families must exist on the inserted instance. GetPredefinedFamilyOrThrow throws
        // otherwise, which stops the property writes that follow.
        productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
            .SetProperty(m => m.Transformation, command.Transformation);
        var levelFacade = productInstance.GetPredefinedFamilyOrThrow<ILevel>().EditableFacade();
        // The level number is stored in the family's Label property.
        levelFacade.SetProperty(l => l.Label, command.LevelNumber);
        levelFacade.SetProperty(l => l.LevelName, command.LevelName);
    }
}

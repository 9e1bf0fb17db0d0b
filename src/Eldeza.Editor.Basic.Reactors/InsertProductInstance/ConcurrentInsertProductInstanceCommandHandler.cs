/*
 * Handles the general insert-instance command. The inserted product is looked up by
 * command.InsertedProductId through the write access, and failures are worded with the
 * component-instance message. After insertion, OnInstanceInserted sets the instance's
 * transformation, which may first have its height snapped to the current construction. It then
 * passes the destination product, the new instance and the command's details to each injected
 * modifier in list order. GetInsertionDetails hands the command's Details to the base.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.ValueObjects.Common;
using RepositoryCommandsStrings = Eldeza.RepositoryCommands.Base.Resources.Strings;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertProductInstanceCommandHandler
    : ConcurrentInsertProductInstanceCommandHandlerBase<InsertProductInstanceCommand>
{
    /// <summary>
    /// An empty list is accepted. In that case the instance gets no further changes after its
    /// transformation is set.
    /// </summary>
    private readonly IReadOnlyList<IInsertedProductInstanceModifier> _insertedInstanceModifiers;

    public ConcurrentInsertProductInstanceCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter,
        IReadOnlyList<IInsertedProductInstanceModifier> insertedInstanceModifiers)
        : base(repository, productInstanceInserter, TransactionDescription.AddingNewProductInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceInserter);
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(insertedInstanceModifiers);
        _insertedInstanceModifiers = insertedInstanceModifiers;
    }

    protected override InsertionDetails GetInsertionDetails(InsertProductInstanceCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        return command.Details;
    }

    protected override bool TryGetInsertedProduct(
        RepositoryWriteAccess writeAccess,
        InsertProductInstanceCommand command,
        [MaybeNullWhen(false)] out IProduct product,
        [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        // A failed lookup resets product to null and reports the repository's
        // cannot-access-product message.
        if (!writeAccess.TryGetProduct(command.InsertedProductId, out product))
        {
            product = null;
            errorMessage = RepositoryCommandsStrings.CannotAccessProduct;
            return false;
        }

        errorMessage = null;
        return true;
    }

    protected override string FormatInsertionError(string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(errorDescription);
        return Strings.CantInsertComponentInstance(errorDescription);
    }

    protected override void OnInstanceInserted(
        InsertProductInstanceCommand command,
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(productView);
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        var spaceGraphicModel =
            productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
        // The transformation is written before any modifier runs. The modifiers then run in the
        // order of the injected list.
        var transformation = GetInsertionTransformation(command, destinationProduct, productView);
        spaceGraphicModel.EditableFacade()
            .SetProperty(m => m.Transformation, transformation);

        foreach (var modifier in _insertedInstanceModifiers)
        {
            modifier.Modify(destinationProduct, productInstance, command.Details);
        }
    }

    private static TransformationMatrix GetInsertionTransformation(
        InsertProductInstanceCommand command,
        IProduct destinationProduct,
        IProductView productView)
    {
        // The command's transformation is used unchanged when the command does not allow fixing
        // the insert point, or when no current construction placement can be read from the
        // destination product and view.
        if (!command.CanFixInsertPointByCurrentConstruction
            || !ConstructionViewFamilies.TryGetCurrentConstructionPlacement(
                destinationProduct.AsReadOnly(),
                productView.AsReadOnly(),
                out var constructionPlacement))
        {
            return command.Transformation;
        }

        // Only the height is replaced: X and Y come from the command, and Z comes from the
        // construction placement. For example, a command translation of (10, 20, 5) with a
        // construction at Z 300 gives (10, 20, 300).
        var translation = command.Transformation.Translation;
        var normalizedTranslation =
            new Position3D(translation.X, translation.Y, constructionPlacement.Translation.Z);
        // The axes are copied from the command untouched, so the rotation and scale of the
        // insertion are kept.
        var xAxis = command.Transformation.XAxis;
        var yAxis = command.Transformation.YAxis;
        var zAxis = command.Transformation.ZAxis;

        return new TransformationMatrix(in normalizedTranslation, in xAxis, in yAxis, in zAxis);
    }
}

/*
 * Adds a new view clip reference to a target product view inside one repository transaction.
 * TryHandle runs Execute within the transaction and hands back the output Execute produced.
 * Execute checks, in this order, the target view, the source view, whether the source may be
 * placed on the target sheet, and the base outline, and it returns a failed output at the first
 * problem. Only when every check passes does it create the reference and fill in its name, source,
 * transformations, outline and height.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.Editor.Basic.Reactors.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertViewClipReferenceCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, InsertViewClipReferenceCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentInsertViewClipReferenceCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(InsertViewClipReferenceCommand input,
                          [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        // Filled in from inside the transaction callback, because a lambda cannot assign the out
        // parameter directly.
        IFallibleCommandOutput<EmptyOutput>? outputResult = null;
        var result = _repository.TryExecuteTransaction(access =>
        {
            outputResult = Execute(access, input);
        }, TransactionDescription.AddingViewClipReference);

        if (result)
        {
            // A successful transaction is expected to have run the callback. A null here means
            // that contract was broken, so the guard throws rather than returning true with a null
            // output.
            Guard.ThrowIf.Variable.IsNull(outputResult, nameof(outputResult));
            output = outputResult;
            return true;
        }
        else
        {
            // When the transaction itself fails, no output is reported, even if Execute had
            // already produced one.
            output = null;
            return result;
        }
    }

    private static IFallibleCommandOutput<EmptyOutput> Execute(RepositoryWriteAccess access,
                                                              InsertViewClipReferenceCommand input)
    {
        // The target view is fetched through write access because the new reference is added to
        // it.
        if (!access.TryGetProductView(input.TargetViewId, out var targetView))
        {
            return FallibleCommandOutput.Fail(Strings.CannotAccessProductView);
        }

        // The source view needs only read access, but it must be a product-space DWG view; any
        // other view kind is reported as inaccessible.
        if (!access.ReadAccess.TryGetProductView<IReadOnlyProductSpaceDwgView>(input.SourceViewId, out var sourceView))
        {
            return FallibleCommandOutput.Fail(Strings.CannotAccessSourceView);
        }

        if (PlaceOnSheetValidator.TryGetError(access.ReadAccess, targetView.AsReadOnly(), input.SourceViewId, out var placeOnSheetError))
        {
            return FallibleCommandOutput.Fail(placeOnSheetError);
        }

        var baseContour = input.BaseContour;

        // An invalid outline stops the command here, and the validation error is turned into its
        // message text.
        if (ClipContourGeometry.TryGetContourValidationError(baseContour, out var contourError))
        {
            return FallibleCommandOutput.Fail(contourError.ToMessage());
        }

        // The stored outline is the one moved onto the bottom plane, not the outline as the
        // command sent it.
        var baseContourOnBottomPlane = ClipContourGeometry.NormalizeToBottomPlane(baseContour);

        var sourceModel = access.ReadAccess.GetProduct(input.SourceViewId.ModelId);

        // Every earlier Fail return happens before this point, so a rejected command never adds a
        // reference. The name joins the source product's name and the source view's name through
        // ViewDisplayName.Format.
        targetView.AddPredefinedFamily<IViewClipReference>().EditableFacade()
            .SetProperty(reference => reference.Name,
                         ViewDisplayName.Format(sourceModel.GetProductName(), sourceView.GetViewName()))
            .SetProperty(reference => reference.SourceViewId, input.SourceViewId)
            .SetProperty(reference => reference.Transformation, input.Transformation)
            .SetProperty(reference => reference.BaseContour, baseContourOnBottomPlane.AsReadOnly())
            .SetProperty(reference => reference.Height, input.Height)
            .SetProperty(reference => reference.ContentTransformation, input.ContentTransformation);

        return FallibleCommandOutput.Success();
    }
}

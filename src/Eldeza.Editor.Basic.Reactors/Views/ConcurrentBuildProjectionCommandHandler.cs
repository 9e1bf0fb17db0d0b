/*
 * Creates a 2D projection DWG view from an existing 3D space DWG view of a product, using the
 * command's projection matrix, and returns the new view's id and DWG file name. The base class
 * receives the repository and the transaction info and calls TryExecute with a write access. Each
 * failed check returns false with exactly one localized message. On success errorMessages is null
 * and output is set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBuildProjectionCommandHandler : ConcurrentRollbackOnFailureCommandHandler<DwgProductViewData, BuildProjectionCommand>
{
    private readonly IConcurrentDwgViewCreator _dwgViewCreator;

    public ConcurrentBuildProjectionCommandHandler(IConcurrentRepository concurrentRepository, IConcurrentDwgViewCreator dwgViewCreator) : 
        base(concurrentRepository, new TransactionInfo(TransactionDescription.BuildingOfProjection, TransactionMode.Default))
    {
        Argument.IsNull(dwgViewCreator);
        Argument.IsNull(concurrentRepository);
        _dwgViewCreator = dwgViewCreator;
    }

    protected override bool TryExecute(BuildProjectionCommand command, RepositoryWriteAccess writeAccess, [MaybeNullWhen(false)] out DwgProductViewData output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Argument.IsNull(command);
        output = null;
        
        // The product is found through the model id inside the view's data object id.
        if (!writeAccess.TryGetProduct(command.ViewId.DataObjectId.ModelId, out var repositoryObject))
        {
            errorMessages = new[] { RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
            return false;
        }

        // The typed lookup accepts only space DWG views, so other view kinds fail with
        // CannotAccessProductView.
        if (!writeAccess.ReadAccess.TryGetProductView<IReadOnlyProductSpaceDwgView>(command.ViewId, out var baseProductView))
        {
            errorMessages = new[] { Resources.Strings.CannotAccessProductView };
            return false;
        }
        
        // IsValid3DView rejects views that lack the space parameters facade or already show a
        // projection.
        if (!IsValid3DView(baseProductView))
        {
            errorMessages = new[] { Resources.Strings.FailedToConvertViewToProjection };
            return false;
        }

        // The new view is named with the localized View2D string and carries the command's
        // projection matrix.
        var viewData = ProductDwgViewCreationData.CreateDataWithProjection(Resources.Strings.View2D, command.ProjectionMatrix);

        // The new view is created in the same product, with families cloned from the base view
        // where the creator can.
        var productView = _dwgViewCreator.CreateViewCloningFamiliesIfPossible(repositoryObject, viewData, baseProductView, writeAccess.GetCloningRepositoryAccess());
        // The returned file name is read from the new view's own parameters facade.
        if (!productView.TryGetPredefinedFacade<IDwgViewParameters>(out var parameters))
        {
            errorMessages = new[] { Resources.Strings.CannotAccessFamily };
            return false;
        }

        errorMessages = null;
        output = new DwgProductViewData(productView.Id, parameters.DwgFileName);
        return true;
    }

    private static bool IsValid3DView(IReadOnlyProductSpaceDwgView view) =>
        view.TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var parameters) && parameters.ShowProjection == false;
}

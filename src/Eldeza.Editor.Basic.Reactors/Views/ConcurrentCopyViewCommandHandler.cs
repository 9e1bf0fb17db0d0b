/*
 * Duplicates a product view within its product in one write transaction. It clones the view, sets
 * the clone's DWG file name, adds the clone to the product and appends a copy postfix to its path
 * name. A missing product or view ends the lambda without changes. Failures after cloning throw
 * ValueCannotBeSetException with FailedToCloneView, and that exception leaves the transaction
 * lambda. Output is always a default EmptyOutput.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using TransactionDescription = Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCopyViewCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CopyViewCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly ICloner _cloner;
    private readonly IConcurrentDwgFileNameUpdater _dwgFileNameUpdater;
    private readonly IConcurrentFamilyFacadeFieldIdProvider _fieldIdProvider;

    public ConcurrentCopyViewCommandHandler(IConcurrentRepository repository, ICloner cloner, IConcurrentDwgFileNameUpdater dwgFileNameUpdater,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Argument.IsNull(repository);
        Argument.IsNull(cloner);
        Argument.IsNull(dwgFileNameUpdater);
        Argument.IsNull(fieldIdProvider);
        _repository = repository;
        _cloner = cloner;
        _dwgFileNameUpdater = dwgFileNameUpdater;
        _fieldIdProvider = fieldIdProvider;
    }

    public bool TryHandle(CopyViewCommand input, out EmptyOutput output)
    {
        Argument.IsNull(input);
        output = default;
        return _repository.TryExecuteTransaction(writeAccess =>
            {
                // The owning product comes from the model id in the view's data object id.
                if (!writeAccess.TryGetProduct(input.ViewId.DataObjectId.ModelId, out var repositoryObject))
                {
                    return;
                }
                if (!writeAccess.ReadAccess.TryGetProductView(input.ViewId, out var currentView))
                {
                    return;
                }
                // The cloner works on a list, so the single source view is wrapped in a
                // one-element list.
                var list = ConstantList.Create<IReadOnlyProductView>(currentView);
                // The view is cloned into the same product, and GetClone maps the source view to
                // its copy.
                var clonedView = _cloner.CloneToModel(writeAccess.GetCloningRepositoryAccess(), repositoryObject, list)
                    .GetClone<IProductView>(currentView);
                // The file name is updated before the clone is added, so the copy gets a name
                // derived from its own id.
                if (!_dwgFileNameUpdater.TryHandle(clonedView))
                {
                    throw new ValueCannotBeSetException(Resources.Strings.FailedToCloneView);
                }
                repositoryObject.AddView(clonedView);
                // This check runs after AddView, so a throw here happens with the copy already
                // added within the transaction.
                if (!clonedView.TryGetPredefinedFamily<IViewPath>(out var viewPath))
                {
                    throw new ValueCannotBeSetException(Resources.Strings.FailedToCloneView);
                }
                // Only the path's constant name gets the postfix, using the field id provider to
                // locate the field.
                viewPath.AddCopyPostfixToConstantName(_fieldIdProvider);
            }, 
            TransactionDescription.AddingViewCopy);
    }
}

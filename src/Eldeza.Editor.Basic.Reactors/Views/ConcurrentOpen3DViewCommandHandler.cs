/*
 * Handles an Open3DViewCommand by finding or creating the product's 3D view and publishing an
 * event that opens its DWG document. Each pass reads the product through a transactional
 * connection. It reports a failure if the product is missing or carries IDwgViewIsForbidden. It
 * reuses the first space DWG view whose ShowProjection is false. Otherwise it creates one through
 * IConcurrentDwgViewCreator inside a transaction and repeats the pass while the repository is
 * busy. The view id and file name collected along the way are what the published
 * OpenDwgViewEventArgs carries.
 */
using System;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;
using Prisarix.Common.Extensions;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOpen3DViewCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, Open3DViewCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDwgViewCreator _viewCreator;

    public ConcurrentOpen3DViewCommandHandler(
        IConcurrentRepository repository,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDwgViewCreator viewCreator)
    {
        Guard.ThrowIf.Argument.IsNull(viewCreator);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _eventPublisher = eventPublisher;
        _viewCreator = viewCreator;
    }

    /// <summary>
    /// Returns true on every path; failures reach the caller only through output, which stays
    /// Success when the transaction ends in a status other than Success or RepositoryIsBusy.
    /// </summary>
    public bool TryHandle(Open3DViewCommand input, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        DwgProductViewData? outVewData = null;
        output = FallibleCommandOutput.Success();

        var applyStatus = RepositoryTransactionApplyStatus.RepositoryIsBusy;

        // The loop repeats only while the transaction reports the repository busy; each pass opens a fresh
        // connection and looks for an existing 3D view again, so a view added concurrently is
        // reused rather than duplicated.
        do
        {
            using var connection = _repository.TransactionalConnection();
            if (!connection.TryGetProduct(input.ProductId, out var product))
            {
                output = FallibleCommandOutput.Fail(Events.Resources.Strings.FailedToGetProduct);
                return true;
            }

            if (product.ContainsPredefinedFamilies<IDwgViewIsForbidden>())
            {
                output = FallibleCommandOutput.Fail(Events.Resources.Strings.CannotAddViewToProduct);
                return true;
            }

            // A view counts as the 3D view only if it is a space DWG view with
            // ISpaceDwgViewParameters whose ShowProjection is false; views without that facade are
            // skipped.
            var view3D = product.ModelViewsRead.FirstOrDefault(v =>
            {
                if (v is not IReadOnlyProductSpaceDwgView view)
                {
                    return false;
                }

                return view.TryGetPredefinedFacade(out ISpaceDwgViewParameters? spaceDwgViewParameters) &&
                    !spaceDwgViewParameters.ShowProjection;
            });

            if (view3D is not null)
            {
                // A reused view must have IDwgViewParameters, because the OrThrow lookup does not
                // fall back.
                var dwgFileName = view3D.GetPredefinedFacadeOrThrow<IDwgViewParameters>().DwgFileName;
                outVewData = new DwgProductViewData(view3D.Id, dwgFileName);
                break;
            }

            // The new view is named from Strings.View3D with ShowProjection false, so it gets no
            // template or isometric families and matches the check used above to find it next
            // time.
            var creationData = new ProductDwgViewCreationData(Strings.View3D, false);
            applyStatus = TryAddDwgView(product.Id, creationData, connection, out var viewData);
            if (applyStatus is RepositoryTransactionApplyStatus.Success)
            {
                outVewData = new DwgProductViewData(viewData.ViewId, viewData.DwgFileName);
            }
        }
        while (applyStatus is RepositoryTransactionApplyStatus.RepositoryIsBusy);

        // No event is published when the transaction ended in a status other than Success or
        // RepositoryIsBusy, because no view data was captured.
        if (outVewData is not null)
        {
            var viewDescriptor = new ViewDwgDocumentDescriptor(outVewData.ViewId, outVewData.DwgFileName, false);
            _eventPublisher.Publish(typeof(object), new OpenDwgViewEventArgs(viewDescriptor));
        }

        return true;
    }

    /// <summary>
    /// Creates the view inside a transaction and returns the Apply status; productViewData holds
    /// the created view's id and file name only if the callback reached that point, otherwise null.
    /// </summary>
    private RepositoryTransactionApplyStatus TryAddDwgView(
        ProductId productId,
        ProductDwgViewCreationData creationData,
        IRepositoryTransactionalReadConnection transactionalConnection,
        out DwgProductViewData? productViewData)
    {
        DwgProductViewData? viewData = null;
        var status = transactionalConnection.Transaction.Do(connection =>
        {
            // The product is read again through the transaction's own connection, which is the one
            // the view is added through; a missing product or a view without IDwgViewParameters
            // throws inside the callback.
            if (!connection.TryGetProduct(productId, out var product))
            {
                throw new ArgumentException($"Product with {productId} not found");
            }

            var view = _viewCreator.CreateView(product, creationData);
            if (view.TryGetPredefinedFacade(out IDwgViewParameters? dwgViewParameters))
            {
                viewData = new DwgProductViewData(view.Id, dwgViewParameters.DwgFileName);
            }
            else
            {
                throw new ArgumentException("Family IDwgViewParameters not found");
            }
        }).Apply(new ModelsRepository.DataProvider.TransactionDescriptions.TransactionInfo(
            ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.AddingView,
            ModelsRepository.DataProvider.TransactionDescriptions.TransactionMode.Default));

        productViewData = viewData;
        return status;
    }
}

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ViewDocuments;

namespace Eldeza.ProductViewsNavigation;

/// <summary>
/// Takes the user to the source view of a table or of a view clip reference: opens its drawing as
/// the project explorer does, or asks the explorer to select the view in its tree.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSourceViewNavigator : IConcurrentTableSourceViewNavigator, IConcurrentClipSourceViewNavigator
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentSourceViewNavigator(IConcurrentRepository repository, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _repository = repository;
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// Only a space drawing view has a drawing to open; the view documents' open handler opens it
    /// or brings it to the front.
    /// </summary>
    public bool TryOpenSourceView(ViewId sourceViewId)
    {
        ViewDwgDocumentDescriptor descriptor;
        using (var readConnection = _repository.ReadConnection())
        {
            if (!readConnection.TryGetProductView(sourceViewId, out IReadOnlyProductSpaceDwgView? view)
                || !view.TryGetPredefinedFacade(out IDwgViewParameters? dwgViewParameters)
                || !view.TryGetPredefinedFacade(out ISpaceDwgViewParameters? spaceDwgViewParameters))
            {
                return false;
            }

            descriptor = new ViewDwgDocumentDescriptor(sourceViewId, dwgViewParameters.DwgFileName, spaceDwgViewParameters.ShowProjection);
        }

        _eventPublisher.Publish(typeof(object), new OpenDwgViewEventArgs(descriptor));
        return true;
    }

    /// <summary>
    /// The explorer's model selects the view on the UI thread once it gets the request.
    /// </summary>
    public bool TrySelectSourceViewInTree(ViewId sourceViewId)
    {
        using (var readConnection = _repository.ReadConnection())
        {
            if (!readConnection.TryGetProductView(sourceViewId, out _))
            {
                return false;
            }
        }

        _eventPublisher.Publish(typeof(object), new ViewSelectionInTreeRequestedEventArgs(sourceViewId));
        return true;
    }
}

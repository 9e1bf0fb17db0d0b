/*
 * Creates the view representation for axis family data shown in a space drawing view. The
 * container gives the creator the event publisher and the list of axis representations. Each call
 * wraps them, with the object and view cache entries, in a new AxisRepresentationMediator.
 */
using Eldeza.EventBroker;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Eldeza.CadViewEntities;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// A new creator per request in the application lifetime scope.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AxisRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IAxis>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// Passed unchanged to every mediator, which indexes them by interpolation.
    /// </summary>
    private readonly IReadOnlyList<IAxisRepresentation> _axisRepresentations;

    public AxisRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IReadOnlyList<IAxisRepresentation> axisRepresentations)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(axisRepresentations);

        _eventPublisher = eventPublisher;
        _axisRepresentations = axisRepresentations;
    }

    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IAxis>> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(viewData);

        // Only objectData and viewData are used; the parent instance data, factory and creation
        // context are not passed on.
        return new AxisRepresentationMediator(_eventPublisher, objectData, viewData, _axisRepresentations);
    }
}

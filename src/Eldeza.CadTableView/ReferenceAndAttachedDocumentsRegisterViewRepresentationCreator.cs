/*
 * Container-registered factory that builds the register's view representation for a space drawing
 * view. It keeps the event publisher and scaling calculator for the life of the factory. For each
 * representation it creates, it takes a new block preparer from that creation's context.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadTableView;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterViewRepresentationCreator
    : RepresentationCreator
        <ISpaceDwgViewData, IReferenceAndAttachedDocumentsRegisterData>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    public ReferenceAndAttachedDocumentsRegisterViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

        _eventPublisher = eventPublisher;
        _scalingMatrixCalculator = scalingMatrixCalculator;
    }

    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterData> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        Guard.ThrowIf.Argument.IsNull(creationContext);

        // The block preparer comes from the factory in creationContext, specialized for the
        // register's template entries, so each representation gets one from the context it was
        // created in.
        return new ReferenceAndAttachedDocumentsRegisterViewRepresentation(
            _eventPublisher,
            objectData,
            viewData,
            _scalingMatrixCalculator,
            creationContext.DocumentationRegisterBlockPreparerFactory
                .Create<ReferenceAndAttachedDocumentsRegisterTemplateEntries>());
    }
}

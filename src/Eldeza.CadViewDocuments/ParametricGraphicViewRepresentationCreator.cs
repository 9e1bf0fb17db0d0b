/*
 * Creates ParametricGraphicViewRepresentation objects for family cache entries shown in views that
 * carry ISpaceDwgViewData. The creator receives an event publisher, a parametric graphic restorer
 * and a precision range calculator through its constructor and rejects a null for any of them.
 * CreateViewRepresentation checks the object and view entries and then passes them, together with
 * the same three service instances, to the representation's constructor. Every representation
 * built by one creator therefore shares these services. The representation itself keeps the family
 * entry's id as its family id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.Restoration;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
using Prisarix.CadInterop.Sketching;
using Prisarix.Common.Collections;
using Prisarix.Common.ValueObjects.Geometry.Vectors;
using Prisarix.Common.ValueObjects.Geometry.Scalars;
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities.GrippedObjects;
using Eldeza.ModelsRepository.DataCache.Cad;
using Eldeza.ModelsRepository.DataCache.Tables.DwgViewCustomTableData;
using Eldeza.Protocol.Indexable;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadViewEntities.Mesh;
using Eldeza.MeshDecimation;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects;
using Eldeza.CadInterop.Drawing;
using Eldeza.CadInterop.Drawing.GraphicData.Mesh;
using Prisarix.Common.ValueObjects.Geometry.Vectors.Three;
using Prisarix.Extensions;
using Eldeza.MeshGeometry;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ParametricGraphicViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IParametricGraphicData>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentParametricGraphicRestorer _parametricGraphicRestorer;
    private readonly IConcurrentPrecisionRangeCalculator _precisionRangeCalculator;

    public ParametricGraphicViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentParametricGraphicRestorer parametricGraphicRestorer,
        IConcurrentPrecisionRangeCalculator precisionRangeCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(parametricGraphicRestorer);
        Guard.ThrowIf.Argument.IsNull(precisionRangeCalculator);

        _eventPublisher = eventPublisher;
        _parametricGraphicRestorer = parametricGraphicRestorer;
        _precisionRangeCalculator = precisionRangeCalculator;
    }

    /// <summary>
    /// Builds a new representation on each call; nothing is cached here.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IParametricGraphicData> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        // Checked here so the failure names this method's arguments; the representation's
        // constructor checks the same entries again along with the services.
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);

        // The creator's own service instances are handed over, not copies, so state kept inside
        // these services is shared across representations.
        return new ParametricGraphicViewRepresentation(_eventPublisher, objectData, viewData,
            _parametricGraphicRestorer, _precisionRangeCalculator);
    }
}

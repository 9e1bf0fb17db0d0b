/*
 * Turns a cached view clip reference, together with the drawing-space view it belongs to, into a
 * graphical representation in the drawing. The container creates one instance per request within
 * the application lifetime scope. The base RepresentationCreator calls CreateViewRepresentation,
 * which checks its inputs and builds a new ViewClipReferenceRepresentation from them, the shared
 * event publisher and the clip source block provider. The file also defines
 * ViewClipReferenceSlice, a value pairing a contour with the matrix that transforms it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Создатель граф. объектов ссылок видовых отсечений в пространстве чертежа
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ViewClipReferenceRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IViewClipReferenceData>
    {
        /// <summary>
        /// Handed to every representation this creator builds, so all of them publish through the
        /// same publisher.
        /// </summary>
        private readonly IConcurrentEventPublisher _eventPublisher;

        /// <summary>
        /// Создаёт экземпляр <see cref="ViewClipReferenceRepresentationCreator"/>.
        /// </summary>
        /// <param name="eventPublisher">Издатель параллельных событий</param>
        /// <exception cref="System.ArgumentNullException">Параметр <paramref name="eventPublisher"/> не проинициализирован.</exception>
        public ViewClipReferenceRepresentationCreator(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            _eventPublisher = eventPublisher;
        }

        /// <inheritdoc />
        protected override IViewRepresentation CreateViewRepresentation(
            IDataCacheEntry<IViewClipReferenceData> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData,
            IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
            IConcurrentRepresentationFactory representationFactory,
            RepresentationCreationContext creationContext)
        {
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
            Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
            Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));

            // The clip source block provider comes from the per-call creation context rather than
            // being stored on this creator, so each creation uses the provider of its own context.
            return new ViewClipReferenceRepresentation(_eventPublisher,
                objectData, viewData, creationContext.ClipSourceBlockProvider);
        }
    }

    /// <summary>
    /// Срез на плоскости.
    /// </summary>
    /// <param name="BaseContour">Контур среза.</param>
    /// <param name="Transformation">Матрица трансформации контура.</param>
    public readonly record struct ViewClipReferenceSlice(ConstantList<Position3D> BaseContour, TransformationMatrixStruct Transformation);
}

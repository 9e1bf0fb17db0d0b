/*
 * Supplies grip points and grip-drag drawing for space family view representations that use
 * DefaultCustomGripData. Grip points come from the server-side grips of the cached data slice when
 * there are any, and otherwise from the instance grips returned by GetGrips; either way each point
 * is mapped through the instance transformation. World and viewport drawing first push a model
 * transform holding the dragged grip's offset, then pass the work to WorldDraw or ViewportDraw.
 * The pushed transform stays in effect until that delegated call returns.
 */
namespace Eldeza.CadViewDocuments
{
    using System.Collections.Generic;

    using global::Eldeza.CadViewEntities;
    using global::Eldeza.EventBroker;
    using global::Eldeza.ModelsRepository.BasicData;
    using global::Eldeza.ModelsRepository.DataCache;
    using global::Eldeza.ModelsRepository.DataCache.ProductViews;

    using Prisarix.Common.ValueObjects.Common;

    /// <summary>
    /// Реализация сущности IViewRepresentation со встроенным механизмом расстановки и получения оффсетов
    /// с грип-дефолтными данными.
    /// </summary>
    /// <typeparam name="TDrawableFacade">Полиморфный facade класс для соответствующей предопределённой семейства.</typeparam>
    public abstract class SpaceFamilyViewRepresentationWithDefaultGrips<TDrawableFacade> :
        SpaceFamilyViewRepresentationWithCustomGrips<TDrawableFacade, DefaultCustomGripData>
        where TDrawableFacade : class, IDrawable
    {
        protected SpaceFamilyViewRepresentationWithDefaultGrips(
            IConcurrentEventPublisher eventPublisher,
            IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TDrawableFacade>> dataCache,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
            : base(eventPublisher, dataCache, dwgViewData)
        {
            // These checks run only after the base constructor has already received the three
            // arguments, because the base call comes before this body.
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
        }

        protected override IEnumerable<DefaultCustomGripData> GetCustomGripPointsImpl(
            TransformationMatrixStruct transformation,
            TDrawableFacade familyData)
        {
            var facade = this.DataCacheSlice;
            // With no cached slice the sequence ends empty, and the model-coordinate fallback
            // below is skipped too.
            if (facade is null)
            {
                yield break;
            }

            var gripsInWorldCoordinates = this.GetServerSideGrips(facade, transformation);

            // The sequence is lazy, so a counter is the only way to learn afterwards whether any
            // server-side grip was yielded.
            var numberOfGrips = 0;
            foreach (var grip in gripsInWorldCoordinates)
            {
                ++numberOfGrips;
                yield return new(grip.Transform(ref transformation));
            }

            // Example: three server-side grips yield three points and stop here; zero server-side
            // grips fall through to the instance grips.
            if (numberOfGrips > 0)
            {
                yield break;
            }

            var gripsInModelCoordinates = this.GetGrips().InstanceGrips;

            foreach (var grip in gripsInModelCoordinates)
            {
                yield return new(grip.Transform(ref transformation));
            }
        }

        protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext, TDrawableFacade familyData)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            // `using var` keeps the offset transform pushed until this method returns, so
            // everything WorldDraw emits is shifted; the cookie is disposed after the delegated
            // call.
            using var pushCookie = PushGripTransformation(worldDraw.Geometry(), gripOffsetsProvider);

            return this.WorldDraw(worldDraw, entityController, drawContext);
        }

        protected override void ViewportDrawImpl(IGiViewportDraw viewportDraw, EntityController entityController, GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));

            // As in world drawing, the viewport output from ViewportDraw is drawn under the pushed
            // grip offset.
            using var pushCookie = PushGripTransformation(viewportDraw.ViewportGeometry(), gripOffsetsProvider);

            this.ViewportDraw(viewportDraw, entityController, drawContext);
        }

        /// <summary>
        /// While a grip is dragged, moves the drawing by the first dragged grip's offset (in model
        /// coordinates); with no grip dragged nothing is pushed and the cookie pops nothing.
        /// </summary>
        private static PushModelTransformationCookie PushGripTransformation(IGiGeometry geometry,
            GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider)
        {
            foreach (var (_, offset) in gripOffsetsProvider.GetOffsets(geometry.GetWorldToModelTransform()))
            {
                // Only a translation is pushed; for example, an offset of (10, 0, 0) shifts the
                // whole drawing 10 units along model X.
                geometry.PushModelTransform(
                    TransformationMatrixStruct.Identity.WithTranslation(new Position3D(offset.X, offset.Y, offset.Z)));
                return new PushModelTransformationCookie(geometry);
            }

            return default;
        }
    }
}

/*
 * Builds the projection graphic parts for a sequence of view representations in three phases, so
 * that CAD-thread work is limited to parts with no cached meshes. First, each representation is
 * drawn into one shared geometry collector using only the parametric mesh cache. Cache misses are
 * recorded as part ids, together with the geometry index of each representation that hit one.
 * Next, the pending parts are converted to meshes in a single run on the CAD context executor,
 * scaled by the DWG scale and written to the cache. Finally, only the representations that missed
 * are reset at their index and drawn again. The cache must be filled before this redraw, or the
 * redraw would miss again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.MeshDecimation;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadSimplifiedServicesForDrawing;
using Eldeza.ParametricModeling.PersistentCaches;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DefaultFamilyParameters;

namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector
{
    using Mesh = Prisarix.CadInterop.Objects.Primitives.Mesh;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectionGraphicPartsCollector : IConcurrentProjectionGraphicPartsCollector
    {
        /// <summary>
        /// Used only to convert parametric parts to meshes, the one step that needs the CAD
        /// context.
        /// </summary>
        private readonly IConcurrentCadContextExecutor _cadContextExecutor;
        /// <summary>
        /// Read during both drawing passes and written after conversion, between those passes.
        /// </summary>
        private readonly IConcurrentParametricMeshCache _parametricMeshCache;

        public ConcurrentProjectionGraphicPartsCollector(
            IConcurrentCadContextExecutor cadContextExecutor,
            IConcurrentParametricMeshCache parametricMeshCache)
        {
            Guard.ThrowIf.Argument.IsNull(cadContextExecutor);
            Guard.ThrowIf.Argument.IsNull(parametricMeshCache);

            _cadContextExecutor = cadContextExecutor;
            _parametricMeshCache = parametricMeshCache;
        }

        public ProjectionGraphicParts CollectForViewRepresentations(
            IEnumerable<ViewRepresentationWithDrawSettings> representationsWithSettings,
            CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(representationsWithSettings);

            // Shared by both passes; the redraw replaces entries in it by index, so the same
            // instance must be passed to each step.
            var geometry = new CollectProjectionGraphicPartsGiWorldGeometry();
            // Created without CAD services, so both drawing passes run outside the CAD context.
            var entityController = EntityControllerCreator.CreateWithoutCadServices();

            var earlyGeometryResult = CollectGeometryWithoutCadContext(representationsWithSettings, geometry, entityController, cancellationToken);

            //Parts collecting doesn't support notification because in more common cases in doesn't change compared to mesh caches
            //So, it could be notified because PropertiesFilled or View representation collecting
            ConstantList<ParametricPartMeshConversionResult> convertedParts =
                ConvertParametricPartsToMeshesOnCadThread(
                    earlyGeometryResult.ParametricsPendingCadConversion,
                    cancellationToken);

            // The cache has to be filled here, before the redraw, or the redrawn representations
            // would find the same misses.
            CacheConvertedParametricPartMeshes(convertedParts, earlyGeometryResult.DwgScale, cancellationToken);

            //Recollect geometry for the parts from cache.
            RecollectGeometryAfterCadConversion(
                ReadOnlyListStatic.ToReadOnly(earlyGeometryResult.InstancesRequiringRedraw),
                geometry,
                entityController,
                cancellationToken);

            // Holds the first-pass geometry for representations that had no miss and redrawn
            // geometry for those that did.
            return geometry.GetProjectionGeometryResult();
        }

        private IncompleteGeometryResult CollectGeometryWithoutCadContext(
            IEnumerable<ViewRepresentationWithDrawSettings> representationsWithSettings,
            CollectProjectionGraphicPartsGiWorldGeometry geometry,
            EntityController entityController,
            CancellationToken cancellationToken)
        {
            // Serves as the draw's cache-miss sink: it counts misses and gathers the part ids to
            // convert.
            var parentPartIdsList = new CollectPartIdsForCadConversion();
            var giWorldDraw = new CollectProjectionGraphicPartsGiWorldDraw(geometry, _parametricMeshCache, parentPartIdsList);
            var instancesRequiringRedraw = new List<InstanceAtGeometryPosition>();
            // Counts every representation in order, including those without misses; this is the
            // index the redraw later passes to ResetGeometryAt.
            int geometryIndex = 0;

            //DwgScale belongs to view repr settings, and in most common case it is the same for all the reprs
            PositiveScalar? dwgScale = null;
            foreach (var representationWithSettings in representationsWithSettings)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Only the first representation's scale is used; for example, with scales 2 then
                // 5, every converted mesh is scaled by 2.
                if (dwgScale == null)
                    dwgScale = representationWithSettings.GetDwgScaleOrDefault();

                // Comparing this counter before and after the draw shows whether this
                // representation's draw registered any miss.
                int prevCacheMissCount = parentPartIdsList.CacheMissCount;

                geometry.SetCurrentTopInstance(
                    representationWithSettings.UntypedId,
                    representationWithSettings.DrawContext.Precision,
                    representationWithSettings.GetProjectionTransformationMatrix());

                representationWithSettings.SubWorldDraw(
                    giWorldDraw,
                    entityController);

                // For example, if the count goes from 3 to 5 while drawing the representation at
                // index 1, index 1 is queued for redraw.
                if (parentPartIdsList.CacheMissCount > prevCacheMissCount)
                {
                    var info = new InstanceAtGeometryPosition(geometryIndex, representationWithSettings);
                    instancesRequiringRedraw.Add(info);
                    //Save the geometry start for each instance with cache miss for proper ResetGeometry call.
                }

                geometryIndex += 1;
            }

            return new IncompleteGeometryResult(
                parentPartIdsList.UniquePartIds,
                instancesRequiringRedraw,
                //Prevent null (it means that representationsWithSettings collection is empty)
                dwgScale ?? DefaultViewParameters.DwgScale);
        }

        private void CacheConvertedParametricPartMeshes(
            ConstantList<ParametricPartMeshConversionResult> convertedParts,
            PositiveScalar dwgScale,
            CancellationToken cancellationToken)
        {
            // A part whose conversion failed arrives with an empty mesh list and is stored like
            // the rest.
            foreach (var part in convertedParts)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var parametricMeshes = new ParametricGraphicMeshes(
                    CadMeshConverter.Convert(part.CadMeshes, dwgScale));

                _parametricMeshCache.SetMeshes(part.PartId, parametricMeshes);
            }
        }

        private ConstantList<ParametricPartMeshConversionResult> ConvertParametricPartsToMeshesOnCadThread(
            IReadOnlyCollection<Guid> parametricsPendingCadConversion,
            CancellationToken cancellationToken)
        {
            // With nothing pending, the CAD context executor is never invoked.
            if (parametricsPendingCadConversion.Count == 0)
                return ConstantList<ParametricPartMeshConversionResult>.Empty;

            // Capacity equals the number of pending parts, one result per id unless cancelled.
            var convertedParametrics = ConstantList.CreateBuilder<ParametricPartMeshConversionResult>(parametricsPendingCadConversion.Count);

            // Runs inside the CAD context through the executor and writes results into the builder
            // captured from this method.
            void OnCadContext(CadEnvironment cadEnvironment)
            {
                Mc3DPartsManipulator partsManipulator = cadEnvironment.Mc3DPartsManipulator;

                IReadOnlyList<Mesh> meshes = default;
                foreach (Guid partId in parametricsPendingCadConversion)
                {
                    // Cancellation here stops the loop without throwing; the parts converted so
                    // far stay in the builder.
                    if (cancellationToken.IsCancellationRequested)
                        return;

                    // A failed conversion becomes an empty mesh list, so that id still gets a
                    // result and is cached.
                    if (!partsManipulator.TryConvertToMeshes(partId, out meshes))
                        meshes = Array.Empty<Mesh>();

                    var converted = new ParametricPartMeshConversionResult(partId, meshes);

                    convertedParametrics.Add(converted);
                }
            }

            _cadContextExecutor.Execute(OnCadContext, cancellationToken);

            // The builder is sealed only after Execute returns, so the result depends on the
            // delegate having finished by then.
            return convertedParametrics.MoveToConstant();
        }

        private void RecollectGeometryAfterCadConversion(
            ReadOnlyList<InstanceAtGeometryPosition> instancesRequiringRedraw,
            CollectProjectionGraphicPartsGiWorldGeometry geometry,
            EntityController entityController,
            CancellationToken cancellationToken)
        {
            // Skips the second pass when no representation registered a miss.
            if (instancesRequiringRedraw.Count == 0)
                return;

            // Misses that remain now, such as parts left unconverted after cancellation, are
            // skipped instead of collected, so this pass triggers no further conversion.
            var giWorldDraw = new CollectProjectionGraphicPartsGiWorldDraw(
                geometry,
                _parametricMeshCache,
                SkipParametricPartCacheMiss.Instance);

            foreach (var (geometryIndex, topInstanceRepresentation) in instancesRequiringRedraw)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Resets the geometry recorded at this index in the first pass, using the
                // representation's transformation, before drawing it again from the now-filled
                // cache.
                geometry.ResetGeometryAt(
                    geometryIndex,
                    topInstanceRepresentation.GetProjectionTransformationMatrix());

                topInstanceRepresentation.SubWorldDraw(giWorldDraw, entityController);
            }
        }

        /// <summary>
        /// Pairs a representation with its position in the shared geometry, so the redraw can
        /// target that slot.
        /// </summary>
        private readonly record struct InstanceAtGeometryPosition(
            Int32 GeometryIndex,
            ViewRepresentationWithDrawSettings TopInstanceRepresentation);

        /// <summary>
        /// Carries the first pass's outcome to the later phases: the part ids to convert, the
        /// representations to redraw, and the scale for the converted meshes.
        /// </summary>
        private readonly record struct IncompleteGeometryResult(
            IReadOnlyCollection<Guid> ParametricsPendingCadConversion,
            IReadOnlyList<InstanceAtGeometryPosition> InstancesRequiringRedraw,
            PositiveScalar DwgScale);

        /// <summary>
        /// One part's raw CAD meshes; the list is empty when conversion failed.
        /// </summary>
        private readonly record struct ParametricPartMeshConversionResult(
            Guid PartId,
            IReadOnlyList<Mesh> CadMeshes);
    }
}

/*
 * Merges two top-level traces of the same model by stretching one and removing the other. TryMerge
 * checks the ids, looks up both instances through the write access, gets their geometry from the
 * description provider and runs every precondition. Only then does it stretch the kept trace and
 * remove the other one. Any failed lookup or precondition returns false before Stretch or the
 * removal is reached. GetConnectionPointToStretch and GetDistanceToNearestEnd work out which end
 * of the kept trace lies nearer to the removed trace.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RouteTrace;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace.Merge {
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentTraceMerger : IConcurrentTraceMerger
    {
        /// <summary>
        /// Every precondition must pass for a merge; an empty list allows any pair that gets past
        /// the id and lookup checks.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentTraceMergePrecondition> _preconditions;
        private readonly IConcurrentTraceAdjuster _traceAdjuster;
        private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;

        public ConcurrentTraceMerger(IReadOnlyList<IConcurrentTraceMergePrecondition> preconditions, IConcurrentTraceAdjuster traceAdjuster, IConcurrentTraceDescriptionProvider traceDescriptionProvider) {
            Guard.ThrowIf.Argument.IsNull(preconditions, nameof(preconditions));
            Guard.ThrowIf.Argument.IsNull(traceAdjuster, nameof(traceAdjuster));
            Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider, nameof(traceDescriptionProvider));
            _preconditions = preconditions;
            _traceAdjuster = traceAdjuster;
            _traceDescriptionProvider = traceDescriptionProvider;
        }

        public bool TryMerge(ProductInstanceId traceToStretchId, ProductInstanceId traceToRemoveId, RepositoryWriteAccess writeAccess, [MaybeNullWhen(false)] out IProductInstance mergedTrace) {
            // A breach of either precondition throws instead of returning false; only lookup or
            // precondition failures give false.
            Guard.ThrowIf.Precondition.Failed(traceToStretchId != traceToRemoveId, "Trace can't be merged with itself");
            // Both ids need an empty context and the same DataObjectId.ModelId, so a pair from
            // different models fails here, before any repository access.
            Guard.ThrowIf.Precondition.Failed(traceToStretchId.IsContextEmpty && traceToRemoveId.IsContextEmpty && traceToStretchId.DataObjectId.ModelId == traceToRemoveId.DataObjectId.ModelId, "Traces to merge should be top instances of the same product");
            // Set before the first early return, so every false result leaves mergedTrace null, as
            // MaybeNullWhen(false) declares.
            mergedTrace = null;
            // The || short-circuits, so traceToRemove is looked up only if traceToStretch was
            // found.
            if (!writeAccess.TryGetProductInstance(traceToStretchId, out var traceToStretch) || !writeAccess.TryGetProductInstance(traceToRemoveId, out var traceToRemove)) {
                return false;
            }
            // Geometry is read before the preconditions run, and both geometries are kept for the
            // stretch step.
            if (!TryGetGeometry(traceToStretch, writeAccess.ReadAccess, out var traceToStretchGeometry) || !TryGetGeometry(traceToRemove, writeAccess.ReadAccess, out var traceToRemoveGeometry)) {
                return false;
            }
            // The preconditions take read-only views, so they can inspect the traces but not
            // change them.
            var traceToStretchReadOnlyInstance = traceToStretch.AsReadOnly();
            var traceToRemoveReadOnlyInstance = traceToRemove.AsReadOnly();
            if (!CanMerge(traceToStretchReadOnlyInstance, traceToRemoveReadOnlyInstance)) {
                return false;
            }
            // The kept trace is stretched before the other is removed, using both geometries
            // captured above.
            Stretch(traceToStretch, traceToStretchGeometry, traceToRemoveGeometry);
            // Only traceToRemoveId is removed; the first guard made it differ from
            // traceToStretchId, so the merged instance survives.
            writeAccess.TryRemoveAvailableProductInstance(traceToRemoveId);
            mergedTrace = traceToStretch;
            return true;
        }

        /// <summary>
        /// Returns false with a null geometry when the provider cannot describe the trace;
        /// otherwise it returns the description's Geometry.
        /// </summary>
        private bool TryGetGeometry(IProductInstance trace, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out TraceGeometry geometry) {
            if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(trace.AsReadOnly(), readAccess, out var traceDescription)) {
                geometry = null;
                return false;
            }
            geometry = traceDescription.Geometry;
            return true;
        }

        /// <summary>
        /// Runs the preconditions in list order and stops at the first false, so later checks are
        /// skipped; an empty list yields true.
        /// </summary>
        private bool CanMerge(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove) {
            // The finally block disposes the enumerator on every exit, including an early false
            // return or an exception thrown by a Check.
            var @enum = _preconditions.ToReadOnly().GetEnumerator();
            try {
                while (@enum.MoveNext()) {
                    if (!@enum.Current.Check(traceToStretch, traceToRemove)) {
                        return false;
                    }
                }
            }
            finally {
                @enum.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Picks the end of the kept trace nearer to the removed trace. Example: the kept trace
        /// runs from x=0 to x=10 and the removed trace's ends lie at 12 and 20; the begin distance
        /// is 12 and the end distance is 2, so the end point is chosen.
        /// </summary>
        private static ConnectionPointParameters GetConnectionPointToStretch(TraceGeometry geometryToStretch, TraceGeometry geometryToRemove) {
            var beginConnectionPoint = geometryToStretch.BeginConnectionPoint;
            var endConnectionPoint = geometryToStretch.EndConnectionPoint;
            var distanceOfBeginPointToRemovedTrace = GetDistanceToNearestEnd(beginConnectionPoint.Position, geometryToRemove);
            var distanceOfEndPointToRemovedTrace = GetDistanceToNearestEnd(endConnectionPoint.Position, geometryToRemove);
            // The begin point wins only when LessThan, under Distance.Epsilon, holds; equal
            // distances pick the end point.
            if (!distanceOfBeginPointToRemovedTrace.LessThan(distanceOfEndPointToRemovedTrace, Distance.Epsilon)) {
                return endConnectionPoint;
            }
            return beginConnectionPoint;
        }

        /// <summary>
        /// Returns the distance from the position to whichever end of the geometry is closer; when
        /// both are equal, the end distance is returned, which is the same value.
        /// </summary>
        private static Distance GetDistanceToNearestEnd(Position3D position, TraceGeometry geometry) {
            var distanceToBegin = position.DistanceTo(geometry.BeginConnectionPoint.Position);
            var distanceToEnd = position.DistanceTo(geometry.EndConnectionPoint.Position);
            if (!distanceToBegin.LessThan(distanceToEnd, Distance.Epsilon)) {
                return distanceToEnd;
            }
            return distanceToBegin;
        }
    }
}

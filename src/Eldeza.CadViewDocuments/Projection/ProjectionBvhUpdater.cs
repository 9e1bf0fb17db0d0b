/*
 * Keeps a 2D bounding volume hierarchy of projected instance boxes up to date and reports which
 * instances a change touches. For each given instance, UpdateBvh refreshes its entry from the
 * document's topmost view representation. It removes the entry when there is no such
 * representation or its box is None, and it gathers both the old and new boxes. It then collects
 * every instance in the tree whose box meets any gathered box, and next every instance that meets
 * those but is not already among them. The tree persists between calls, so results depend on all
 * earlier updates.
 */
using System.Collections.Generic;
using System.Threading;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.BVH;

using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Projection;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProjectionBvhUpdater : IProjectionBvhUpdater
{
    private readonly IProjectionBoundingBoxCalculator _projectionBoundingBoxCalculator;
    /// <summary>
    /// Lives as long as the updater. The box stored for an instance is the last non-None box
    /// computed for it.
    /// </summary>
    private readonly Bvh2D<InstanceId> _bvh2d = new();

    public ProjectionBvhUpdater(IProjectionBoundingBoxCalculator projectionBoundingBoxCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(projectionBoundingBoxCalculator);
        _projectionBoundingBoxCalculator = projectionBoundingBoxCalculator;
    }

    public BvhUpdateResult UpdateBvh(
        DwgViewDocumentReference document,
        IReadOnlyCollection<InstanceId> instanceIds,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(instanceIds);
        // Empty input returns at once and leaves the tree untouched.
        if (instanceIds.Count == 0)
        {
            return BvhUpdateResult.Empty;
        }

        // This is a set, so a box that is both an instance's old and new value is searched only
        // once.
        HashSet<BoundingBox2D> changedBBoxList = new(instanceIds.Count);
        BoundingBox2D old = default;
        foreach (InstanceId instanceId in instanceIds)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The old box is recorded before the update. This way, instances that overlapped an
            // instance's former position are still reported after it moves or disappears.
            if (_bvh2d.TryGetBoundingBox(instanceId, ref old))
            {
                changedBBoxList.Add(old);
            }

            if (document.DwgViewDocumentObjectIdMap.TryGetViewRepresentationIfTopmost(instanceId, out IViewRepresentation viewRepresentation))
            {
                BoundingBox2D boundingBox = _projectionBoundingBoxCalculator
                    .CalculateBoundingBox2D(viewRepresentation, cancellationToken);
                if (!boundingBox.IsNone())
                {
                    changedBBoxList.Add(boundingBox);
                    _bvh2d.AddOrUpdate(instanceId, boundingBox);
                }
                else
                {
                    // A None box means the instance has no extent in the projection, so any
                    // earlier entry is dropped.
                    _bvh2d.Remove(instanceId);
                }
            }
            else
            {
                _bvh2d.Remove(instanceId);
            }
        }

        // Each new box was added to the tree above, so the updated instances that are still
        // present normally appear in this first set themselves.
        ConstantSet<InstanceId> rootedIds = FindIntersectingObjects(changedBBoxList, cancellationToken);
        // For example, if A moved and now overlaps B, and B overlaps C, then rootedIds is {A, B}
        // and otherItems is {C}.
        ConstantSet<InstanceId> otherItems = FindIntersectingObjectsExceptSelf(rootedIds, cancellationToken);
        return new BvhUpdateResult(rootedIds, otherItems);
    }

    private ConstantSet<InstanceId> FindIntersectingObjects(
        ReadOnlySet<BoundingBox2D> boundingBoxes,
        CancellationToken cancellationToken)
    {
        ConstantSet<InstanceId>.Builder intersectingRootIdsBuilder = ConstantSet.CreateBuilder<InstanceId>();
        foreach (BoundingBox2D boundingBox in boundingBoxes)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The builder is passed as the callback context, so the lambda captures nothing.
            _bvh2d.Traverse(
                in boundingBox,
                (intersectionElement, ctx) => { ctx.Add(intersectionElement); },
                intersectingRootIdsBuilder);
        }

        return intersectingRootIdsBuilder.MoveToConstant();
    }

    private ConstantSet<InstanceId> FindIntersectingObjectsExceptSelf(
        ReadOnlySet<InstanceId> ids,
        CancellationToken cancellationToken)
    {
        ConstantSet<InstanceId>.Builder intersectForSelf = ConstantSet.CreateBuilder<InstanceId>();
        BoundingBox2D boundingBox = default;
        foreach (InstanceId instanceId in ids)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Every id here came from traversing this tree earlier in the same call. A missing box
            // therefore means the tree changed in between, and it is treated as an invalid state.
            if (!_bvh2d.TryGetBoundingBox(instanceId, ref boundingBox))
            {
                Guard.ThrowHelper.ThrowInvalidOperationException($"No bound box found for key {instanceId}.");
            }

            _bvh2d.Traverse(
                in boundingBox,
                (intersectionElement, ctx) =>
                {
                    (ConstantSet<InstanceId>.Builder builder, IReadOnlySet<InstanceId> iDs) = ctx;
                    // Ids already in the first set are skipped, so the two result sets never
                    // overlap. The builder ignores ids that were found through several boxes.
                    if (!iDs.Contains(intersectionElement))
                    {
                        builder.Add(intersectionElement);
                    }
                },
                (intersectForSelf, ids.AsReadOnly()));
        }

        return intersectForSelf.MoveToConstant();
    }
}

/*
 * Keeps a concurrent map of object ids to bounding boxes and a revision counter that is bumped on
 * each real change, raising ObjectsChanged after every bump. FindObjectsInView enumerates the live
 * map, so changes made during a scan may or may not be seen. It returns the ids whose boxes,
 * transformed into eye coordinates, touch the viewport box.
 */
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSceneObjectsController : IConcurrentSceneObjectsController
{
    private long _objectsRevision;

    public event EventHandler? ObjectsChanged;

    /// <summary>
    /// Interlocked.Read keeps the 64-bit read whole, even on 32-bit platforms.
    /// </summary>
    public long ObjectsRevision => Interlocked.Read(in _objectsRevision);

    public void AddOrUpdateObject(InstanceId id,
                                  BoundingBox3D boundingBox)
    {
        // Stays true for a new id, because the update delegate does not run on an add.
        bool isChanged = true;

        _objects.AddOrUpdate(id,
                             boundingBox,
                             (_, existing) =>
                             {
                                 // Writing an equal box again does not bump the revision, so
                                 // listeners do not recalculate for nothing.
                                 isChanged = !existing.Equals(boundingBox);
                                 return boundingBox;
                             });

        if (isChanged)
            BumpRevisionAndNotify();
    }

    public void RemoveObject(InstanceId id)
    {
        if (_objects.TryRemove(id, out _))
            BumpRevisionAndNotify();
    }
    
    private void BumpRevisionAndNotify()
    {
        Interlocked.Increment(ref _objectsRevision);
        // Raised synchronously on the caller's thread, outside any lock in this class.
        ObjectsChanged?.Invoke(this, EventArgs.Empty);
    }

    private readonly ConcurrentDictionary<InstanceId, BoundingBox3D> _objects = new();

    public IFrustumCullingResult FindObjectsInView(in TransformationMatrixStruct worldToEyeTransformation,
                                                   Position2D                    lowerLeftDcCorner,
                                                   Position2D                    upperRightDcCorner,
                                                   CancellationToken             cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // The viewport box spans the full Meter range in depth, so only X and Y limit it.
        var lowerLeftPoint = new Position3D(lowerLeftDcCorner.X, lowerLeftDcCorner.Y, Meter.MinValue);
        var upperRightPoint = new Position3D(upperRightDcCorner.X, upperRightDcCorner.Y, Meter.MaxValue);
        var viewportBoundingBox = new BoundingBox3D(in upperRightPoint, in lowerLeftPoint);

        var set = new HashSet<InstanceId>();

        foreach (var (id, boundingBox) in _objects)
        {
            // Checked for each object so that a superseded request can stop partway through the
            // scan.
            cancellationToken.ThrowIfCancellationRequested();

            if (IsVisible(worldToEyeTransformation, viewportBoundingBox, boundingBox))
                set.Add(id);
        }

        return new FrustumCullingResult(set);
    }

    private bool IsVisible(in TransformationMatrixStruct modelToEyeTransformation,
                           in BoundingBox3D              viewportBoundingBox,
                           in BoundingBox3D              entityBoundingBox)
    {
        var entityBoundingBoxInViewportCoordinates = entityBoundingBox.TransformBy(modelToEyeTransformation);
        var distanceToViewport                     = entityBoundingBoxInViewportCoordinates
            .DistanceTo(in viewportBoundingBox);

        // A zero distance, within Distance.Epsilon, means the boxes touch or overlap, so the
        // object counts as visible.
        return distanceToViewport.Equals(Distance.Zero, Distance.Epsilon);
    }
}

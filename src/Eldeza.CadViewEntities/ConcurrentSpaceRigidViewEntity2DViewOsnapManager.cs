/*
 * Keeps, per entity id, a small table of object snap points that pairs each point's projected
 * position with its original position, and finds the original behind a snapped point.
 * AddOsnapPoint records or replaces one point per snap mode. Both lookups match the snapped point
 * against stored projected points by X and Y only, and Invalidate drops every entity that is not
 * in the given list. Storage is two levels of arrays rented from ArrayPool<T>.Shared, each paired
 * with a count of used slots, and FreeManagedResources returns them to the pool.
 */
using System.Buffers;
using CommunityToolkit.HighPerformance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using Prisarix.Scaffolding;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadViewEntities;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentSpaceRigidViewEntity2DViewOsnapManager :
    BaseDisposable,
    IConcurrentSpaceRigidViewEntity2DViewOsnapManager,
    IConcurrentSpaceRigidViewEntity2DViewOsnapProvider
{
    /// <summary>
    /// Rented array whose first _entitiesLength slots are live; slots past that count are ignored,
    /// since a rented array may be longer than requested.
    /// </summary>
    private EntityOsnapPoints[] _entities = Array.Empty<EntityOsnapPoints>();
    private int _entitiesLength;

    /// <summary>
    /// Stores at most one point per snap mode for each entity. An existing mode is overwritten, a
    /// new mode is appended, and an unknown id gets a new entry with one point.
    /// </summary>
    public void AddOsnapPoint(ObjectId id, OsnapMode osnapMode, in Position3D original, in Position3D projected)
    {
        Guard.ThrowIf.Precondition.Failed(!id.IsNull, $"{nameof(id)}.{nameof(id.IsNull)} is true");
        var locEntities = _entities.AsSpan(0, _entitiesLength);
        for (var i = 0; i < locEntities.Length; i++)
        {
            var (locId, locOsnaps, osnapsLength) = locEntities[i];
            if (locId.Equals(id))
            {
                var locOsnaps1 = locOsnaps.AsSpan(0, osnapsLength);
                for (var j = 0; j < locOsnaps1.Length; j++)
                {
                    if (locOsnaps1[j].OsnapMode == osnapMode)
                    {
                        locOsnaps1[j] = new OsnapPointProjection(osnapMode, projected, original);
                        return;
                    }
                }

                
                // EntityOsnapPoints is immutable, so after Resize copies the points into a longer
                // array, the entry is replaced with the new array reference and count.
                var newOsnapsLength = osnapsLength + 1;
                var locOsnaps2 = locOsnaps;
                var arrayPoolShared = ArrayPool<OsnapPointProjection>.Shared;
                arrayPoolShared.Resize(ref locOsnaps2, newOsnapsLength);
                locOsnaps2[newOsnapsLength - 1] = new OsnapPointProjection(osnapMode, projected, original);
                _entities[i] = new EntityOsnapPoints(locId, locOsnaps2, newOsnapsLength);
                return;
            }
        }

        // New ids go at the end; Resize keeps the earlier entries, and the inner array starts with
        // a single rented slot.
        _entitiesLength++;
        var arrayPoolShared1 = ArrayPool<EntityOsnapPoints>.Shared;
        arrayPoolShared1.Resize(ref _entities, _entitiesLength);
        var osnaps = ArrayPool<OsnapPointProjection>.Shared.Rent(1);
        osnaps[0] = new OsnapPointProjection(osnapMode, projected, original);
        _entities[_entitiesLength - 1] = new EntityOsnapPoints(id, osnaps, 1);
    }

    /// <summary>
    /// Looks only at the entity with this id and returns the original of its first stored point
    /// whose projected X and Y match; Z and snap mode are not compared.
    /// </summary>
    public bool TryGetOsnapPoint(ObjectId id, Position3D snappedPoint, out Position3D original)
    {
        Guard.ThrowIf.Precondition.Failed(!id.IsNull, $"{nameof(id)}.{nameof(id.IsNull)} is true");
        original = default;
        var locEntities = _entities.AsSpan(0, _entitiesLength);
        for (var i = 0; i < locEntities.Length; i++)
        {
            var locEntity = locEntities[i];
            if (!locEntity.Id.Equals(id))
            {
                continue;
            }

            var locOsnaps = locEntity.Osnaps.AsSpan(0, locEntity.OsnapsLength);
            for (var j = 0; j < locOsnaps.Length; j++)
            {
                var locOsnap = locOsnaps[j];
                var locProjected = locOsnap.Projected;
                if (SameXYCoordinate(snappedPoint, locProjected))
                {
                    original = locOsnap.Original;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same match as the overload above, but over all entities in stored order, so when several
    /// projections coincide the first stored entity wins.
    /// </summary>
    public bool TryGetOsnapPoint(Position3D snappedPoint, out Position3D original)
    {
        original = default;
        var locEntities = _entities.AsSpan(0, _entitiesLength);
        for (var i = 0; i < locEntities.Length; i++)
        {
            var locEntity = locEntities[i];
            var locOsnaps = locEntity.Osnaps.AsSpan(0, locEntity.OsnapsLength);
            for (var j = 0; j < locOsnaps.Length; j++)
            {
                var locOsnap = locOsnaps[j];
                var locProjected = locOsnap.Projected;
                if (SameXYCoordinate(snappedPoint, locProjected))
                {
                    original = locOsnap.Original;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps only the entities listed in entitiesUnderCursor by swapping each one found into the
    /// next front slot, then cuts the count there. Example: stored [A, B, C] and list [C, A]. C
    /// swaps to slot 0, giving [C, B, A]. A is found in the slice [B, A] and swaps to slot 1,
    /// giving [C, A, B]. The count becomes 2, dropping B.
    /// </summary>
    public void Invalidate(ReadOnlyList<ObjectId> entitiesUnderCursor)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(entitiesUnderCursor.IsValid, nameof(entitiesUnderCursor));

        var locEntitiesLength = 0;
        foreach (var id in entitiesUnderCursor)
        {
            // Every stored entity is already kept, so the rest of the list cannot add more.
            if (locEntitiesLength == _entitiesLength)
            {
                break;
            }

            // Searching only the tail not yet kept means a repeated id in the list is not kept
            // twice.
            var locSlice = _entities.AsSpan(locEntitiesLength, _entitiesLength - locEntitiesLength);
            for (var i = 0; i < locSlice.Length; i++)
            {
                if (locSlice[i].Id.Equals(id))
                {
                    _entities.Swap(locEntitiesLength, locEntitiesLength + i);
                    locEntitiesLength++;
                    break;
                }
            }
        }

        _entitiesLength = locEntitiesLength;
    }

    protected override void FreeManagedResources()
    {
        // Returns the inner array of each live entry first, then the outer array.
        var locPoints = _entities.AsSpan(0, _entitiesLength);
        foreach (var point in locPoints)
        {
            ArrayPool<OsnapPointProjection>.Shared.Return(point.Osnaps);
        }

        ArrayPool<EntityOsnapPoints>.Shared.Return(_entities);
    }


    /// <summary>
    /// Compares X and Y after converting each with Meter.ValueInMillimeter, each within 1e-5 of the
    /// other; Z is not compared.
    /// </summary>
    private static bool SameXYCoordinate(in Position3D left, in Position3D right)
    {
        var leftX = Meter.ValueInMillimeter(left.X);
        var leftY = Meter.ValueInMillimeter(left.Y);
        var rightX = Meter.ValueInMillimeter(right.X);
        var rightY = Meter.ValueInMillimeter(right.Y);
        return leftX.EqualsWithEpsilon(rightX, 1e-5) && leftY.EqualsWithEpsilon(rightY, 1e-5);
    }

    /// <summary>
    /// Explicit interface member that forwards to the public AddOsnapPoint.
    /// </summary>
    void IConcurrentSpaceRigidViewEntity2DViewOsnapManager.AddOsnapPoint(ObjectId id, OsnapMode osnapMode, in Position3D original, in Position3D projected)
    {
        AddOsnapPoint(id, osnapMode, original, in  projected);
    }

    private readonly record struct OsnapPointProjection(OsnapMode OsnapMode, Position3D Projected, Position3D Original);
    
    /// <summary>
    /// Pairs an entity id with its rented point array and the count of used slots in that array.
    /// </summary>
    private readonly record struct EntityOsnapPoints(ObjectId Id, OsnapPointProjection[] Osnaps, int OsnapsLength);
}

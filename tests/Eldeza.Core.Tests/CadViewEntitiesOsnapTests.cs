/*
 * Checks the osnap manager for 2D views. It records, for each entity and snap mode, a model point
 * together with the view point it was projected to. Later it maps a snapped view point back to
 * that model point. The manager is disposable, and each test scopes one with using.
 */
using System;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.CadViewEntities's 2D view osnap manager: a point snapped on a projected view maps back to the model point it was projected from.
/// </summary>
public sealed class CadViewEntitiesOsnapTests
{
    private static readonly CadDatabaseId Database = new(Guid.NewGuid());

    [Fact]
    public void SnappedPointMapsBackByXAndYOnlyAndALaterPointOfTheSameModeReplacesTheFirst()
    {
        using var manager = new ConcurrentSpaceRigidViewEntity2DViewOsnapManager();
        var entity = new ObjectId(Database, 1);
        // The first argument is the model point and the second is its projected view point, whose
        // z is 0.
        manager.AddOsnapPoint(entity, OsnapMode.End, Point(1, 2, 3), Point(10, 20, 0));
        // This uses the same entity and the same End mode, so it replaces the pair just added.
        manager.AddOsnapPoint(entity, OsnapMode.End, Point(4, 5, 6), Point(40, 50, 0));

        // The query has z = 7 but still matches the view point (40,50,0), so only X and Y are
        // compared.
        Assert.True(manager.TryGetOsnapPoint(entity, Point(40, 50, 7), out var original));
        Assert.Equal(Point(4, 5, 6), original);
        // The replaced view point (10,20,0) no longer maps back when searched without an entity.
        Assert.False(manager.TryGetOsnapPoint(Point(10, 20, 0), out _));
    }

    [Fact]
    public void InvalidatingKeepsOnlyTheEntitiesUnderTheCursor()
    {
        using var manager = new ConcurrentSpaceRigidViewEntity2DViewOsnapManager();
        var (first, second) = (new ObjectId(Database, 1), new ObjectId(Database, 2));
        manager.AddOsnapPoint(first, OsnapMode.Center, Point(1, 1, 1), Point(1, 1, 0));
        manager.AddOsnapPoint(second, OsnapMode.Center, Point(2, 2, 2), Point(2, 2, 0));

        // Invalidate is passed the entities to keep, and it drops every other entity's points.
        manager.Invalidate(new[] { second });

        Assert.False(manager.TryGetOsnapPoint(first, Point(1, 1, 0), out _));
        // The kept entity's point is still found by a search that names no entity.
        Assert.True(manager.TryGetOsnapPoint(Point(2, 2, 0), out var original));
        Assert.Equal(Point(2, 2, 2), original);
    }

    private static Position3D Point(double x, double y, double z) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(z));
}

/*
 * Creates a room family with two reference points and asks the grip group cache controller for the
 * room's entries. The single entry must carry those points as its grip positions. A second
 * transaction then moves the second point, and the test waits up to twenty seconds for that same
 * entry object to show the new positions. The update therefore has to reach an entry that was
 * already handed out, not a newly created one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation's grip group cache, its controller (project lifetime) and updater: a room's reference points are its grips, and
/// a change of them in the model reaches the cached grip group through the property change events.
/// </summary>
public sealed class DataCacheImplementationPartCTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_room_s_moved_reference_point_reaches_its_cached_grip_group()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        FamilyId roomId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.NewProduct().TryAddPredefinedFamily<IRoom>(out var room));
            room.EditableFacade().SetProperty(r => r.ReferencePoints, new[] { At(0), At(2) }.ToList());
            roomId = room.Id;
        }, TransactionDescription.AddingProduct));

        // Assert.Single fails unless the controller returns exactly one entry for the room; that
        // entry is kept and polled after the change.
        var entry = Assert.Single(new Factory<IConcurrentGripGroupDataCacheController>().Create(project).GetOrAddCacheEntries(roomId));
        Assert.True(entry.TryGetData(out var grips));
        Assert.Equal(new[] { At(0), At(2) }, grips.GripPositions);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.GetProducts().Single().TryGetPredefinedFamily<IRoom>(out var room));
            room.EditableFacade().SetProperty(r => r.ReferencePoints, new[] { At(0), At(5) }.ToList());
        }, TransactionDescription.AddingProduct));

        // The entry is polled rather than read once, since the test allows the change to arrive
        // after the transaction returns. SpinUntil gives false after twenty seconds, and that
        // fails the assertion.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out grips) && grips.GripPositions.SequenceEqual(new[] { At(0), At(5) }),
            TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Places a point x metres along the X axis, with Y and Z at zero; for example, At(2) is (2 m,
    /// 0, 0).
    /// </summary>
    private static Position3D At(double x) => new(ValueObjectsAccess.Meter.FromMeter(x), Meter.Zero, Meter.Zero);
}

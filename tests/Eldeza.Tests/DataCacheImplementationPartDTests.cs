/*
 * Stores a room with two reference points, tells the selected objects client to monitor that
 * product, and waits for the client's current data to appear. It finds the room's family
 * description entry by the facade id the schema gives for IRoom. It checks that entry's reference
 * points and that exactly one properties order entry exists. It then moves a point and waits for
 * the same entry to show the change. PointsOf turns an entry into its reference points and falls
 * back to an empty sequence whenever the data, the property or the expected value type is missing,
 * so polling can keep retrying.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ProductSelectionSet;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation's property page cache controller (project lifetime) with its merged objects controllers and the properties order
/// controller: a selection made through Eldeza.ProductSelectionSet's selected objects client is described in the selected objects cache, and a
/// change of a shown property in the model reaches the cached family description.
/// </summary>
public sealed class DataCacheImplementationPartDTests : IDisposable
{
    /// <summary>
    /// Field id under which the property description is looked up; the string is the same as the
    /// room's ReferencePoints property name.
    /// </summary>
    private static readonly DataValueFieldId ReferencePoints = new("ReferencePoints");
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_room_s_property_page_data_follows_its_reference_points()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId productId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            Assert.True(product.TryAddPredefinedFamily<IRoom>(out var room));
            room.EditableFacade().SetProperty(r => r.ReferencePoints, new[] { At(0), At(2) }.ToList());
            productId = product.Id;
        }, TransactionDescription.AddingProduct));

        var client = new Factory<IConcurrentSelectedObjectsClient>().Create(project);
        // The selection set holds the product's untyped id, not the room family's id.
        await client.SetObjectsToMonitorAsync(new[] { new SelectionSetTuple(ConstantSet.Create(productId.AsUntyped())) });

        // CurrentData is read only after it becomes non-null; the null-forgiving operator on the
        // next line relies on this wait.
        Assert.True(SpinWait.SpinUntil(() => client.CurrentData is not null, TimeSpan.FromSeconds(20)));
        var data = client.CurrentData!;
        var roomFacadeId = new Factory<IConcurrentFamilyFacadeSchema>().Create(project).GetPredefinedFamilyDescription(typeof(IRoom))!.FacadeId;
        // Only entries that already hold data can match, and exactly one of them must describe the
        // room facade.
        var roomEntry = Assert.Single(data.Families, entry => entry.TryGetData(out var family) && family.FacadeId == roomFacadeId);
        Assert.Equal(new[] { At(0), At(2) }, PointsOf(roomEntry));
        Assert.Single(data.PropertiesOrderDataCacheEntries);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.GetProducts().Single().TryGetPredefinedFamily<IRoom>(out var room));
            room.EditableFacade().SetProperty(r => r.ReferencePoints, new[] { At(0), At(5) }.ToList());
        }, TransactionDescription.AddingProduct));

        // roomEntry was captured before the change, so this waits for that same entry object to be
        // updated.
        Assert.True(SpinWait.SpinUntil(() => PointsOf(roomEntry).SequenceEqual(new[] { At(0), At(5) }), TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The points are copied with ToList, so each comparison works on the value as it stood at that
    /// moment.
    /// </summary>
    private static IEnumerable<Position3D> PointsOf(IDataCacheEntry<IFamilyDescriptionData> entry) =>
        entry.TryGetData(out var family) && family.TryGetPropertyDescription(ReferencePoints, out var property) &&
        property.Value is IEnumerable<Position3D> points
            ? points.ToList()
            : Array.Empty<Position3D>();

    private static Position3D At(double x) => new(ValueObjectsAccess.Meter.FromMeter(x), Meter.Zero, Meter.Zero);
}

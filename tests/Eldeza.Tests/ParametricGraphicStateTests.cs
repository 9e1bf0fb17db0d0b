/*
 * Places a parametric graphic in an opened project and waits for the background caches to write
 * its state. The test first seeds the project's properties cache with one connection point and a
 * surface area, keyed by model bytes and empty variables. It then creates a graphic product whose
 * parametric family holds the same bytes and places an instance of it under another product.
 * Finally it spins until the instance's parametric family reports connection points and compares
 * them with the seeded values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A parametric graphic placed in a project opened in the started application: Eldeza.ModelsRepository.DataCache.Implementation's parametric graphic cache controller
/// builds the instance's data and schedules its state, and Eldeza.ModelsRepository.DataCache.Implementation's state setter writes the connection points and surface
/// area Eldeza.CadParametricModeling.Implementation's extractor gives for the graphic's model and variables (from the project's properties cache, Eldeza.ParametricModeling.PersistentCaches) on the
/// instance.
/// </summary>
public sealed class ParametricGraphicStateTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_parametric_graphic_takes_the_connection_points_and_surface_area_of_its_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The same array goes into the graphic's family data below, so the placed instance's model
        // matches the key seeded into the cache.
        byte[] model = [1, 2, 3];
        var surface = Area.CreateOrThrow(SquareMeter.FromSquareMeter(2.5));
        var size = Length.CreateOrThrow(Meter.FromMeter(0.2));
        // The connection point sits 1 m along world X with unrotated axes. Only its translation is
        // compared at the end.
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        // The properties are seeded before the graphic is placed, so they are in the cache when
        // the instance's state is computed.
        new Factory<IConcurrentParametricGraphicPropertiesPersistentCache>().Create(project).Add(new ParametricGraphic(model, new Dictionary<string, string>()),
            new ParametricGraphicProperties(new Dictionary<string, ConnectionPointInfo> { ["in"] = new("in", placement, PipeProfileType.Ellipse, size, size) }, surface));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId instance = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var graphic = access.NewNamedProduct("Damper", ProductKind.Graphic);
            graphic.AddFamilyOrThrow<ISpaceGraphicModel>();
            graphic.AddFamilyOrThrow<IParametricGraphic>().EditableFacade().SetProperty(g => g.Data, model);
            // The instance is created on a second product, "Supply", from the graphic product.
            // Only its id leaves the transaction.
            instance = access.NewNamedProduct("Supply", null).NewProductInstance(graphic).Id;
        }, TransactionDescription.AddParametricGraphic));

        ParametricGraphicState? state = null;
        // Each check opens and disposes its own read connection to see the latest committed data.
        // The check gives up after 20 seconds.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection(false);
            // The family is read even if not attached. The pattern assigns the state and waits
            // until it exists with at least one connection point, since it may be missing or empty
            // until the caches run.
            return read.TryGetProductInstance(instance, out var placed)
                   && (state = placed.GetTransientFamilyEvenIfNotAttached<IParametricGraphic>().Facade().ParametricGraphicState) is { ConnectionPoints.Count: > 0 };
        }, TimeSpan.FromSeconds(20)));
        // The state holds exactly the single connection point named "in".
        Assert.Equal(["in"], state!.ConnectionPoints.Keys);
        Assert.Equal(placement.Translation, state.ConnectionPoints["in"].Transformation.Translation);
        Assert.Equal(surface, state.SurfaceArea);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

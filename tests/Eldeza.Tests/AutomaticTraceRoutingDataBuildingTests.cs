/*
 * Checks that the joint element drawing data creator turns a repository product into drawing data
 * placed by a given transformation. The test adds one product holding a predefined linear volume
 * family, reads it back over a read connection, and asks the creator, made in the project
 * lifetime, for that product's entry at a rotated placement.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting.DataBuilding;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.AutomaticTraceRouting.DataBuilding: a route's joint element is drawn from its product's drawable families, placed where the route puts it.
/// </summary>
public sealed class AutomaticTraceRoutingDataBuildingTests : IDisposable
{
    /// <summary>
    /// A fresh folder name per test instance, removed in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_joint_element_s_drawing_data_holds_its_product_s_drawable_families_at_the_route_s_placement()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The transaction must succeed; it leaves exactly one product with one linear volume
        // family, which the later Single calls rely on.
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<ILinearVolume>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // A placement at (1, 2, 0) turned a quarter turn about z: its x axis points along y and
        // its y axis points along −x.
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(2), Meter.FromMeter(0)), new(0, 1, 0), new(-1, 0, 0), new(0, 0, 1));

        using var read = repository.ReadConnection();
        var product = read.GetProducts().Single();
        var entry = new Factory<IConcurrentJointElementDrawingDataCreator>().Create(project).Create(read, product, placement);

        var data = Assert.IsType<ProductInstanceData>(entry.GetData());
        // Same rather than Equal: the data holds the very placement object passed to the creator.
        Assert.Same(placement, data.Transformation);
        // The data's only drawable family is the product's linear volume family, compared by
        // untyped id.
        Assert.Equal(product.GetPredefinedFacades<ILinearVolume>().Single().FamilyId.AsUntyped(), Assert.Single(data.DrawableFamiliesData).Id);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

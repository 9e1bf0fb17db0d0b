/*
 * Exercises server-side utilities against a real opened project, with each test starting its own
 * application over a per-test temp folder. One test clones a shifted fan instance inside its
 * network product and checks where the clone lands, and another moves an axis by its grips. Two
 * more write an external standard repository, load it through the loader with the matching name,
 * and read it back through a standard data provider. Every write goes through
 * TryExecuteTransaction with the shared default transaction info, and reads use a read connection
 * opened afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.Moving;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Eldeza.ServerUtils.ProgramRepository;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Eldeza.ServerUtils.ProgramRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ServerUtils in an open project: a product instance cloned by the space object clone service (preprocessed, cloned,
/// added and moved by the postprocessor), and a family moved by its grips through its transformation setter.
/// </summary>
public sealed class ServerUtilsTests : IDisposable
{
    /// <summary>
    /// Default description and mode, shared by every write transaction in this class.
    /// </summary>
    private static readonly TransactionInfo Write = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_cloned_product_instance_is_added_to_its_product_and_moved_by_the_clone_transformation()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var cloneService = new Factory<ISpaceObjectCloneService>().Create(project);
        var source = default(ProductInstanceId);
        var host = default(ModelId);
        // Creates a network product and a fan product with a space graphic model, nests a fan
        // instance in the network shifted 1 m along X, and captures the ids the clone call needs.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var network = access.NewProduct();
            var fan = access.NewProduct();
            fan.GetOrAddFamily<ISpaceGraphicModel>();
            var instance = network.NewProductInstance(fan);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation, Shift(1));
            source = instance.Id;
            host = network.Id.ModelId;
        }, Write));

        var clones = new List<InstanceId>();
        // The source keeps its own 1 m shift and is cloned with a further 2 m shift into the same
        // network; the list of created objects is assigned from inside the transaction.
        Assert.True(repository.TryExecuteTransaction(access => clones = cloneService.CloneAndGetObjects(access,
            new CloningMultipleObjectsInfo(ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(source), Shift(2))), host)), Write));

        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(host, out var product));
        // The network now holds two nested instances; Single picks the one that is not the source
        // and throws unless there is exactly one.
        var clone = ((IReadOnlyProductInstanceComposition)product).NestedInstances.Single(i => i.Id != source);
        Assert.Equal(clone.Id.AsUntyped(), Assert.Single(clones));
        // Worked example: the source's 1 m translation and the clone's 2 m give the expected 3 m
        // along X, so the clone transformation is applied on top of the source's own.
        Assert.Equal(Shift(3).Translation, clone.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation.Translation);
    }

    [Fact]
    public async Task An_axis_moved_by_its_grips_has_its_interpolation_points_shifted()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var mover = new Factory<IConcurrentPredefinedFamilySpaceObjectGripsMover>().Create(project);
        var axisId = default(FamilyId);
        // The axis starts with a single interpolation point at the origin.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            access.NewProduct().TryAddPredefinedFamily<IAxis>(out var axis);
            axis.EditableFacade().SetProperty(a => a.InterpolationPoints, new[] { Position3D.Zero }.ToList());
            axisId = axis.Id;
        }, Write));

        // The grip move of 2 m along X runs in its own transaction, after the axis has been
        // committed.
        Assert.True(repository.TryExecuteTransaction(access => mover.GripMoved(access, axisId, Shift(2), MovedObjectAdditionalParameters.Empty), Write));

        using var read = repository.ReadConnection();
        // The repository holds only the one product created above, so Single finds it.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<IAxis>(out var moved));
        // The origin plus the 2 m shift puts the only point at (2, 0, 0).
        Assert.Equal(Shift(2).Translation, moved.InterpolationPoints.Single());
    }

    [Fact]
    public async Task A_building_of_the_standard_components_repository_is_listed_under_its_family_once_loaded()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var path = Path.Combine(_dataFolder, "StandardComponents");
        // Creates an external repository at the path and writes a product named Building with the
        // building family; the using block disposes the writer before the loader reads the same
        // path.
        using (var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(project).Create(project, path))
        {
            Assert.True(repository.TryExecuteTransaction(access =>
            {
                var building = access.NewProduct();
                building.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Building");
                building.TryAddPredefinedFamily<IBuilding>(out _);
            }, Write));
        }

        // The loader is picked by its repository name; Single fails if no loader, or more than
        // one, has that name.
        new Factory<IReadOnlyList<IConcurrentRepositoryLoader>>().Create(project).Single(l => l.RepositoryName == "StandardComponents").LoadData(path);

        var products = new Factory<IConcurrentStandardProductsRepositoryDataProvider>().Create(project).GetProductsByFamilies();
        // The provider groups products by family type; the IBuilding entry must hold exactly the
        // one product, named through its product name family.
        Assert.Equal("Building", Assert.Single(products[typeof(IBuilding)].AsEnumerable()).Name);
    }

    [Fact]
    public async Task A_family_of_the_standard_program_options_repository_is_listed_once_loaded()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var path = Path.Combine(_dataFolder, "StandardProgramOptions");
        using (var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(project).Create(project, path))
        {
            // The only write is a custom family description named Options.
            Assert.True(repository.TryExecuteTransaction(access => access.NewCustomFamilyDescription("Options"), Write));
        }

        new Factory<IReadOnlyList<IConcurrentRepositoryLoader>>().Create(project).Single(l => l.RepositoryName == "StandardProgramOptions").LoadData(path);

        var families = new Factory<IConcurrentStandardFamilyDataProvider>().Create(project).GetFamilies();
        // After loading, the family provider must list exactly that one description.
        Assert.Equal("Options", Assert.Single(families.AsEnumerable()).Data.Name);
    }

    /// <summary>
    /// Deletes the per-test folder, including both external repositories written under it.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    /// <summary>
    /// An identity orientation translated x meters along X; Shift(1) and Shift(2) place the test
    /// objects, and their sum is checked for the clone.
    /// </summary>
    private static TransformationMatrix Shift(double x) =>
        new(new Position3D(ValueObjectsAccess.Meter.FromMeter(x), Meter.Zero, Meter.Zero), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
}

/*
 * Covers three rules behind view representations. The first test opens a project, adds a product
 * with a Level family and builds its drawable data entry. It then asks the project's
 * representation factory for representations for a space view and for a plain DWG view, using a
 * context whose providers are all throwing proxies. The second test checks the layer override of
 * ConcurrentProductInstanceLayerProviderBase through a subclass with fixed answers. The third test
 * checks how CustomGripDataCollection merges a grip within Meter.Epsilon of another.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's representation factory as the project's container gives it: a model object's representation made for a view
/// (what the view document asks it), and the rules the representations rest on.
/// </summary>
public sealed class RepresentationFactoryTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_project_s_factory_makes_a_level_s_representation_for_a_space_view_and_none_for_another_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<ILevel>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        // The project holds only this product, so Single finds it and its Level facade is read.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<ILevel>(out var level));
        // The level is turned into a data entry inside the same read connection.
        var entry = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(level, read);
        var factory = new Factory<IConcurrentRepresentationFactory>().Create(project);
        // Every context provider is a proxy. The level path must not call any of them, or the test
        // fails.
        var context = new RepresentationCreationContext(Unused<IConcurrentProductInstanceLayerProvider>(), Unused<IConcurrentClipSourceBlockProvider>(),
            Unused<IConcurrentTableReferenceBlockPreparerFactory>(), Unused<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Unused<IConcurrentTableInStampLayoutWriter>(), Unused<IConcurrentJointElementGripsProvider>());

        // For a space view the factory makes a VolumeLevelViewRepresentation.
        Assert.True(factory.TryCreateViewRepresentation(View<ISpaceDwgViewData>(), entry, context, out var representation));
        Assert.IsType<VolumeLevelViewRepresentation>(representation);
        // A view whose data implements only IDwgViewData gets no representation.
        Assert.False(factory.TryCreateViewRepresentation(View<IDwgViewData>(), entry, context, out _));
    }

    [Fact]
    public void A_user_defined_layer_wins_and_only_a_2D_document_moves_an_instance_with_a_graphic_symbol_to_the_element_layer()
    {
        var id = new ProductInstanceId(new InstanceId(NewId()));
        var view = new ViewId(NewId());

        // When a user-defined layer is set, it is returned.
        Assert.True(new LayerProvider("user", true).TryGetOverridenLayerName(id, view, true, out var name));
        Assert.Equal("user", name);
        // Without a user layer, a symbol in a 2D document is moved. LayerNames formats the layer
        // and the mode, so "Element 2D" shows the base asked for Layer.Element in 2D.
        Assert.True(new LayerProvider(null, true).TryGetOverridenLayerName(id, view, true, out name));
        Assert.Equal("Element 2D", name);
        // In a 3D document there is no override.
        Assert.False(new LayerProvider(null, true).TryGetOverridenLayerName(id, view, false, out _));
        // Without a graphic symbol there is no override, even in 2D.
        Assert.False(new LayerProvider(null, false).TryGetOverridenLayerName(id, view, true, out _));
    }

    [Fact]
    public void A_grip_within_a_meter_epsilon_of_another_replaces_it_in_its_place()
    {
        var grips = new CustomGripDataCollection<DefaultCustomGripData>();
        grips.Add(Grip(0, 0));
        grips.Add(Grip(1, 0));
        // This grip is half of Meter.Epsilon from the first, so it counts as the same place.
        grips.Add(Grip(0, Meter.Epsilon.ValueInMeter() / 2));

        // Two grips are left: the new one in the first grip's slot and (1,0) still second.
        Assert.Equal([Grip(0, Meter.Epsilon.ValueInMeter() / 2).Grip, Grip(1, 0).Grip], grips.Select(g => g.Grip));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Both parts of the id are fresh random Guids.
    /// </summary>
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// All grips share one owner and index, so they differ only by position.
    /// </summary>
    private static readonly InstanceId GripOwner = new(NewId());

    private static DefaultCustomGripData Grip(double x, double y) =>
        new(new InstanceGrip(GripOwner, 0, new Position3D(new Meter(x), new Meter(y), Meter.Zero), GripMode.Translation));

    /// <summary>
    /// Wraps a proxy of T in a cacheless entry, so the two views in the test differ only in the
    /// interface their data implements.
    /// </summary>
    private static IDataCacheEntry<IDwgViewData> View<T>() where T : class, IDwgViewData =>
        (IDataCacheEntry<IDwgViewData>)CachelessDataCacheEntry.FromData(
            new InstanceId(NewId()), Unused<T>());

    /// <summary>
    /// Makes a DispatchProxy of T over ViewRepresentationsTests.NotCalled.
    /// </summary>
    private static T Unused<T>() => DispatchProxy.Create<T, ViewRepresentationsTests.NotCalled>();

    /// <summary>
    /// The base's rule over a user-defined layer and a graphic symbol the test gives.
    /// </summary>
    private sealed class LayerProvider(string? userLayer, bool hasGraphicSymbol) : ConcurrentProductInstanceLayerProviderBase(new LayerNames())
    {
        public override bool TryGetUserDefinedLayerName(ProductInstanceId productInstanceId, ViewId viewId, [MaybeNullWhen(false)] out string layerName)
        {
            // Null stands for no user-defined layer.
            layerName = userLayer;
            return layerName is not null;
        }

        protected override bool HasGraphicSymbol(ProductInstanceId productInstanceId, ViewId viewId) => hasGraphicSymbol;
    }

    private sealed class LayerNames : IConcurrentLayerNameProvider
    {
        /// <summary>
        /// Names a layer by its value and the document mode, so the test can read both from the
        /// returned name.
        /// </summary>
        public string GetLayerName(Layer layer, bool is2DDocument) => $"{layer} {(is2DDocument ? "2D" : "3D")}";
    }
}

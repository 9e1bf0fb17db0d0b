/*
 * Checks that the project's representation factory turns a level construction in a space view into
 * the level marker representation. The test stores a product with the predefined level family and
 * reads back its level facade. It builds the drawable data entry with the project's creator, then
 * asks the factory for a representation. Every context dependency and the view data are
 * DispatchProxy instances from Unused, not real services.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.CadConstructions.CadViewDocuments;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadConstructions.CadViewDocuments: a construction in a space view gets its marker from the representation factory the project's container gives.
/// </summary>
public sealed class ConstructionMarkerTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_construction_in_a_space_view_is_drawn_as_its_marker()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<INewLevel>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        // The fresh project's repository must hold exactly this one product; Single fails
        // otherwise.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<INewLevel>(out var level));
        var entry = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(level, read);
        var context = new RepresentationCreationContext(Unused<IConcurrentProductInstanceLayerProvider>(), Unused<IConcurrentClipSourceBlockProvider>(),
            Unused<IConcurrentTableReferenceBlockPreparerFactory>(), Unused<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Unused<IConcurrentTableInStampLayoutWriter>(), Unused<IConcurrentJointElementGripsProvider>());
        // The random ids name a view that is not stored in the repository. Its data is a space
        // view proxy, and this view entry is what the factory receives.
        var view = (IDataCacheEntry<IDwgViewData>)CachelessDataCacheEntry.FromData(
            new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), Unused<ISpaceDwgViewData>());

        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(view, entry, context, out var representation));
        // An exact type check: the marker representation closed over INewLevel, not a subtype.
        Assert.IsType<ConstructionMarkerViewRepresentation<INewLevel>>(representation);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// DispatchProxy.Create needs T to be an interface. Every call on the returned proxy goes to
    /// ViewRepresentationsTests.NotCalled's Invoke.
    /// </summary>
    private static T Unused<T>() => DispatchProxy.Create<T, ViewRepresentationsTests.NotCalled>();
}

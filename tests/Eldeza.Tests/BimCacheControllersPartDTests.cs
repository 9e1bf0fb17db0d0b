/*
 * Covers five more cache consumers in an opened project: level data reached through an add-level
 * command, the building option list, the IFC mapping profile list, the current-system data of a
 * placed instance, and a DWG view's view-template blacklists. Data is written through a repository
 * transaction, through the repository commands client, or both, where a transaction first creates
 * the products whose ids a command then refers to. Commands are awaited with a thirty-second
 * limit, and each cached result is then polled with the shared Wait limit. Each fact's temporary
 * data folder is removed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's level, building option, IFC mapping profile, current system and view template blacklists controllers in an
/// open project: each fills its cache for the product, instance or view the repository gets.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartDTests : IDisposable
{
    /// <summary>
    /// Upper bound shared by every SpinUntil poll in this class; command awaits use their own
    /// thirty-second limit.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_sent_through_the_command_bus_reaches_its_level_entry_and_its_product_s_levels()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ProductId model = default;
        ModelId level = default;
        ViewId view = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The view is created on the model product, and its id is passed to the level command
            // below.
            view = product.NewView<IProductSpaceDwgView>().Id;
            var levelProduct = access.NewProduct();
            // AddFamilyOrThrow is used instead of a Try form, so a refused family surfaces as an
            // exception inside the callback rather than a false result.
            levelProduct.AddFamilyOrThrow<ILevel>();
            levelProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, level) = (product.Id, levelProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        // The command takes the model's ModelId, the level product's ModelId, the view, an
        // identity placement and the level's two strings; WaitAsync bounds the wait so a stalled
        // command fails the test instead of hanging it.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new AddLevelCommand(
            model.ModelId, level, view, TransformationMatrix.Identity, "1", "Ground floor")).WaitAsync(TimeSpan.FromSeconds(30));
        // A failed command reports its error through Assert.Fail; on success the output is the new
        // level's instance id, used as the cache key below.
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId levelId));

        var levelEntry = new Factory<IConcurrentDataCacheWithCreation<ILevelData>>().Create(project).GetOrAddDataCacheEntry(levelId.AsUntyped());
        ILevelData? levelData = null;
        Assert.True(SpinWait.SpinUntil(() => levelEntry.TryGetData(out levelData), Wait));
        // The data must be the concrete LevelData, whose Level carries the name given as the
        // command's last argument.
        Assert.Equal("Ground floor", Assert.IsType<LevelData>(levelData).Level.LevelName);
        var levelsEntry = new Factory<IConcurrentDataCacheWithCreation<ILevelsData>>().Create(project).GetOrAddDataCacheEntry(model.AsUntyped());
        ILevelsData? levels = null;
        Assert.True(SpinWait.SpinUntil(() => levelsEntry.TryGetData(out levels), Wait));
        // The model's levels list is expected to hold the same entry object the level cache
        // returned, so Assert.Same checks identity rather than equal content.
        Assert.Same(levelEntry, Assert.Single(Assert.IsType<LevelsData>(levels).Levels));
    }

    [Fact]
    public async Task A_building_product_is_listed_for_the_building_option()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(
            access => access.NewProduct().AddFamilyOrThrow<IBuilding>(), TransactionDescription.AddingProduct));

        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Only one product carries the building family, so the target count is one.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithBuildingOptionData().Products.Count == 1, Wait));
    }

    [Fact]
    public async Task A_created_IFC_mapping_profile_is_listed_with_only_the_schema_versions_whose_profile_owns_a_rule()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var created = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateIfcMappingProfileCommand("Profile 1")).WaitAsync(TimeSpan.FromSeconds(30));
        // The command's output is the new profile's product id; its ModelId locates that product
        // in the transaction below.
        Assert.True(created.TryGetOutput(out var id));
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(id.ModelId, out var profile));
            // Two schema version profiles are added, one set to Ifc4 and one to Ifc2x3, but only
            // the Ifc4 one is referenced by the translation rule's OwningVersionedProfileId.
            var withRule = profile.AddPredefinedFamily<IIfcMappingSchemaVersionProfileFacade>();
            withRule.EditableFacade().SetProperty(p => p.SchemaVersion, IfcVersion.Ifc4);
            profile.AddPredefinedFamily<IIfcMappingSchemaVersionProfileFacade>().EditableFacade().SetProperty(p => p.SchemaVersion, IfcVersion.Ifc2x3);
            profile.AddPredefinedFamily<IIfcMappingClassTranslationRuleFacade>().EditableFacade().SetProperty(r => r.OwningVersionedProfileId, withRule.Id);
        }, TransactionDescription.AddingProduct));

        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Waits until some listed profile reports a supported version, since the profile can be
        // listed before its versions are filled in.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithIfcMappingProfileData().Products.Any(p => p.SupportedVersions.Count > 0), Wait));
        var listed = Assert.Single(client.GetProductsWithIfcMappingProfileData().Products.AsEnumerable());
        // The single listed profile must name Ifc4 alone, so the Ifc2x3 version that owns no rule
        // is left out; comparing one tuple shows id, name and version together on a mismatch.
        Assert.Equal((id, "Profile 1", IfcVersion.Ifc4), (listed.ProductId, listed.ProductName, Assert.Single(listed.SupportedVersions.AsEnumerable())));
    }

    [Fact]
    public async Task An_instance_175_attaches_to_the_project_s_systems_gets_current_system_data_with_no_system_while_none_is_chosen()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ProductInstanceId instance = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            // A system product exists, yet nothing chooses a current system, so the instance's
            // current-system data is expected with a null CurrentSystem.
            var systemProduct = access.NewProduct();
            Assert.True(systemProduct.TryAddPredefinedFamily<ISystem>(out _));
            // The instance's product is a named fan created inline, and the instance is placed in
            // another new, unnamed product.
            var placed = access.NewProduct().NewProductInstance(access.NewNamedProduct("Fan", null));
            instance = placed.Id;
        }, TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<ICurrentSystemData>>().Create(project).GetOrAddDataCacheEntry(instance.AsUntyped());
        ICurrentSystemData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), Wait));
        Assert.Null(data!.CurrentSystem);
    }

    [Fact]
    public async Task A_view_s_template_exclusions_are_its_blacklists()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId view = default;
        // The excluded instance id is built from fresh random GUIDs and points to no object in the
        // project; the blacklist is expected to carry it unchanged.
        ProductInstanceId leaderless = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var productView = access.NewProduct().NewView<IProductSpaceDwgView>();
            // The view gets the current DWG view template family and one leader exclusion; no
            // graphic symbol exclusion is added.
            Assert.True(productView.TryAddPredefinedFamily<ICurrentDwgViewTemplate>(out _));
            productView.AddPredefinedFamily<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>().EditableFacade()
                .SetProperty(f => f.ProductInstanceId, leaderless);
            view = productView.Id;
        }, TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewBlacklistsForViewTemplate>>().Create(project).GetOrAddDataCacheEntry(view.AsUntyped());
        ISpaceDwgViewBlacklistsForViewTemplate? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), Wait));
        Assert.Equal(leaderless, Assert.Single(data!.ProductInstanceExcludesFromApplyingLeadersByViewTemplates.AsEnumerable()));
        // With no graphic symbol exclusion family added, that blacklist must be empty.
        Assert.Empty(data.ProductInstanceExcludesFromApplyingGraphicSymbolByViewTemplates.AsEnumerable());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientCommands.AddRootConstruction;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 193 in an open project: the explorer offers to add a root construction to a component product that has none,
/// and the insertion dialog's view model lists the other construction products by kind, then name.
/// </summary>
public sealed class ConstructionsClientCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_root_construction_is_offered_on_a_component_product_without_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProjectAsync(application);
        ProductId withRoot = NewProduct(), withoutRoot = NewProduct();
        var products = ConstantDictionary.CreateBuilder<ProductId, IDataCacheEntry<ProductConstructionMappingsData>>(1);
        products.Add(withRoot, CacheEntry(new ProductConstructionMappingsData("Floor", 1,
            new RootConstructionData(NewProduct().ModelId, TransformationMatrix.Identity), ConstantSet.Create<IDataCacheEntry<InstanceConstructionMappingData>>())));
        new Factory<IConcurrentDataCacheInternal<ProjectConstructionMappingsData>>().Create(project)
            .PushData(new Factory<IConcurrentServerRepository>().Create(project).RepositoryId, new ProjectConstructionMappingsData(products.MoveToConstant()));
        var addRoot = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project).Single(c => c.Id == "AddRootConstructionCommand");
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        bool Offered(ProductId id, CategoryName category) =>
            addRoot.CanExecute([new ProductItem("Fan", id, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]);

        Assert.Equal([true, false, false], [Offered(withoutRoot, BuiltInCategories.Components), Offered(withRoot, BuiltInCategories.Components),
            Offered(withoutRoot, BuiltInCategories.Constructions)]);
    }

    [Fact]
    public async Task The_insertion_lists_the_other_constructions_by_kind_then_name_and_places_at_the_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProjectAsync(application);
        ModelId host = new(Guid.NewGuid()), roof = new(Guid.NewGuid()), floor = new(Guid.NewGuid()), house = new(Guid.NewGuid());
        new Factory<IConcurrentDataCacheInternal<ProductsWithConstructionData>>().Create(project).PushData(
            new Factory<IConcurrentServerRepository>().Create(project).RepositoryId, new ProductsWithConstructionData(ConstantList.Create(
                Construction(house, "House", ConstructionKind.Building), Construction(roof, "Roof", ConstructionKind.Level),
                Construction(host, "Host", ConstructionKind.Custom), Construction(floor, "Floor", ConstructionKind.Level))));

        var viewModel = new Factory<IFactory<ModelId, IConcurrentInsertRootConstructionViewModel>>().Create(project).Create(project, host);
        viewModel.X = new Meter(2);

        Assert.Equal([floor, roof, house], viewModel.Constructions.Select(c => c.Id));
        Assert.Equal((floor, true), (viewModel.SelectedConstruction!.Id, viewModel.CanInsert));
        Assert.Equal(new Position3D(new Meter(2), Meter.Zero, Meter.Zero), viewModel.Placement.Translation);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private async Task<IAsyncNestedLifetime> OpenProjectAsync(StartedApplication application)
    {
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
    }

    private static ProductWithConstruction Construction(ModelId id, string name, ConstructionKind kind) => new(new Product(id, name), kind);

    private static ProductId NewProduct() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static IDataCacheEntry<T> CacheEntry<T>(T data) where T : class =>
        new DataCacheEntry<T>(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), data, _ => { });

    private sealed record Product(ModelId Model, string Name) : IDataCacheEntry<IProductData>, IProductData, IProductName
    {
        public InstanceId Id => new(new RepositoryObjectId(Model, new ModelObjectId(Guid.NewGuid())));
        public Type DataIfaceId => typeof(IProductData);
        public IProductData GetData() => this;
        public IProductName ProductName => this;
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }
}

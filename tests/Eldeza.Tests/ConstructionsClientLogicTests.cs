using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 153: in an open project, the construction products provider lists the construction products the project's cache
/// holds (as 183's controller pushes them), but the excluded one and those whose data has not loaded; its mapping
/// problems notifier shows the products' mapping problems.
/// </summary>
public sealed class ConstructionsClientLogicTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_construction_products_of_the_project_are_listed_but_the_excluded_one_and_those_not_loaded()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        var provider = new Factory<IConcurrentConstructionProductsProvider>().Create(project);
        Entry house = new("House"), storey = new("Storey"), loading = new(null);
        Assert.Empty(provider.GetConstructionProductsExcept(house.Model));

        new Factory<IConcurrentDataCacheInternal<ProductsWithConstructionData>>().Create(project).PushData(repositoryId, new ProductsWithConstructionData(
            ConstantList.Create(new ProductWithConstruction(house, ConstructionKind.Building), new ProductWithConstruction(storey, ConstructionKind.Level),
                new ProductWithConstruction(loading, ConstructionKind.Custom))));

        var listed = Assert.Single(provider.GetConstructionProductsExcept(house.Model));
        Assert.Equal((storey.Model, "Storey", ConstructionKind.Level), (listed.Id, listed.Name, listed.Kind));
        Assert.True(provider.IsConstructionProduct(loading.Model));
        Assert.False(provider.IsConstructionProduct(new ModelId(Guid.NewGuid())));
    }

    [Fact]
    public async Task A_product_with_several_roots_and_one_with_an_unmapped_object_are_shown_as_errors_the_second_with_a_fix()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        ProductId twoRoots = NewProduct(), unmapped = NewProduct();
        var instance = CacheEntry<InstanceConstructionMappingData>(new("Duct", unmapped, TransformationMatrix.Identity, ConstructionMappingState.NotMapped));
        var products = ConstantDictionary.CreateBuilder<ProductId, IDataCacheEntry<ProductConstructionMappingsData>>(2);
        products.Add(twoRoots, CacheEntry(new ProductConstructionMappingsData("Site", 2, null, ConstantSet.Create<IDataCacheEntry<InstanceConstructionMappingData>>())));
        products.Add(unmapped, CacheEntry(new ProductConstructionMappingsData("Floor", 1,
            new RootConstructionData(unmapped.ModelId, TransformationMatrix.Identity), ConstantSet.Create(instance))));

        new Factory<IConcurrentDataCacheInternal<ProjectConstructionMappingsData>>().Create(project).PushData(repositoryId, new ProjectConstructionMappingsData(products.MoveToConstant()));
        OngoingNotificationMessage? Shown(string name) => log.OngoingMessages.SingleOrDefault(message => message.Message.StartsWith($"\u201c{name}\u201d"));
        for (var i = 0; i < 400 && (Shown("Floor") is null || Shown("Site") is null); i++)
        {
            await Task.Delay(50);
        }

        Assert.Equal((NotificationLevel.Error, "Fix"), (Shown("Floor")!.NotificationLevel, Shown("Floor")!.ResolveAction!.Title));
        Assert.Equal((NotificationLevel.Error, null), (Shown("Site")!.NotificationLevel, Shown("Site")!.ResolveAction));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static ProductId NewProduct() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static IDataCacheEntry<T> CacheEntry<T>(T data) where T : class =>
        new DataCacheEntry<T>(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), data, _ => { });

    private sealed record Entry(string? Name) : IDataCacheEntry<IProductData>, IProductData, IProductName
    {
        public InstanceId Id { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ModelId Model => Id.DataObjectId.ModelId;
        public Type DataIfaceId => typeof(IProductData);
        public IProductData GetData() => Name is null ? null! : this;
        public IProductName ProductName => this;
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
        string IProductName.Name => Name!;
    }
}

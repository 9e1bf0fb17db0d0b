using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Constructions;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ConstructionStrings = Eldeza.Constructions.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 040's construction rules of product insertion, reached through 205's insert command sent on the command bus of a
/// project opened in the started application: the inserter's hook asks to bind a new instance to the view's current
/// construction, and its validator refuses a second root construction in a product that has a tree.
/// </summary>
public sealed class ConstructionProductInsertionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The inserter runs 040's hook, which asks to bind the new instance to the view's current construction. The bind is
    /// refused as locked (README, round 29: 005's <c>PropertyInstance.IsEditable</c> is false for the new instance's
    /// always-locked <c>ConstructionId</c>, as for 189's bind handler); the hook ignores a refusal, so the instance is
    /// added unbound.
    /// </summary>
    [Fact]
    public async Task A_product_inserted_into_a_view_with_a_current_construction_goes_through_the_binding_hook()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (destination, level, view) = NewProductWithLevel(repository, current: true);
        var fan = NewProduct(repository, construction: false);

        var (inserted, instance, errors) = await Insert(project, fan, destination, view);

        Assert.Contains(new Factory<IReadOnlyList<IProductInsertionHook>>().Create(project),
            hook => hook.GetType().Name.EndsWith("CurrentConstructionBindingInsertionHook", StringComparison.Ordinal));
        Assert.True(inserted, string.Join("; ", errors));
        string? refusal = null;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(destination, out var product));
            Assert.True(access.TryGetProductInstance(instance, out var placed));
            Assert.False(ConstructionTreeObjects.TryGetConstructionFromBinding(placed.AsReadOnly(), out _));
            Assert.False(ConstructionBindings.TryBindToConstruction(product, placed, level, out refusal));
        }, TransactionDescription.AddingProduct));
        Assert.Equal(ConstructionStrings.BindingLockedInInnerComponent, refusal);
    }

    [Fact]
    public async Task A_second_root_construction_is_refused_in_a_product_with_a_construction_tree()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (destination, _, view) = NewProductWithLevel(repository, current: false);
        var otherLevel = NewProduct(repository, construction: true);

        var (inserted, _, errors) = await Insert(project, otherLevel, destination, view);

        Assert.False(inserted);
        Assert.Equal([Strings.CantInsertComponentInstance(ConstructionStrings.RootConstructionCannotBeAddedToProductWithTree)], errors);
    }

    private static async Task<(bool Inserted, ProductInstanceId Instance, List<string> Errors)> Insert(
        IAsyncNestedLifetime project, ModelId product, ModelId destination, ViewId view)
    {
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
                new InsertProductInstanceCommand(product, destination, TransformationMatrix.Identity, view, false, InsertionDetails.Empty))
            .WaitAsync(TimeSpan.FromSeconds(30));
        var errors = new List<string>();
        var inserted = result.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId instance);
        return (inserted, instance, errors);
    }

    /// <summary>
    /// A product with a space view and a level as its root construction; the view's current construction is the level
    /// when <paramref name="current" /> is set.
    /// </summary>
    private static (ModelId Destination, ProductInstanceId Level, ViewId View) NewProductWithLevel(
        IConcurrentRepository repository, bool current)
    {
        ModelId destination = default;
        ProductInstanceId level = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var spaceView = product.NewView<IProductSpaceDwgView>();
            var construction = ConstructionProductFactory.Create(access, ConstructionKind.Level, "Level", "1");
            Assert.True(ConstructionInsertions.TryInsertAsRootConstruction(product, construction, TransformationMatrix.Identity,
                out var root, out var error), error);
            if (current)
            {
                Assert.True(spaceView.TryAddPredefinedFamily<IViewCurrentConstruction>(out var currentConstruction));
                currentConstruction.EditableFacade().SetProperty(c => c.ConstructionId, root.Id);
            }

            (destination, level, view) = (product.Id.ModelId, root.Id, spaceView.Id);
        }, TransactionDescription.AddingProduct));
        return (destination, level, view);
    }

    private static ModelId NewProduct(IConcurrentRepository repository, bool construction)
    {
        ModelId id = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            IProduct product;
            if (construction)
            {
                product = ConstructionProductFactory.Create(access, ConstructionKind.Level, "Level", "2");
            }
            else
            {
                product = access.NewProduct();
                product.AddFamilyOrThrow<ISpaceGraphicModel>();
            }

            id = product.Id.ModelId;
        }, TransactionDescription.AddingProduct));
        return id;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

/*
 * Builds a product in the project's repository in one transaction, reads it back through a read
 * connection, and runs the export data creators taken from the container on it. The first test
 * hides one of two instances' levels through a visible-levels selection on the view, then asks the
 * product instance data creator, given all registered family filters, whether each instance is
 * filtered on that view. The second puts graphic symbols and a leader on the view, makes instance
 * data only for the exported instance, and checks that the symbol and leader creators find that
 * data, reuse it and fail for a symbol whose instance has none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.CommonValueObjects;
using Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;
using Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;
using Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExportViewToDwg.ExportDataBuilding: the product instance data an exported view draws records, as Eldeza.ModelsRepository.DataCache's visibility data reads it, the views an
/// instance is filtered on: the view hides the level of one instance, and only that one is filtered on it. A graphic
/// symbol or a leader of the view is drawn by the creator of its kind, bound to the exported instance it hides or points at.
/// </summary>
public sealed class ExportViewToDwgDataBuildingTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test has its own folder, removed in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_instance_on_a_level_the_view_hides_is_filtered_on_the_view_and_one_on_a_shown_level_is_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The ids are known only inside the transaction lambda, so they are captured into these
        // locals.
        ModelId room = default;
        ViewId viewId = default;
        ProductInstanceId hidden = default, shown = default;
        // TryExecuteTransaction reports whether the transaction went through; a false here would
        // leave the captured ids at their defaults.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id.ModelId;
            viewId = product.NewView<IProductSpaceDwgView>().Id;
            // Each instance gets its level from a separate NewLevel call, so hiding the first
            // one's level need not touch the second.
            hidden = product.NewProductInstance(BimCacheControllersPartFTests.NewLevel(access)).Id;
            shown = product.NewProductInstance(BimCacheControllersPartFTests.NewLevel(access)).Id;
        }, TransactionDescription.AddingProduct));
        InstanceId hiddenLevel;
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(room, out var product));
            // The level is read back after the commit from the instance's ILevel facade, and its
            // family id is made untyped because HiddenLevelIds holds InstanceId values.
            hiddenLevel = product.NestedInstances.Single(instance => instance.Id == hidden).GetPredefinedFacades<ILevel>().Single().FamilyId.AsUntyped();
        }

        // A second transaction adds the visible-levels selection to the view; the OrThrow form
        // throws instead of returning when the family cannot be added.
        Assert.True(repository.TryExecuteTransaction(access => access.GetProductView(viewId).AddPredefinedFamilyOrThrow<IVisibleLevelsSelection>().EditableFacade()
            .SetProperty(selection => selection.HiddenLevelIds, new List<InstanceId> { hiddenLevel }), TransactionDescription.AddingProduct));

        var creator = new Factory<IConcurrentProductInstanceDataCreator>().Create(project);
        // Every registered family filter, passed as a constant list as the creator takes it.
        var filters = new Factory<IReadOnlyList<IFamilyFilter>>().Create(project).ToConstantList();
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(room, out var product));
            Assert.True(read.TryGetProductView(viewId, out var view));
            // Builds the full instance data afresh on each call and asks its family visibility
            // data whether it is filtered on this view's id.
            bool FilteredOnView(ProductInstanceId id) => creator.Create(read, product.NestedInstances.Single(instance => instance.Id == id), view, filters)
                .GetData().VisibilityByFamiliesData.GetData().IsFilteredOn(viewId);

            Assert.True(FilteredOnView(hidden));
            Assert.False(FilteredOnView(shown));
        }
    }

    [Fact]
    public async Task Graphic_symbols_and_a_leader_are_drawn_by_the_creators_of_their_kinds_bound_to_the_exported_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId room = default;
        ViewId viewId = default;
        ProductInstanceId exported = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            room = product.Id.ModelId;
            var view = product.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            exported = product.NewProductInstance(BimCacheControllersPartFTests.NewLevel(access)).Id;
            // This instance gets no entry in the data dictionary below, so symbols hiding it have
            // nothing to bind to.
            var notExported = product.NewProductInstance(BimCacheControllersPartFTests.NewLevel(access)).Id;
            view.AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, exported)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("duct.dwg"))
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
            view.AddPredefinedFamily<ITraceGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, exported)
                .SetProperty(symbol => symbol.OffsetPoints, new List<Position3D>())
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
            view.AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, notExported)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("duct.dwg"))
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
            view.AddPredefinedFamily<ISimpleLeader>().EditableFacade().SetProperty(leader => leader.IdOfBoundProductInstance, exported);
        }, TransactionDescription.AddingProduct));

        var instanceDataCreator = new Factory<IConcurrentProductInstanceDataCreator>().Create(project);
        var filters = new Factory<IReadOnlyList<IFamilyFilter>>().Create(project).ToConstantList();
        var symbolDataCreator = new Factory<IConcurrentGraphicSymbolDataCreator>().Create(project);
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(room, out var product));
        Assert.True(read.TryGetProductView(viewId, out var view));
        // Only the exported instance's data is built, and the dictionary maps its id to it.
        var exportedData = instanceDataCreator.Create(read, product.NestedInstances.Single(instance => instance.Id == exported), view, filters);
        var datas = new[] { exportedData }.ToConstantDictionary(_ => exported);
        var elementSymbols = view.GetPredefinedFacades<IElementGraphicSymbol>().ToList();

        // The symbol hiding the exported instance finds that instance's entry in the dictionary.
        Assert.True(symbolDataCreator.TryCreate(elementSymbols.Single(symbol => symbol.HiddenObjectId == exported), read, datas, out var element));
        var elementData = Assert.IsAssignableFrom<IElementGraphicSymbolData>(element.GetData());
        // Same reference: the creator binds the data it was given rather than building its own
        // copy.
        Assert.Same(exportedData, elementData.NestedInstanceData);
        Assert.Equal(exported.AsUntyped(), elementData.BoundInstanceData.Id);
        // Only the ending is checked, so the stored path may carry a prefix before the file name.
        Assert.EndsWith("duct.dwg", elementData.GraphicSymbolPath);
        Assert.True(symbolDataCreator.TryCreate(view.GetPredefinedFacades<ITraceGraphicSymbol>().Single(), read, datas, out var trace));
        Assert.IsAssignableFrom<ITraceGraphicSymbolData>(trace.GetData());
        // The symbol hiding the other instance has no entry in the dictionary, so TryCreate
        // returns false.
        Assert.False(symbolDataCreator.TryCreate(elementSymbols.Single(symbol => symbol.HiddenObjectId != exported), read, datas, out _));
        // The leader creator has no Try form; its data is bound to the exported instance through
        // the same dictionary.
        var leaderData = new Factory<IConcurrentLeaderDataCreator>().Create(project).Create(view.GetPredefinedFacades<ISimpleLeader>().Single(), read, datas);
        Assert.Equal(exported.AsUntyped(), Assert.IsAssignableFrom<ILeaderGraphicData<ISimpleLeader>>(leaderData.GetData()).BoundInstanceData.Id);
    }

    public void Dispose()
    {
        // The folder is checked before deleting, as in the other test classes.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

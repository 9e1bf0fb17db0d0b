/*
 * Tests for drawable data of a family placed by a template. One transaction creates a product with
 * a nested hidden instance and a view that carries an element graphic symbol bound to that
 * instance. The symbol's facade is then read back through a read connection and pushed through the
 * aggregated families-by-template controller. The entry it returns is checked for its id, the
 * element graphic symbol data, both instance ids and the symbol path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's families placed by a template: a family's drawable data built by the controller of its facade type (its factory
/// reading the hidden product instance's entries) and pushed into its cache, as the template drawing data updaters push it.
/// </summary>
public sealed class FamiliesByTemplateDrawableDataTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_templated_graphic_symbol_s_data_is_built_by_its_facade_type_s_controller_on_its_hidden_product_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Defaults that the transaction lambda overwrites, so the ids can be used after the
        // transaction.
        ViewId viewId = default;
        ProductInstanceId hidden = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The hidden instance is a second new product nested in the first one.
            hidden = product.NewProductInstance(access.NewProduct()).Id;
            var view = product.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            // HiddenObjectId binds the symbol to the hidden instance; the path and the identity
            // transform are what the built data is expected to reflect.
            view.AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, hidden)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("damper.dwg"))
                .SetProperty(symbol => symbol.Transformation, TransformationMatrix.Identity);
        }, TransactionDescription.AddingProduct));

        IElementGraphicSymbol symbol;
        // The read connection is only needed to find the facade; the facade is used after the
        // connection is disposed.
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProductView(viewId, out var view));
            symbol = view.GetPredefinedFacades<IElementGraphicSymbol>().Single();
        }

        // The controller builds the entry for the symbol and pushes it into its cache; the entry
        // is typed as graphic symbol data.
        var entry = new Factory<IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController>().Create(project)
            .PushDataAndGetAs<IGraphicSymbolData>(symbol);

        var data = Assert.IsAssignableFrom<IElementGraphicSymbolData>(entry.GetData());
        Assert.Equal(symbol.FamilyId.AsUntyped(), entry.Id);
        // Both the nested and the bound instance data are expected to be the hidden instance.
        Assert.Equal((hidden.AsUntyped(), hidden.AsUntyped()), (data.NestedInstanceData.Id, data.BoundInstanceData.Id));
        // Only the ending of the symbol path is checked.
        Assert.EndsWith("damper.dwg", data.GraphicSymbolPath);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

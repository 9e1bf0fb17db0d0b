/*
 * Builds product cache entries with chosen categories and asks the document-command execution
 * validators whether a command may run. No application is started. The Product helper wraps a
 * ProductData record in a cacheless entry. Unloaded stands for an entry whose GetData gives null.
 * The assertions fix each validator's verdict and which message wins when a product has more than
 * one refused category.
 */
using System.Collections.Generic;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using Strings = Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadCommands's execution validators, which gate the document commands by the kind of the view's product: its categories as the
/// product cache holds them.
/// </summary>
public sealed class CadCommandExecutionValidatorsTests
{
    [Fact]
    public void The_model_validator_names_a_template_before_a_documentation_set_takes_an_unloaded_product_for_a_template_and_passes_a_model()
    {
        // A validator is a plain object here: CanExecute reads only the entry in the parameters.
        var validator = new ConcurrentModelProjectDocumentCommandExecutionValidator();
        (bool, string) Check(IDataCacheEntry<IProductData> entry) => (validator.CanExecute(new ProjectDocumentCommandCanExecuteParameters(entry), out var error), error);

        // A product with no categories passes, and the error is an empty string.
        Assert.Equal((true, string.Empty), Check(Product()));
        // A template that is also a documentation set gets the template message, so the template
        // check runs before the documentation set check.
        Assert.Equal((false, Strings.TemplateProductsNotSupported), Check(Product(BuiltInCategories.Template, BuiltInCategories.DocumentationSets)));
        // A documentation set alone gets the documentation sheets message.
        Assert.Equal((false, Strings.DocumentationSheetsNotSupported), Check(Product(BuiltInCategories.DocumentationSets)));
        // An entry whose data is null is refused with the template message.
        Assert.Equal((false, Strings.TemplateProductsNotSupported), Check(new Unloaded()));
    }

    [Fact]
    public void The_view_template_validator_passes_only_a_loaded_view_template_and_the_leader_template_one_names_a_leader_template_first()
    {
        var viewTemplate = new ConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator();
        var nonLeaderTemplate = new ConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator();
        bool Passes(IDataCacheEntry<IProductData> entry, out string error) =>
            viewTemplate.CanExecute(new ProjectDocumentCommandCanExecuteParameters(entry), out error);

        // Only a template that is also a DWG view template passes.
        Assert.True(Passes(Product(BuiltInCategories.Template, BuiltInCategories.DwgViewTemplates), out _));
        // A template without the DWG view template category is refused with the 2D view template
        // message.
        Assert.False(Passes(Product(BuiltInCategories.Template), out var error));
        Assert.Equal(Strings.Only2DViewTemplateViewsSupports, error);
        // Unloaded data is refused here as well.
        Assert.False(Passes(new Unloaded(), out _));
        // A leader template that is also a documentation set gets the leader template message, so
        // that check comes first.
        Assert.False(nonLeaderTemplate.CanExecute(new ProjectDocumentCommandCanExecuteParameters(
            Product(BuiltInCategories.LeaderTemplates, BuiltInCategories.DocumentationSets)), out error));
        Assert.Equal(Strings.LeaderTemplateProductsNotSupported, error);
    }

    private static IDataCacheEntry<IProductData> Product(params CategoryName[] categories)
    {
        // Fresh Guids give every product its own instance id.
        var id = new InstanceId(new RepositoryObjectId(new ModelId(System.Guid.NewGuid()), new ModelObjectId(System.Guid.NewGuid())));
        // The categories keep the order given. The entry and its data share one id.
        return CachelessDataCacheEntry.FromData(id, (IProductData)new ProductData(id, new CategoryHierarchy(categories.ToConstantList())));
    }

    /// <summary>
    /// A product as the product cache holds it, with its category path.
    /// </summary>
    private sealed record ProductData(InstanceId Id, CategoryHierarchy Categories) : IProductData, IProductName
    {
        /// <summary>
        /// The record serves as its own product name.
        /// </summary>
        public IProductName ProductName => this;
        public string Name => "Product";
        /// <summary>
        /// A new cacheless entry around the same hierarchy is built on each read.
        /// </summary>
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => CachelessDataCacheEntry.FromData(Id, Categories);
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        /// <summary>
        /// The default family id; these validators only look at categories.
        /// </summary>
        public FamilyId FamilyId => default;
    }

    /// <summary>
    /// A product cache entry whose data is not loaded yet.
    /// </summary>
    private sealed class Unloaded : IDataCacheEntry<IProductData>
    {
        public InstanceId Id => default;
        public System.Type DataIfaceId => typeof(IProductData);
        /// <summary>
        /// Stands for data not yet loaded, which the validators must handle as a null product.
        /// </summary>
        public IProductData GetData() => null!;
    }
}

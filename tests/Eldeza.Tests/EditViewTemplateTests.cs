using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadCommands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using TemplateStrings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 209's edit view template command typed on a template's drawing, through 222's edit handler to 172's editor, and the
/// query the handler loads the template with (168, 205). The editor's tree takes the property filter expression
/// converter, a WPF value converter, and its window is WPF: neither loads here, so the typed command ends where the
/// editor opens.
/// </summary>
public sealed class EditViewTemplateTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_typed_edit_command_loads_the_template_and_opens_its_editor()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var view = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project).Parameters;
        var template = AddTemplate(project, "Plans", "Front");

        var typed = await Record.ExceptionAsync(() => CadProjectDemoInsertCommandTests.Run(application, project, "ELDEZA_EDIT_2D_VIEW_TEMPLATE", Parameters(view, template)));
        Assert.Contains("PresentationFramework", typed!.ToString());
        Assert.DoesNotContain(TemplateStrings.FailedToLoadViewTemplate, application.Host.InputManager.Transcript);

        // The template as the handler loads it for the editor: its name and its layout's matcher.
        var loaded = await Load(new Factory<IConcurrentRepositoryCommandsClient>().Create(project), template);
        Assert.Equal((template, "Plans"), (loaded.TemplateId, loaded.TemplateName));
        var matcher = Assert.Single(loaded.OrderedMatchers.AsEnumerable());
        Assert.Equal(("Front", GraphicalLayoutKind.PointBased), (matcher.GraphicalLayoutInstanceName, matcher.GraphicalLayoutKind));
    }

    [Fact]
    public async Task The_edit_command_on_a_product_the_project_does_not_hold_prints_that_the_template_failed_to_load()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var missing = new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

        await CadProjectDemoInsertCommandTests.Run(application, project, "ELDEZA_EDIT_2D_VIEW_TEMPLATE",
            Parameters(CadProjectDemoInsertCommandTests.ViewAndComponent(application, project).Parameters, missing));

        Assert.Contains(TemplateStrings.FailedToLoadViewTemplate, application.Host.InputManager.Transcript);
        Assert.False((await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new GetDwgViewTemplateByIdCommand(missing)))
            .TryGetFallibleCommandOutput(out var errors, out _));
        Assert.NotEmpty(errors);
    }

    private static async Task<ViewDesignTemplate> Load(IConcurrentRepositoryCommandsClient client, ProductId template)
    {
        Assert.True((await client.ExecuteCommandAsync(new GetDwgViewTemplateByIdCommand(template))).TryGetFallibleCommandOutput(out _, out var loaded));
        return loaded!;
    }

    /// <summary>
    /// A view template product with one point-based layout placed in it and the layout's matcher.
    /// </summary>
    private static ProductId AddTemplate(IAsyncNestedLifetime project, string name, string layoutName)
    {
        ProductId template = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var templateProduct = access.NewProduct();
            templateProduct.AddFamilyOrThrow<IDwgViewTemplate>();
            templateProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
            var layoutProduct = access.NewProduct();
            layoutProduct.AddFamilyOrThrow<IDwgViewTemplateGraphicalLayout>().EditableFacade().SetProperty(l => l.GraphicalLayoutKind, GraphicalLayoutKind.PointBased);
            layoutProduct.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, layoutName);
            var layout = templateProduct.NewProductInstance(layoutProduct).Id;
            var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
            Assert.True(templateProduct.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplateGraphicalLayoutMatcher))!, out var matcher));
            Assert.IsAssignableFrom<IPredefinedFamily>(matcher.AsRepositoryObject()).AsEditable<IDwgViewTemplateGraphicalLayoutMatcher>()
                .SetProperty(m => m.GraphicalLayoutId, layout).SetProperty(m => m.SerialNumberInViewTemplate, 0);
            template = templateProduct.Id;
        }, TransactionDescription.AddingProduct));
        return template;
    }

    /// <summary>
    /// The parameters 107's register hands a command typed on a drawing of the template: a view's drawing, and the
    /// template's product as the product cache holds it (in the view templates' category).
    /// </summary>
    private static ProjectDocumentCommandParameters Parameters(ProjectDocumentCommandParameters view, ProductId template) =>
        new(view.Document, view.ViewId, view.DwgViewDataEntry,
            CachelessDataCacheEntry.FromData(template.AsUntyped(), (IProductData)new TemplateProduct(template.AsUntyped())));

    private sealed record TemplateProduct(InstanceId Id) : IProductData, IProductName
    {
        public IProductName ProductName => this;
        public string Name => "Plans";
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => CachelessDataCacheEntry.FromData(Id, new CategoryHierarchy(ConstantList.Create(BuiltInCategories.DwgViewTemplates)));
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

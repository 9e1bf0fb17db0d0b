using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using CommandsStrings = Eldeza.CadCommands.Resources.Strings;
using TemplateStrings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's edit view template command typed on the host's command table in a template's drawing opened as the program
/// opens it (Eldeza.CadCommands.Implementation's parameters provider gives the template's product): Eldeza.ProjectExplorer's edit handler loads the template (Eldeza.Editor.Basic.Events, Eldeza.Editor.Basic.Reactors)
/// for Eldeza.DwgViewLayoutTemplate.Visualization.Implementation's editor. The editor's tree takes the property filter expression converter, a WPF value converter, and its
/// window is WPF: neither loads here, so the typed command stops there, and Eldeza.CadCommands.Implementation's register posts that failure to Eldeza.Infrastructure.Implementation's
/// exception logger, which writes it to the log.
/// </summary>
public sealed class EditViewTemplateTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_edit_command_typed_on_a_template_s_drawing_loads_the_template_and_stops_where_its_WPF_editor_loads()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (template, viewId) = await AddTemplate(project, "Plans", "Front");
        var parameters = CadProjectDemoInsertCommandTests.OpenView(application, project, viewId);
        Assert.Equal(template.AsUntyped(), parameters.ProductDataEntry.Id);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_EDIT_2D_VIEW_TEMPLATE", parameters.Document);

        Assert.True(SpinWait.SpinUntil(() => application.LoggedErrors().Any(error => error.Contains("PresentationFramework") && error.Contains("EditDwgViewTemplate")),
            TimeSpan.FromSeconds(20)), string.Join("\n", application.LoggedErrors().Concat(application.Host.InputManager.Transcript).Concat(notifications.Drain().Select(n => n.Level + ": " + n.Message))));
        Assert.DoesNotContain(TemplateStrings.FailedToLoadViewTemplate, application.Host.InputManager.Transcript);

        // The template as the handler loads it for the editor: its name and its layout's matcher.
        var loaded = await Load(new Factory<IConcurrentRepositoryCommandsClient>().Create(project), template);
        Assert.Equal((template, "Plans"), (loaded.TemplateId, loaded.TemplateName));
        var matcher = Assert.Single(loaded.OrderedMatchers.AsEnumerable());
        Assert.Equal(("Front", GraphicalLayoutKind.PointBased), (matcher.GraphicalLayoutInstanceName, matcher.GraphicalLayoutKind));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    /// <summary>
    /// Typed on a view that is no template's, Eldeza.CadCommands's validator refuses the command with its warning and nothing is loaded;
    /// the template query fails for a product the project does not hold.
    /// </summary>
    [Fact]
    public async Task The_edit_command_typed_on_a_view_of_no_template_is_refused_and_the_template_query_fails_for_a_product_the_project_does_not_hold()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_EDIT_2D_VIEW_TEMPLATE", parameters.Document);

        NotificationEventArgs notification;
        do
        {
            notification = await notifications.Next();
        }
        while (notification.Message != CommandsStrings.Only2DViewTemplateViewsSupports);

        Assert.Equal(NotificationLevel.Warning, notification.Level);
        Assert.DoesNotContain(application.LoggedErrors(), error => error.Contains("EditDwgViewTemplate"));
        var missing = new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        Assert.False((await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new GetDwgViewTemplateByIdCommand(missing)))
            .TryGetFallibleCommandOutput(out var errors, out _));
        Assert.NotEmpty(errors);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    internal static async Task<ViewDesignTemplate> Load(IConcurrentRepositoryCommandsClient client, ProductId template)
    {
        Assert.True((await client.ExecuteCommandAsync(new GetDwgViewTemplateByIdCommand(template))).TryGetFallibleCommandOutput(out _, out var loaded));
        return loaded!;
    }

    /// <summary>
    /// A view template created as Eldeza.ProjectExplorer's explorer creates one (Eldeza.Editor.Basic.Reactors's handler: the template's family and its 2D view), with
    /// one point-based layout placed in it and the layout's matcher; the template and its view.
    /// </summary>
    internal static async Task<(ProductId Template, ViewId View)> AddTemplate(IAsyncNestedLifetime project, string name, string layoutName)
    {
        var created = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateViewTemplateCommand(name)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var template));
        ViewId viewId = default;
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(template, out var templateProduct));
            viewId = templateProduct.ModelViews.Single().Id;
            var layoutProduct = access.NewNamedProduct(layoutName, null);
            layoutProduct.AddFamilyOrThrow<IDwgViewTemplateGraphicalLayout>().EditableFacade().SetProperty(l => l.GraphicalLayoutKind, GraphicalLayoutKind.PointBased);
            var layout = templateProduct.NewProductInstance(layoutProduct).Id;
            Assert.True(templateProduct.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplateGraphicalLayoutMatcher))!, out var matcher));
            Assert.IsAssignableFrom<IPredefinedFamily>(matcher.AsRepositoryObject()).AsEditable<IDwgViewTemplateGraphicalLayoutMatcher>()
                .SetProperty(m => m.GraphicalLayoutId, layout).SetProperty(m => m.SerialNumberInViewTemplate, 0);
        }, TransactionDescription.AddingProduct));
        return (template, viewId);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

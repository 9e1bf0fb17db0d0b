/*
 * Two tests of reactions the pipeline makes to repository changes. The first creates a new project
 * through the project manager, with a registration that exposes the project's repository, adds an
 * instance of a product carrying a space graphic model and polls until the instance has a global
 * transformation matrix family. The second adds two DWG view templates and a view with a
 * current-template family, then polls the valid values the range provider offers for the template
 * product id property until they name both templates in the expected order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ViewDocuments;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.Reactors's reactors as Eldeza.DescriptionRouters.PipelineImplementation's integrator subscribes them to the router pipeline of a project Eldeza.Project's project manager
/// created on the application lifetime built as Init builds it.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimReactorsTests : IDisposable
{
    /// <summary>
    /// Unique per test-class instance, so each test's project files stay apart.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_instance_of_a_product_with_a_space_model_gets_its_global_transformation_attached()
    {
        // The extra registration lets OpenProjectRepository.Of reach the repository of the project
        // the manager creates.
        using var application = new StartedApplication(_dataFolder, ModelsRepositoryImplementationTests.OpenProjectRepository.Registration);
        // The folder is created before NewAsync writes the project into it.
        Directory.CreateDirectory(_dataFolder);
        var project = new ProjectConfiguration(false, _dataFolder, "Project1");
        // NewAsync reports success or failure in its result rather than by throwing, so IsSuccess
        // is asserted.
        Assert.True((await application.Services.ProjectManager.NewAsync(project)).IsSuccess);
        var repository = ModelsRepositoryImplementationTests.OpenProjectRepository.Of(project);
        var spaceModel = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime).GetPredefinedFamilyDescription(typeof(ISpaceGraphicModel))!;
        var instance = default(ProductInstanceId);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fan = access.NewProduct();
            Assert.True(fan.TryAddFamily(spaceModel, out _));
            // The instance places the fan product inside another new product.
            instance = access.NewProduct().NewProductInstance(fan).Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // The matrix family is added by the pipeline after the commit, so it is polled for rather
        // than read once.
        Assert.True(SpinWait.SpinUntil(() => HasGlobalTransformation(repository, instance), TimeSpan.FromSeconds(20)));
        // The project was opened by the manager, not through OpenProject, so it is closed through
        // the manager as well.
        Assert.True((await application.Services.ProjectManager.CloseAsync()).IsSuccess);
    }

    [Fact]
    public async Task A_view_s_current_template_property_offers_the_drawing_view_templates_sorted_by_name()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var dwgViewTemplate = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime).GetPredefinedFamilyDescription(typeof(IDwgViewTemplate))!;
        // The field id of the TemplateProductId property on the current template facade, used to
        // read that property back.
        var field = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromPredefinedFacade((ICurrentDwgViewTemplate t) => t.TemplateProductId);
        var rangeProvider = new Factory<IConcurrentPropertyRangeValidValuesProvider>().Create(project);
        var view = default(ViewId);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // Creation order puts "Plan 10" first, and ordinal string order does too because '1'
            // sorts before '9'; the expected result "Plan 9|Plan 10" therefore matches neither.
            foreach (var name in new[] { "Plan 10", "Plan 9" })
            {
                var template = access.NewProduct();
                Assert.True(template.TryAddFamily(dwgViewTemplate, out _));
                template.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
            }

            var dwgView = access.NewProduct().NewView<IProductSpaceDwgView>();
            Assert.True(dwgView.TryAddPredefinedFamily<ICurrentDwgViewTemplate>(out _));
            view = dwgView.Id;
        }, TransactionDescription.AddingProduct));

        // TemplateNames returns the empty string until the view and its range are ready, so the
        // poll compares against the joined names.
        Assert.True(SpinWait.SpinUntil(() => TemplateNames(repository, rangeProvider, view, field) == "Plan 9|Plan 10", TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Reports whether the instance can be read and has an IGlobalTransformationMatrix family,
    /// looked up by type.
    /// </summary>
    private static bool HasGlobalTransformation(IConcurrentRepository repository, ProductInstanceId instance)
    {
        using var connection = repository.ReadConnection(false);
        return connection.TryGetProductInstance(instance, out var read) && read.FirstOrDefaultFamily(typeof(IGlobalTransformationMatrix)) != null;
    }

    /// <summary>
    /// Returns the current template's valid values as names joined with '|', or the empty string
    /// when the view or its current template family cannot be read or the range is inverse. OfType
    /// keeps only the repository object id suggestions, so other kinds of value never reach the
    /// joined text.
    /// </summary>
    private static string TemplateNames(IConcurrentRepository repository, IConcurrentPropertyRangeValidValuesProvider rangeProvider, ViewId view, DataValueFieldId field)
    {
        using var connection = repository.ReadConnection(false);
        if (!connection.TryGetProductView(view, out var read) || !read.TryGetPredefinedFamily<ICurrentDwgViewTemplate>(out var current))
        {
            return string.Empty;
        }

        // The property is read through the repository object with the field id from the facade,
        // then passed to the range provider.
        var range = rangeProvider.GetRangeValidValues(current.AsRepositoryObject().GetProperty(field));
        return range.Inverse ? string.Empty : string.Join("|", range.Values.OfType<RepositoryObjectIdSuggestion>().Select(s => s.Name));
    }
}

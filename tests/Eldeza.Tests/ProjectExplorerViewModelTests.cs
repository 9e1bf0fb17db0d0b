using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ViewDocuments;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The project explorer's view model (222): the open project's tree, which the project's explorer model fills from the
/// repository and keeps up to date.
/// </summary>
public sealed class ProjectExplorerViewModelTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_explorer_shows_the_projects_products_with_their_views_and_follows_a_product_added_to_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        ProductId NewTemplate(RepositoryWriteAccess access, string name)
        {
            var template = access.NewProduct();
            Assert.True(template.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplate))!, out _));
            template.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
            return template.Id;
        }
        ProductId plans = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            plans = NewTemplate(access, "Plans");
            Assert.True(access.TryGetProduct(plans.ModelId, out var product));
            view = product.NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));
        var explorer = new Factory<IConcurrentProjectExplorerViewModelProvider>().Create(project).ProjectExplorerViewModel;

        string[] Names() => explorer.RepositoryItem?.GetModelItems().Select(item => item.Name.Text).Order().ToArray() ?? [];
        Assert.True(SpinWait.SpinUntil(() => explorer.RepositoryItem?.GetModelItems().Any(item => item.Id == plans && item.Views.Any(v => v.Id == view)) ?? false,
            TimeSpan.FromSeconds(20)), string.Join(", ", Names()));
        Assert.Equal("Project1", explorer.RepositoryItem!.Name.Text);

        Assert.True(repository.TryExecuteTransaction(access => NewTemplate(access, "Sections"), TransactionDescription.AddingProduct));

        Assert.True(SpinWait.SpinUntil(() => Names().SequenceEqual(["Plans", "Sections"]), TimeSpan.FromSeconds(20)), string.Join(", ", Names()));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

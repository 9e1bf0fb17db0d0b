/*
 * Each test sends one template creation command through the project's command client and awaits it
 * for at most 30 seconds. It then takes the new id from the output and reads the product back by
 * its ModelId, checking the name and the template family the command attached. Dispose deletes the
 * data folder only if it exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's template product creation, which Eldeza.ProjectExplorer's project explorer sends: the command creates a named product carrying the
/// template's family, read back from the project's model.
/// </summary>
public sealed class TemplateProductHandlersTests : IDisposable
{
    /// <summary>
    /// A new instance is built for each test, so each test gets a unique temporary data folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_created_table_view_profile_carries_the_profile_with_its_default_templates()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The client is created for the opened project, so the command runs against that project's
        // model.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateTableViewProfileCommand("Ducts")).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var id));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(id.ModelId, out var product));
        Assert.Equal("Ducts", product.GetProductName());
        // Facade exposes the profile's values. A new profile starts its global counter at 1, and
        // its Word export template accepts the .dotx extension.
        var profile = Assert.Single(product.GetPredefinedFamilies<ITableViewProfile>()).Facade();
        Assert.Equal(1, profile.GlobalCounterInitialValue);
        Assert.Equal(FileExtensions.Dotx, profile.ExportToWordTemplate.Extensions);
    }

    [Fact]
    public async Task A_created_view_template_carries_the_template_and_one_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateViewTemplateCommand("Plans")).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var id));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(id.ModelId, out var product));
        Assert.Equal("Plans", product.GetProductName());
        // A view template carries exactly one IDwgViewTemplate family and one model view.
        Assert.Single(product.GetPredefinedFamilies<IDwgViewTemplate>());
        Assert.Single(product.ModelViewsRead);
    }

    public void Dispose()
    {
        // The existence check means a test that never created the folder does not call the delete.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

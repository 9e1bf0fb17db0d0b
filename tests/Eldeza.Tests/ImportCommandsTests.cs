/*
 * Opens a template project and adds one product holding an instance of another product, then
 * closes it. A second project is opened whose configuration names the template's location. The
 * import runs once that project opens and is not awaited by the test. The test therefore polls the
 * repository until a product holding an instance of another read product appears.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Import.Commands's project template importer, started with each project the application opens: a project made from a
/// template sends the template's import through the project's command bus to Eldeza.Editor.Basic.Reactors's import handler.
/// </summary>
public sealed class ImportCommandsTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance; both projects live in it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_project_made_from_a_template_imports_the_template_products_when_it_opens()
    {
        // The folder must exist before either project is created there.
        Directory.CreateDirectory(_dataFolder);
        using var application = new StartedApplication(_dataFolder);
        var templateConfiguration = new ProjectConfiguration(false, _dataFolder, "Template");
        // The template lifetime is disposed at the end of this block, before the project that
        // refers to it opens.
        await using (var template = await OpenAsync(application, templateConfiguration))
        {
            // One transaction creates a product and, inside it, an instance of a second new
            // product. The assertion fails if the transaction did not succeed.
            Assert.True(new Factory<IConcurrentRepository>().Create(template).TryExecuteTransaction(
                access => access.NewProduct().NewProductInstance(access.NewProduct()), TransactionDescription.AddingProduct));
        }

        // Differs from the template's configuration only in its name and the template location.
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1", templateProjectLocation: templateConfiguration.ProjectLocation);
        await using var project = await OpenAsync(application, configuration);
        var repository = new Factory<IConcurrentRepository>().Create(project);

        // The template's room and the fan placed in it are copied, the room's instance pointing at a copied fan.
        await Poll.Until(() =>
        {
            // Each poll opens and closes its own read connection, so every check reads the
            // repository as it is at that moment.
            using var read = repository.ReadConnection(false);
            var products = read.GetProducts(ObjectAccessStrategy.Any);
            // True once some product has a nested instance whose product is also among the read
            // products.
            return products.Any(room => room.NestedInstances.Any(instance => products.Any(fan => fan.Id.Equals(instance.Product.Id))));
        });
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Creates a lifetime tagged as a project lifetime, with the configuration and its location
    /// registered as instances.
    /// </summary>
    private static ValueTask<IAsyncNestedLifetime> OpenAsync(StartedApplication application, ProjectConfiguration configuration) =>
        application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
}

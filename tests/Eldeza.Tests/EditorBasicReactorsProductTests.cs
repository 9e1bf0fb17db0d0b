/*
 * Starts the application on a fresh temporary data folder, opens a project lifetime over it and
 * adds a product, plus, when usedElsewhere is true, a second product holding an instance of it. It
 * then sends the deprecate command for that product through the project's command client and waits
 * for its output. The product counts as deprecated only when no other product holds an instance of
 * it; otherwise the output names the holder as the blocking product and the stored flag stays
 * unset.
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
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's deprecate-product handler, answering the command bus of a project opened in the started application.
/// </summary>
public sealed class EditorBasicReactorsProductTests : IDisposable
{
    /// <summary>
    /// Each test case gets its own folder, since xUnit makes a new class instance per case; Dispose
    /// deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task A_product_is_deprecated_unless_another_product_holds_an_instance_of_it(bool usedElsewhere)
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project lifetime gets two instance registrations: the configuration and its
        // location.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId product = default, user = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fan = access.NewProduct();
            product = fan.Id;
            if (usedElsewhere)
            {
                var room = access.NewProduct();
                // The second product now holds an instance of the first, so the first is in use
                // elsewhere.
                room.NewProductInstance(fan);
                user = room.Id;
            }
        }, TransactionDescription.AddingProduct));

        // WaitAsync throws a TimeoutException if the command takes longer than 30 seconds.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new DeprecateProductCommand(product.ModelId)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var output));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var readProduct, ObjectAccessStrategy.Any));
        // The blocking products are exactly [user] when the product is in use, and none otherwise.
        Assert.Equal(usedElsewhere ? [user] : Array.Empty<ProductId>(), output.BlockingProducts.ToArray());
        // The stored flag is the reverse: deprecated only when nothing blocked it.
        Assert.Equal(!usedElsewhere, readProduct.Deprecated);
    }

    public void Dispose()
    {
        // The folder exists only if the case got as far as creating it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

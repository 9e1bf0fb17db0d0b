/*
 * Starts an application on a fresh temporary data folder and opens a project. It creates a
 * building and a level through the command client, and a plain product through a repository
 * transaction. It then polls the construction products provider until both constructions are
 * listed, and checks their ids and kinds. Dispose removes the folder afterwards. The collection
 * attribute puts this class in the same xUnit collection as the other pipeline tests, so xUnit
 * does not run them in parallel with each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.CacheControllers's cache controllers as the project's router pipeline runs them: constructions created through Eldeza.Constructions.CommandHandlers's handlers
/// reach Eldeza.Constructions.ClientLogic's construction products provider with their kinds.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ConstructionsCacheControllersTests : IDisposable
{
    /// <summary>
    /// A new GUID in "N" format (32 hex digits, no dashes) gives each test class instance its own
    /// folder under the temp path, so tests never share repository data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Constructions_created_in_the_project_are_listed_with_their_kinds_and_other_products_are_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var building = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // Made directly in the repository instead of through the create-construction command, so
        // it serves as a product the provider must not recognise.
        var plain = NewPlainProduct(project);
        var provider = new Factory<IConcurrentConstructionProductsProvider>().Create(project);

        // The provider skips a product whose own data is still loading.
        Assert.True(SpinWait.SpinUntil(() => provider.GetConstructionProductsExcept(level).Count == 1 && provider.GetConstructionProductsExcept(building).Count == 1,
            TimeSpan.FromSeconds(20)));

        // With the building excluded, exactly the level remains; Assert.Single fails if the
        // building or the plain product were also listed.
        var listed = Assert.Single(provider.GetConstructionProductsExcept(building));
        Assert.Equal((level, ConstructionKind.Level), (listed.Id, listed.Kind));
        Assert.Equal(ConstructionKind.Building, provider.GetConstructionProductsExcept(level).Single().Kind);
        Assert.False(provider.IsConstructionProduct(plain));
    }

    public void Dispose()
    {
        // Guards against a folder that was never created, as when a test fails before the
        // application has run.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static ModelId NewPlainProduct(IAsyncNestedLifetime project)
    {
        ProductId id = default;
        // The id is captured inside the transaction lambda and is only used because the assert
        // requires the transaction to succeed.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access => id = access.NewProduct().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // The provider is queried by model id, so only the model part of the product id is
        // returned.
        return id.ModelId;
    }
}

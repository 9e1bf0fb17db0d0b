/*
 * Sends a bind command through the command client of a project scope created by hand rather than
 * through OpenProject. It checks the name the command reports and that its handler refuses a
 * construction whose product is not in the repository. The refusal comes back as the resource
 * string for an inaccessible host product, collected through the error callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.Commands's construction commands go through the project's command bus (Eldeza.RepositoryCommands.Client.Implementation) as the code sends them, to Eldeza.Constructions.CommandHandlers's handlers.
/// </summary>
public sealed class ConstructionsCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_bind_to_a_construction_of_a_product_not_in_the_repository_is_refused_by_its_handler()
    {
        // Created up front; the project below is built from a configuration pointing at this
        // folder instead of through OpenProject.
        Directory.CreateDirectory(_dataFolder);
        using var application = new StartedApplication(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The configuration and its location are registered as instances in the project scope, so
        // project services can resolve them.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // Random ids, so neither the construction nor its host product exists.
        var construction = new ProductInstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        // An empty set of objects, so the refusal depends on the construction alone.
        var command = new BindObjectsToConstructionCommand(ConstantSet.Create<ProductInstanceId>(), construction);

        Assert.Equal("Bind objects to construction", command.Name);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var errors = new List<string>();
        // Capped at 30 seconds, so a stuck round trip fails the test.
        var refused = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        // Each error message is passed to errors.Add, and the call returns false because there is
        // no output.
        Assert.False(refused.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        // Exactly one message: the one for a host product that cannot be accessed.
        Assert.Equal([Strings.CannotAccessHostProduct], errors);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

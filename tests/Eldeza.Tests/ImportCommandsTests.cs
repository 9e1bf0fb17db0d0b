using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 208's project template importer, started with each project the application opens: a project made from a
/// template sends the template's import through the project's command bus (the handler is the test's: 205's is not in).
/// </summary>
public sealed class ImportCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_project_made_from_a_template_imports_the_template_when_it_opens()
    {
        Directory.CreateDirectory(_dataFolder);
        using var application = new StartedApplication(_dataFolder);
        var handler = new ImportHandler();
        var template = new ProjectLocation(_dataFolder, "Template");
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1", templateProjectLocation: template);

        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation),
            new InstanceRegistration<IProjectLifetimeTag>(handler)));

        Assert.Equal(template.FullPath, await handler.Path.Task.WaitAsync(TimeSpan.FromSeconds(30)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class ImportHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportObjectsFromExternalToNewRepositoryCommand>
    {
        public TaskCompletionSource<string> Path { get; } = new();

        public bool TryHandle(ImportObjectsFromExternalToNewRepositoryCommand input, out IFallibleCommandOutput<EmptyOutput> output)
        {
            Path.TrySetResult(input.ExternalProjectPath);
            output = FallibleCommandOutput.Success();
            return true;
        }
    }
}

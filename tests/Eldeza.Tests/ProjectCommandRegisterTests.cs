using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A project command on the host's command table (Eldeza.CadCommands.Implementation's mapper): with no project open the host runs the mapper's
/// placeholder, which refuses it with a warning; an open project's command register swaps the project's command in
/// (Eldeza.CadProjectDemo.Commands's undo, run on the project's contents) and puts the placeholder back when the project closes.
/// </summary>
public sealed class ProjectCommandRegisterTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_host_refuses_a_project_command_with_no_project_and_runs_the_project_s_own_on_its_contents_while_one_is_open()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        // Warnings only: opening a project on this machine also reports the missing program repository folder as an error.
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        var host = application.Host;
        var document = host.DocManager.Open("Drawing1.dwg");
        void Undo() => host.CadCommandManager.Invoke("ELDEZA_COMMON", "Eldeza_UNDO", host.CreateEnvironment(), document);

        Undo();
        Assert.Equal(MapperStrings.ProjectNotOpenWarning, (await notifications.Next(n => n.Level == NotificationLevel.Warning)).Message);

        await using (var project = await application.OpenProject(_dataFolder))
        {
            var repository = new Factory<IConcurrentRepository>().Create(project);
            ProductId added = default;
            Assert.True(repository.TryExecuteTransaction(access => added = access.NewProduct().Id, TransactionDescription.AddingProduct));

            Undo();

            await Poll.Whether(() => !Holds(repository, added));

            Assert.False(Holds(repository, added));
        }

        Undo();
        Assert.Equal(MapperStrings.ProjectNotOpenWarning, (await notifications.Next(n => n.Level == NotificationLevel.Warning)).Message);
        Assert.DoesNotContain(notifications.Drain(), n => n.Level == NotificationLevel.Warning);
    }

    [Fact]
    public async Task An_open_project_s_document_command_is_refused_on_a_drawing_that_is_no_project_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        await using var project = await application.OpenProject(_dataFolder);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CONVERT_CONNECTION_POINTS", application.Host.CreateEnvironment(), application.Host.DocManager.Open("Drawing1.dwg"));

        Assert.Equal(MapperStrings.ProjectDocumentNotOpenWarning, (await notifications.Next(n => n.Level == NotificationLevel.Warning)).Message);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static bool Holds(IConcurrentRepository repository, ProductId product)
    {
        using var read = repository.ReadConnection(false);
        return read.TryGetProduct(product, out _);
    }
}

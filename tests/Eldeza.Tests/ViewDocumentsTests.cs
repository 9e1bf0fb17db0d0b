/*
 * Opens view drawings on the host through the project. One test publishes an open-view event,
 * pumps the host's queued work until a document is active, and checks where the file was made. It
 * then checks that the project's view DWG opener reaches the same database. The other test opens
 * two views directly and then the first again, and checks that no third document appears and that
 * the first becomes active.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's view documents on the host stand-in: a view's drawing opened from the project, and read back
/// through the project view DWG opener.
/// </summary>
public sealed class ViewDocumentsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_view_opened_in_the_project_is_made_in_its_Dwg_folder_opened_on_the_host_and_read_by_the_view_opener()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = NewViewId();

        // The open runs from the host's queued work, not within this call, so ActiveDocument must
        // pump that queue afterwards.
        new Factory<IConcurrentEventPublisher>().Create(project).Publish(typeof(object), new OpenDwgViewEventArgs(new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false)));
        var document = await ActiveDocument(application);

        // For example, "<data folder>/Dwg/<model id>/View1.dwg", with the model id taken from the
        // view id.
        var path = Path.Combine(_dataFolder, "Dwg", viewId.DataObjectId.ModelId.ToString(), "View1.dwg");
        // The document's name must be the full path, and the file must exist on disk.
        Assert.Equal((path, true), (document.Name, File.Exists(path)));
        Assert.True(new Factory<IConcurrentProjectViewDwgOpener>().Create(project).TryOpenDatabase(application.Host.DocManager, viewId, "View1.dwg", out var database));
        // The opened database is disposed once its id has been compared.
        using (database)
        {
            Assert.Equal(document.DatabaseId, database.Get().Id);
        }
    }

    [Fact]
    public async Task A_view_already_open_is_brought_to_the_front_not_opened_twice()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var executor = new Factory<IConcurrentOpenDwgExecutor>().Create(project);
        var docManager = application.Host.DocManager;
        var (first, second) = (new ViewDwgDocumentDescriptor(NewViewId(), "A.dwg", false), new ViewDwgDocumentDescriptor(NewViewId(), "B.dwg", true));

        Assert.True(executor.TryActivateOrOpenOrCreateDwg(docManager, first, out var firstDocument));
        Assert.True(executor.TryActivateOrOpenOrCreateDwg(docManager, second, out _));
        // Asking again for the first view must activate the existing document rather than open a
        // new one.
        Assert.True(executor.TryActivateOrOpenOrCreateDwg(docManager, first, out var again));

        // Two documents in total, with the first one active and the same cookie instance returned.
        Assert.Equal((2, firstDocument), (docManager.Documents.Count, docManager.ActiveDocument()));
        Assert.Same(firstDocument, again);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Runs the host's queued work until a document is open, for at most ten seconds.
    /// </summary>
    private static async Task<CadDocumentCookie> ActiveDocument(StartedApplication application)
    {
        // 200 rounds with a 50 ms delay bound the wait to about ten seconds plus the work run.
        for (var i = 0; i < 200; i++)
        {
            // Pending host work runs before each check, so a queued open can complete.
            application.Host.ContextExecutor.RunPending();
            if (application.Host.DocManager.ActiveDocument() is { } document)
            {
                return document;
            }

            await Task.Delay(50);
        }

        // Reached only if no document became active in any round.
        throw new TimeoutException("No document was opened.");
    }

    private static ViewId NewViewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}

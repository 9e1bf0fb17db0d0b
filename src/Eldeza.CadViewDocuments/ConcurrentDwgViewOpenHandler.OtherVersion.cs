/*
 * Responds to two events, a click on exactly one DWG view item and an explicit open request, by
 * activating the document already registered for the view's id or else opening a new one. Opening
 * works in a retry loop: each pass creates a scope with its own temp-file synchronizer and mesh
 * factory. It picks a box, plain-file or smart-instance opener from the view model, and ties
 * disposal of those resources to the document's Closed event. It then tries to register the
 * document in the shared dictionary through the CAD environment. A document that loses
 * registration is force-closed, and the loop repeats while the application task returns false.
 */
namespace Eldeza.CadViewDocuments;

using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.CadPlatform;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.ModelOperations;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.Concretes.View;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache.FamilyParameterValues;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Prisarix.CadInterop.Objects.Primitives;
using System.Security.Cryptography;
using System.Text;
using Eldeza.ModelsRepository.DataCache.AuxiliaryItems.FamilyParameters.Values;
using Eldeza.ModelsRepository.DataCache.SmartFamilyVersions;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Events.Documents;

[LoggingInterceptor]
public sealed class ConcurrentDwgViewOpenHandler(
    IConcurrentDwgViewDocumentDictionary documents,
    IConcurrentDwgViewDataProvider dataProvider,
    IDwgViewDataViewModelMapper viewModelMapper,
    INotificationCreator notificationCreator,
    IInjector injector
) :
    IConcurrentEventSubscriber<IDwgViewData, ViewItemClickEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<object, OpenDwgViewEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    public async Task OnRaise(EventPack<ViewItemClickEventArgs> pack)
    {
        // Empty and multi-item selections are ignored; only a single clicked subject can open a
        // view.
        if (pack.EventArgs.Subjects.Count() != 1)
        {
            return;
        }

        // Items of any other type are ignored, so only DWG view items reach the open path.
        if (pack.EventArgs.Subjects.First().Item is not DwgViewItem subject)
        {
            return;
        }

        var viewData = subject.ViewData;
        
        await OnRaiseCore(pack, viewData);
    }

    public async Task OnRaise(EventPack<OpenDwgViewEventArgs> pack)
    {
        var viewData = pack.EventArgs.ViewData;

        await OnRaiseCore(pack, viewData);
    }

    /// <summary>
    /// Lookup and reactivation use a single call, so a document closed meanwhile is opened
    /// again instead.
    /// </summary>
    Task OnRaiseCore(EventPack pack, IDwgViewData viewData)
    {
        if (documents.TryGetDocument(viewData.Id, out var existingDocument))
        {
            existingDocument!.Activate();
            return Task.CompletedTask;
        }

        return OpenDocument(pack.CancellationToken, viewData);
    }

    void ReactivateDocument(IDwgViewData viewData)
    {
        // Unlike OnRaiseCore, a missing document here is an error and is reported as
        // DwgViewDocumentError.NotFound instead of being reopened.
        bool documentExists = documents.TryGetDocument(viewData.Id, out var document);
        
        if (documentExists is false)
        {
            throw new DwgViewDocumentException(DwgViewDocumentError.NotFound);
        }
        
        document!.Activate();
    }

    async Task OpenDocument(CancellationToken cancellationToken, IDwgViewData viewData)
    {
        bool shouldBeInterrupted = false;

        while (shouldBeInterrupted is false)
        {
            // A fresh scope per pass gives each attempt its own temp-file synchronizer and mesh
            // factory, so a document force-closed after losing registration does not share them
            // with the next attempt.
            using var scope = injector.BeginScope();
            var tempFile = scope.Locator.Inject<ITempFilesSynchronizer>(cancellationToken);
            var mesh = scope.Locator.Inject<IConcurrentMeshFactory>(cancellationToken);
            
            var notification = notificationCreator.Create();
            var viewModel = viewModelMapper.ToViewModel(viewData);

            DwgViewDocument document;
            try
            {
                // A view whose family is a BoxGraphicPart is built from meshes; every other family
                // goes through the DWG file path.
                if (viewModel.Family is BoxGraphicPart)
                {
                    document = OpenDocumentFromBox(cancellationToken, viewModel, notification, tempFile, mesh);
                }
                else
                {
                    document = OpenDocumentFromDwgFile(cancellationToken, viewModel, notification, tempFile, mesh);
                }

                // The handler removes itself and then disposes the temp-file synchronizer and mesh
                // factory, so these live exactly as long as the opened document.
                document.Closed += DocumentClosed;

                void DocumentClosed(DwgViewDocument sender)
                {
                    sender.Closed -= DocumentClosed;
                    tempFile.Dispose();
                    mesh.Dispose();
                }
            }
            catch
            {
                // If opening throws, no document owns the resources yet, so they are disposed here
                // and the exception is rethrown, which also leaves the loop.
                tempFile.Dispose();
                mesh.Dispose();
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the progress notification is always ended
                // before registration starts.
                notification.End();
            }

            var cadEnvironment = scope.Locator.Inject<CadEnvironment>(cancellationToken);

            bool isApplicationRunning = await cadEnvironment.RunApplicationTaskAsync<bool>(cancellationToken, (cancellationToken, next) =>
            {
                // The factory ignores both ids it is given and wraps the already opened document,
                // using its DocumentId for the reference and this call's cancellation token.
                Func<CadDatabaseId, ViewId, DwgViewDocumentWithLifetime> documentCreated = (databaseId, documentId) =>
                {
                    var documentReference = new DwgViewDocumentReference(document.DocumentId);

                    var documentWithLifetime = new DwgViewDocumentWithLifetime(document, cancellationToken, documentReference);

                    return documentWithLifetime;
                };

                // Registration fails when the database id or the view id is already present, for
                // example when another open of the same view finished first.
                if (documents.TryAddDocument(cadEnvironment.DatabaseId, viewModel.Id, documentCreated, out _))
                {
                    document.Activate();
                    return;
                }
                
                // The losing document is force-closed and next is called; the outer loop then
                // decides from the task's bool result whether to try again.
                document.ForceClose();
            
                next();
            });

            shouldBeInterrupted = isApplicationRunning;
        }
    }

    private DwgViewDocument OpenDocumentFromBox(
        CancellationToken token,
        DwgViewModel viewModel,
        INotification notification,
        ITempFilesSynchronizer tempFile,
        IConcurrentMeshFactory mesh
    )
    {
        // The model mesh is fetched synchronously on the calling thread before any box mesh is
        // created.
        var modelMesh = dataProvider.GetModelMesh(token, viewModel.File.Id);

        var box = mesh.CreateBoxMesh();
        var boxDeviationsMesh = mesh.CreateBoxDeviationsMesh();
        
        var meshes = new TwoMeshes(box, boxDeviationsMesh);

        // The clock delegate here always returns false, and the identifier delegate returns 16 new
        // random bytes on every call.
        var documentOpener = new DwgViewFromBoxDocumentOpener(
            clock: pack => false,
            identifier: _ => RandomNumberGenerator.GetBytes(16),
            dataProvider,
            viewData: viewModel,
            modelMesh,
            notification,
            tempFile,
            mesh,
            meshes
        );

        var document = documentOpener.Open();

        return document;
    }

    DwgViewDocument OpenDocumentFromDwgFile(
        CancellationToken token,
        DwgViewModel viewModel,
        INotification notification,
        ITempFilesSynchronizer tempFile,
        IConcurrentMeshFactory mesh
    )
    {
        var viewData = new DwgViewData(viewModel);

        var trustedMacrosParameter = dataProvider.AssumeTrustedMacrosParameter;

        // Result blocks until the lambda has started hashing and read the trusted-macros text; the
        // checksum itself keeps running in the background. A cancelled token surfaces here as an
        // AggregateException from Result.
        var (checksumTask, trustedMacros) = Task.Run(() =>
        {
            Task<byte[]?> checksumTask = GetDwgFileChecksumAsync(
                instanceId: viewModel.File.Id,
                token: token
            );

            // The null-forgiving operator assumes the trusted-macros parameter always has a value.
            var trustedMacros = trustedMacrosParameter.Value!.Text;

            return (checksumTask, trustedMacros);

        }, token).Result;
        
        int version = viewModel.Version;

        // Views with a family id load from the family storage path, and all others load from the
        // view's own storage path.
        string storagePath = viewData.Family.Id.HasValue ? viewModel.FamilyStoragePath : viewModel.StoragePath;

        // The model mesh is fetched in the background and handed to the opener as a task rather
        // than a value.
        Task<IModelMesh?> modelMesh = Task.Factory.StartNew(() => dataProvider.GetModelMesh(token, viewData.File.Id), token);

        // A null family id selects the plain file opener; any other value selects the
        // smart-instance opener with the unwrapped id. In both cases clock receives IsCompleted
        // read once at this moment, while identifier reads Result lazily and blocks until hashing
        // ends.
        var documentOpener = viewData.Family.Id switch
        {
            null => new DwgViewFromFileDocumentOpener(
                clock: checksumTask.IsCompleted,
                identifier: state => checksumTask.Result,
                trustedMacros,
                storagePath,
                version,
                notification,
                tempFile,
                mesh,
                modelMesh,
                viewData
            ),
            var id => new DwgViewSmartInstanceDocumentOpener(
                clock: checksumTask.IsCompleted,
                identifier: state => checksumTask.Result,
                trustedMacros,
                storagePath,
                version,
                notification,
                tempFile,
                mesh,
                modelMesh,
                viewData,
                familyId: id.Value
            )
        };

        var document = documentOpener.Open();

        return document;
    }

    /// <summary>
    /// Downloads the DWG bytes and hashes them with SHA-1 on a pool thread, giving a 20-byte
    /// checksum, or null when the provider returns no file.
    /// </summary>
    Task<byte[]?> GetDwgFileChecksumAsync(byte[] instanceId, CancellationToken token)
    {
        var task = Task.Run(() =>
        {
            var checksum = dataProvider.GetDwgFile(token, instanceId) switch
            {
                null => null,
                var dwgFile => SHA1.HashData(dwgFile)
            };

            return checksum;

        }, token);

        return task;
    }
}

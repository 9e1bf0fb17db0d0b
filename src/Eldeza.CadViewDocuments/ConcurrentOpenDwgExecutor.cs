/*
 * Resolves a view's DWG file path and brings the matching CAD document forward, creating the file
 * from a template when it does not exist yet. TryActivateOrOpenOrCreateDwg checks the active
 * document, then an already opened document, and only then opens the file in the application
 * context. An error notification is published only when creating a missing file fails.
 * TryGetActiveOrOpenedDocument runs the same first two checks but never activates, creates or
 * opens anything.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Extensions;

namespace Eldeza.CadViewDocuments;

/// <summary>
///     Concurrent DWG document activator.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOpenDwgExecutor : IConcurrentOpenDwgExecutor
{
    private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;
    private readonly IConcurrentDwgTemplateProvider _templateProvider;
    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <summary>
    ///     Constructs concurrent DWG document activator.
    /// </summary>
    public ConcurrentOpenDwgExecutor(IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator,
        IConcurrentDwgTemplateProvider templateProvider,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator);
        Guard.ThrowIf.Argument.IsNull(templateProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        
        _projectDwgFilePathCreator = projectDwgFilePathCreator;
        _templateProvider = templateProvider;
        _eventPublisher = eventPublisher;
    }

    /// <inheritdoc />
    public void ActivateOrOpenOrCreateDwg(DocManager docManager,
        ViewDwgDocumentDescriptor viewDwgDocumentDescriptor)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewDwgDocumentDescriptor.IsValid);

        // The result is discarded. A failed file creation still reaches the user as a
        // notification, while a failed open goes unreported.
        _ = TryActivateOrOpenOrCreateDwg(docManager, viewDwgDocumentDescriptor, out _);
    }

    /// <inheritdoc />
    public bool TryActivateOrOpenOrCreateDwg(DocManager docManager,
        ViewDwgDocumentDescriptor viewDwgDocumentDescriptor,
        [MaybeNullWhen(false)] out CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewDwgDocumentDescriptor.IsValid);

        var (viewId, dwgFileName, showProjection) = viewDwgDocumentDescriptor;

        var dwgFilePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgFileName);

        var activeDocument = docManager.ActiveDocument();
        // Paths are compared with string equality, which is ordinal and case-sensitive, so
        // differently cased spellings of one path do not match at this check.
        if (activeDocument?.FileName == dwgFilePath)
        {
            document = activeDocument;

            return true;
        }

        if (docManager.TryFindOpenedDocument(dwgFilePath,
                out var alreadyOpenedDocument))
        {
            // An opened but inactive document is activated; the active-document case above needs
            // no activation.
            alreadyOpenedDocument.Activate();

            document = alreadyOpenedDocument;

            return true;
        }

        // Only a missing file is created, so an existing file is opened as it is, never
        // overwritten from the template.
        if (!File.Exists(dwgFilePath))
        {
            if (!docManager.TryNewDocument(dwgFilePath,
                    _templateProvider.GetDocumentTemplatePath(showProjection),
                    ViewDwgVisualStyles.For(showProjection)))
            {
                // Creation failure is the only case reported to the user, and the method then
                // returns false with a null document.
                _eventPublisher.PublishNotification(
                    Resources.Strings.CreateDocumentFailure(dwgFilePath),
                    NotificationLevel.Error);

                document = null;

                return false;
            }

            // Blocks the calling thread for 50 ms after creating the file and before opening it.
            Thread.Sleep(50);
        }

        // The outcome of the open is returned directly, and a failed open yields false with no
        // notification.
        if (!docManager.TryAppContextOpenDocument(dwgFilePath, out var newDocument))
        {
            document = null;

            return false;
        }

        document = newDocument;

        return true;
    }

    /// <inheritdoc />
    public bool TryGetActiveOrOpenedDocument(DocManager docManager,
        ViewDwgDocumentDescriptor viewDwgDocumentDescriptor,
        [MaybeNullWhen(false)] out CadDocumentCookie cadDocumentCookie)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewDwgDocumentDescriptor.IsValid);

        // The projection flag is not needed here because nothing is created.
        var (viewId, dwgFileName, _) = viewDwgDocumentDescriptor;

        var dwgFilePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgFileName);

        var activeDocument = docManager.ActiveDocument();
        if (activeDocument?.FileName == dwgFilePath)
        {
            cadDocumentCookie = activeDocument;

            return true;
        }

        // Unlike in the activating method, a document found here is returned without being
        // activated.
        if (docManager.TryFindOpenedDocument(dwgFilePath, out cadDocumentCookie))
        {
            return true;
        }

        cadDocumentCookie = null;

        return false;
    }
}

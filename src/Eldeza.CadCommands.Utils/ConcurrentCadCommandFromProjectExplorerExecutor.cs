/*
 * Sends CAD command strings to the CAD environment's document manager, either into the drawing
 * behind a project explorer view item or into whatever document is currently active. Each send
 * runs inside a callback given to the CAD context executor, so the document manager is only
 * reached from there. For a view item, a descriptor built from the view's id, file name and
 * projection flag is used to activate, open or create its drawing before the command goes out. For
 * the active document, a missing document produces a warning notification instead of a command,
 * and optional menu parameters are pushed before the command string is sent.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Eldeza.CadCommands.Utils
{
    /// <summary>
    /// One instance per lifetime scope tagged with the project tag, so every caller inside one
    /// project shares these collaborators.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCadCommandFromProjectExplorerExecutor : IConcurrentCadCommandFromProjectExplorerExecutor
    {
        private readonly IConcurrentCadContextExecutor _cadContextExecutor;
        private readonly IConcurrentOpenDwgExecutor _openDwgExecutor;
        private readonly IConcurrentMenuCommandParametersManager _commandParametersManager;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentCadCommandFromProjectExplorerExecutor(
            IConcurrentCadContextExecutor cadContextExecutor,
            IConcurrentOpenDwgExecutor openDwgExecutor,
            IConcurrentMenuCommandParametersManager commandParametersManager,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(commandParametersManager);
            Guard.ThrowIf.Argument.IsNull(cadContextExecutor);
            Guard.ThrowIf.Argument.IsNull(openDwgExecutor);
            _cadContextExecutor = cadContextExecutor;
            _openDwgExecutor = openDwgExecutor;
            _commandParametersManager = commandParametersManager;
            _eventPublisher = eventPublisher;
        }
        public void SendCommandToViewDocument(ViewItem viewItem, string command)
        {
            Guard.ThrowIf.Argument.IsNull(viewItem);
            Guard.ThrowIf.Argument.IsNull(command);
            // Views whose data is not space DWG data are dropped without any notification, and
            // nothing is sent to the CAD context.
            if (viewItem.ViewData is not ISpaceDwgViewData viewData) return;
            // Built before the callback and captured by it, so the callback only works from these
            // copied values.
            var viewInfo = new ViewDwgDocumentDescriptor(
                viewItem.Id,
                viewData.DwgFileName,
                viewData.ShowProjection);
            _cadContextExecutor.Send(environment =>
            {
                var docManager = environment.DocManager;
                // Must run before SendStringToExecute so that the view's drawing is the one that
                // receives the command.
                _openDwgExecutor.ActivateOrOpenOrCreateDwg(docManager, viewInfo);
                docManager.SendStringToExecute(CommandHelper.Format(command), true, false, true);
            });
        }

        public void SendCommandToCurrentActiveDocumentWithParameters(IMenuCommandParameters parameters, string command)
        {
            Guard.ThrowIf.Argument.IsNull(parameters);
            Guard.ThrowIf.Argument.IsNull(command);
            // The warning text names the command, so the user sees which command could not run.
            var noActiveDocMessage = Resources.Strings.CannotExecuteCommandWithoutOpenedDocument(command);
            SendToActiveDocument(command, noActiveDocMessage, parameters);
        }
        public void SendCommandToCurrentActiveDocument(string command, string noActiveDocumentMessage)
        {
            Guard.ThrowIf.Argument.IsNull(command);
            Guard.ThrowIf.Argument.IsNull(noActiveDocumentMessage);
            SendToActiveDocument(command, noActiveDocumentMessage, null);
        }

        /// <summary>
        /// Shared by both active-document entry points; parameters is null when the caller has none
        /// to pass.
        /// </summary>
        private void SendToActiveDocument(string command, string noActiveDocumentMessage, IMenuCommandParameters? parameters)
        {
            _cadContextExecutor.Send(environment =>
            {
                var docManager = environment.DocManager;
                // Checked inside the callback, so it reflects the documents open when the callback
                // actually runs, not when the request was made.
                if (docManager.ActiveDocument() is null)
                {
                    _eventPublisher.PublishNotification(noActiveDocumentMessage, NotificationLevel.Warning);
                    return;
                }
                // Parameters are pushed only after an active document is confirmed, so nothing is
                // pushed when the warning path returns early.
                if (parameters is not null) _commandParametersManager.PushParameters(parameters);
                docManager.SendStringToExecute(CommandHelper.Format(command), true, false, true);
            });
        }
    }
}

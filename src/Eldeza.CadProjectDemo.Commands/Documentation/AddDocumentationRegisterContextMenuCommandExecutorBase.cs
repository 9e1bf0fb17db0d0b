/*
 * Adds a project-explorer context-menu entry that starts a register CAD command on the active
 * document, passing the chosen set's id along.
 */
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadProjectDemo.Commands.Documentation
{
    internal abstract class AddDocumentationRegisterContextMenuCommandExecutorBase
        : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
    {
        private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
        private readonly IConcurrentCurrentDocumentationSheetProvider _currentDocumentationSheetProvider;

        protected AddDocumentationRegisterContextMenuCommandExecutorBase(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor, IConcurrentCurrentDocumentationSheetProvider currentDocumentationSheetProvider)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
            Guard.ThrowIf.Argument.IsNull(currentDocumentationSheetProvider);

            _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
            this._currentDocumentationSheetProvider = currentDocumentationSheetProvider;
        }

        /// <summary>
        /// Offered only for a documentation-set item that is also the set of the current sheet; if
        /// the provider has no current set, the entry is hidden.
        /// </summary>
        protected override bool CanExecuteImpl(ProductItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return item.Category.Equals(BuiltInCategories.DocumentationSets) &&
                   this._currentDocumentationSheetProvider.TryGetCurrentDocumentationSetId(out var id) &&  id == item.ModelId;
        }

        /// <summary>
        /// Must match a registered CAD command name, or the sent command will not resolve.
        /// </summary>
        protected abstract string CadCommandName { get; }

        /// <summary>
        /// Sealed so every subclass sends the same parameter type, which the CAD command base
        /// expects to find.
        /// </summary>
        protected sealed override Task ExecuteAsync(ProductItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            
            _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
                new AddDocumentationRegisterCadCommandParameters(item.ModelId),
                CadCommandName);
            // Completes as soon as the command is sent, without waiting for the CAD command to
            // finish.
            return Task.CompletedTask;
        }
    }
}

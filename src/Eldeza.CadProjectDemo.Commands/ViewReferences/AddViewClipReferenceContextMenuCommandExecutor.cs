/*
 * Project-explorer context-menu command for a view item that starts the
 * ELDEZA_ADD_VIEW_CLIP_REFERENCE CAD command in the active document, with the item's id as the
 * source view. It is enabled only while a documentation sheet is the current document. The item
 * must also be a space DWG view other than the current document, in a model category other than
 * Constructions. The attribute links the command to its descriptor and to the project lifetime
 * scope tag.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands.Documentation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewDocuments;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

/// <summary>
/// The descriptor type and the IProjectLifetimeTag scope are given here rather than in code, so the
/// command is found through this attribute.
/// </summary>
[ContextMenuCommand(typeof(AddViewClipReferenceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddViewClipReferenceContextMenuCommandExecutor :
    ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    // Fields ---------------------------------

    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
    private readonly IConcurrentCurrentDocumentProvider _currentDocumentProvider;
    private readonly IConcurrentCurrentDocumentationSheetProvider _currentDocumentationSheetProvider;

    // Constructors ---------------------------

    public AddViewClipReferenceContextMenuCommandExecutor(
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor,
        IConcurrentCurrentDocumentProvider currentDocumentProvider,
        IConcurrentCurrentDocumentationSheetProvider currentDocumentationSheetProvider)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        Guard.ThrowIf.Argument.IsNull(currentDocumentProvider);
        Guard.ThrowIf.Argument.IsNull(currentDocumentationSheetProvider);

        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
        _currentDocumentProvider = currentDocumentProvider;
        _currentDocumentationSheetProvider = currentDocumentationSheetProvider;
    }

    // Methods --------------------------------

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // With no current document there is nothing to insert the reference into, so the command
        // stays disabled.
        if (!_currentDocumentProvider.TryGetCurrentDocument(out var currentDocumentId))
        {
            return false;
        }

        // Clip references are added only onto documentation sheets, so any other kind of current
        // document disables the command.
        if (!_currentDocumentationSheetProvider.IsCurrentDocumentDocumentationSheet())
        {
            return false;
        }

        if (currentDocumentId.Equals(item.Id))
        {
            // the source view must differ from the current document
            return false;
        }

        // The remaining rules concern only the source item: its view data must be a space DWG
        // view, and its category must be a model category other than Constructions.
        return item.ViewData is ISpaceDwgViewData
            && !item.Category.IsNonModel()
            && !item.Category.Equals(BuiltInCategories.Constructions);
    }

    /// <summary>
    /// Sending the CAD command is the only work done here, so an already completed task is
    /// returned.
    /// </summary>
    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The parameters carry just the source view id. The command name string must match the
        // name under which the CAD command is registered.
        _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
            new AddViewClipReferenceCadCommandParameters(item.Id),
            "ELDEZA_ADD_VIEW_CLIP_REFERENCE");

        return Task.CompletedTask;
    }
}

/*
 * Enables the add-instance menu entry for Components-category products that are not the product
 * open in the current document. When the entry is chosen, it forwards the product's id to the
 * active CAD document under the ELDEZA_ADD_PRODUCT_INSTANCE command name. The CAD command repeats
 * the self-insertion check when it runs.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.CadViewDocuments;
using Prisarix.Common.Guard;
using System.Threading.Tasks;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand(typeof(AddProductInstanceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddProductInstanceContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
   private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;
   private readonly IConcurrentCurrentDocumentProvider _currentDocumentProvider;

   public AddProductInstanceContextMenuCommandExecutor(
      IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor,
      IConcurrentCurrentDocumentProvider currentDocumentProvider)
   {
      ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor,
                              nameof(commandFromProjectExplorerExecutor));
      ThrowIf.Argument.IsNull(currentDocumentProvider,
                              nameof(currentDocumentProvider));
      _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
      _currentDocumentProvider = currentDocumentProvider;
   }

   protected override bool CanExecuteImpl(ProductItem item)
   {
      ThrowIf.Argument.IsNull(item, nameof(item));
      // Without a current document there is nowhere to insert into, so the entry is disabled.
      if (!_currentDocumentProvider.TryGetCurrentDocument(out var viewId))
         return false;

      var insertCategory = item.Category.Equals(BuiltInCategories.Components);
      // For example, a component of model A is enabled while a document of model B is open, but
      // disabled when the document shows A itself.
      return insertCategory && !viewId.DataObjectId.ModelId.Equals(item.ModelId);
   }

   protected override Task ExecuteAsync(ProductItem item)
   {
      ThrowIf.Argument.IsNull(item, nameof(item));
      // The name must equal the one in the CAD command's registration attribute, or the parameters
      // reach no command.
      _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
         new AddProductInstanceCadCommandParameters(item.Id),
         "ELDEZA_ADD_PRODUCT_INSTANCE");
      // Completes at once; the insertion itself runs later inside the CAD document and is not
      // awaited here.
      return Task.CompletedTask;
   }
}

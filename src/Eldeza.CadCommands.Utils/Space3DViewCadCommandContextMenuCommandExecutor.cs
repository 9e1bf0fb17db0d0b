/*
 * Limits the space-view context menu command to views whose DWG view data has projection turned
 * off; sending the command is left entirely to the base executor.
 */
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.CadCommands.Utils;

public abstract class Space3DViewCadCommandContextMenuCommandExecutor :
    SpaceViewCadCommandContextMenuCommandExecutor
{
    protected Space3DViewCadCommandContextMenuCommandExecutor(
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
        : base(commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
    }

    protected override bool IsSupportedViewData(ISpaceDwgViewData viewData)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        // Projection views are rejected, so CanExecute returns false for them.
        return viewData.ShowProjection == false;
    }
}

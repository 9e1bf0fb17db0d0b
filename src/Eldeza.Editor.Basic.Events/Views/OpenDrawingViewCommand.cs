/*
 * Immutable request carrying a list of view ids to open as drawing views, with an empty result.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class OpenDrawingViewCommand : IRepositoryCommand<EmptyOutput>
    {
        public OpenDrawingViewCommand(ConstantList<ViewId> viewIds)
        {
            // A default ConstantList throws; an empty but initialized list is accepted.
            Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid, nameof(viewIds));

            ViewIds = viewIds;
        }

        public ConstantList<ViewId> ViewIds
        {
            get;
        }

        public string Name => Strings.RefreshDrawingViewCommand;
    }
}

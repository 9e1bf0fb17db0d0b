using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadManualTraceRouting.Commands
{
    /// <summary>
    /// Binds this executor to the route-trace descriptor and to the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(ManuallyRouteTraceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class ManuallyRouteTraceContextMenuCommandExecutor : SpaceViewCadCommandContextMenuCommandExecutor
    {
        public ManuallyRouteTraceContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor) : base(commandFromProjectExplorerExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
        }

        /// <summary>
        /// This CAD command string is what this executor contributes; the base executor handles
        /// running it.
        /// </summary>
        protected override string Command => "ELDEZA_ADDTRACE";
    }
}

/*
 * Context-menu executor, registered per project scope, that runs a CAD command by name through the
 * project-explorer executor passed to its base class. The menu entry is the descriptor named in
 * the attribute.
 */
using Eldeza.ContextMenu;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    [ContextMenuCommand(typeof(CreateCalculationVolumeContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class CreateCalculationVolumeContextMenuCommandExecutor : Space3DViewCadCommandContextMenuCommandExecutor
    {
        public CreateCalculationVolumeContextMenuCommandExecutor(
            IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor
        ) : base(commandFromProjectExplorerExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        }

        /// <summary>
        /// Must equal the command name in the CreateCalculationVolumeCadCommand attribute, or the
        /// menu entry will run a different command or none.
        /// </summary>
        protected override string Command => @"ELDEZA_CREATE_CALCULATION_VOLUME";
    }
}

/*
 * Describes the bind-leader-position command with the same localized string that the context-menu
 * builder uses as its label.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
    internal sealed class BindLeaderPositionToProductInstanceCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description
        {
            get
            {
                return Strings.BindLeaderPositionToProductInstance;
            }
        }
    }
}

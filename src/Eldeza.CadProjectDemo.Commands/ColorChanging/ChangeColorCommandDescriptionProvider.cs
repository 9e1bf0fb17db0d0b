/*
 * Supplies the change color command's description from the Editor.Basic.Events resource strings.
 */
using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.ColorChanging
{
    public sealed class ChangeColorCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.ChangeColor;
    }
}

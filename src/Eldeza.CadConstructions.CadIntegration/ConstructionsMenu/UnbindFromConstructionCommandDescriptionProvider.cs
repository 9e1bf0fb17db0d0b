/*
 * Supplies the unbind command's description, reusing the menu item resource string that also
 * titles its warning box.
 */
using Eldeza.CadCommands;
using Eldeza.Constructions.ClientCommands;
using Resources = Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu;

internal sealed class UnbindFromConstructionCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Resources.Strings.UnbindFromConstructionMenuItem;
}

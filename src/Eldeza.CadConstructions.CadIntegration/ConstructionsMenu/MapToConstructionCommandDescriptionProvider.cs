/*
 * Supplies the description for the map-to-construction command by reusing that command window's
 * title text.
 */
using Eldeza.CadCommands;
using Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu
{
    internal sealed class MapToConstructionCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.MapToConstructionWindowTitle;
    }
}

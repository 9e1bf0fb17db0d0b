/*
 * Supplies the localized description text for the universal add-construction CAD command.
 */
namespace Eldeza.CadConstructions.CadIntegration.UniversalAddConstruction;

using Eldeza.CadCommands;
using Eldeza.Constructions.ClientCommands.Resources;

internal sealed class UniversalAddConstructionCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.UniversalAddConstructionCadCommand;
}

/*
 * Supplies the localized description for the connection point import command.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class ImportConnectionPointsFromParametricGraphicCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ImportConnectionPointsFromParametricGraphic;
}

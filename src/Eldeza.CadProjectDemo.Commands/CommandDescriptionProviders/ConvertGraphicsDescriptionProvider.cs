/*
 * Supplies the command description by returning the ConvertGraphics string from this project's
 * resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class ConvertGraphicsDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.ConvertGraphics;
}

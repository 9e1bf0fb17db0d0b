/*
 * Gives the place stamp command its description, the PlaceStamp string from project resources.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class PlaceStampCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.PlaceStamp;
}

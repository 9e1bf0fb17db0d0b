/*
 * Returns a fixed literal as the command description instead of reading a localized resource.
 */
using Eldeza.CadCommands;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class CompressAllGraphicsCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => "DEV COMMAND TO COMPRESS DATABASE";
}

/*
 * Supplies the command description from the AddLeader string of the editor events resource set.
 */
using Eldeza.CadCommands;

using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

public sealed class AddLeaderCommandDescriptionProvider : ICommandDescriptionProvider
{
    public String Description => Strings.AddLeader;
}

/*
 * Supplies the localized description text for the convert connection points command.
 */
using Eldeza.CadCommands;

namespace Eldeza.CadConnectionPoints.Commands;

public sealed class ConvertConnectionPointsDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Resources.Strings.ConvertConnectionPoints;
}

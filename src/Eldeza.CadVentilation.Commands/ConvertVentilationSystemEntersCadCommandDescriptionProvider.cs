/*
 * Supplies the localized description text that the convert command's registration attribute refers
 * to.
 */
using Eldeza.CadCommands;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.CadVentilation.Commands;

internal sealed class ConvertVentilationSystemEntersCadCommandDescriptionProvider : ICommandDescriptionProvider
{
    public string Description => Strings.ConvertVentilationSystemEntersCommand;
}

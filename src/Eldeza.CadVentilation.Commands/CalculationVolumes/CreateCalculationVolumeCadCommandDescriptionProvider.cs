/*
 * Supplies the localized description that the CAD command attribute links to the
 * create-calculation-volume command.
 */
using Eldeza.CadCommands;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    internal sealed class CreateCalculationVolumeCadCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description => Strings.CreateCalculationVolume;
    }
}

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Services;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.Ventilation.Commands;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels
{
    /// <summary>
    /// The calculation volume of an end plug, placed by one connection point.
    /// </summary>
    internal sealed class CreateVentilationPlugViewModel : ICalculationVolumeViewModel
    {
        public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Plug;

        public IReadOnlyList<string> ConnectionPointsTooltips { get; } = [Strings.SelectConnectionPoint];

        /// <summary>
        /// The kind asks for nothing beyond its points.
        /// </summary>
        public bool TryGetCreationParameters(InputManager inputManager, [MaybeNullWhen(false)] out EquipmentCreationParameters parameters)
        {
            parameters = new EquipmentCreationParameters();
            return true;
        }
    }
}

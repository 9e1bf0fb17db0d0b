using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Services;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.Ventilation.Commands;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels
{
    /// <summary>
    /// The calculation volume of a bend between two connection points.
    /// </summary>
    internal sealed class CreateVentilationBendViewModel : ICalculationVolumeViewModel
    {
        public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Bend;

        public IReadOnlyList<string> ConnectionPointsTooltips { get; } = [Strings.SelectFirstConnectionPoint, Strings.SelectSecondConnectionPoint];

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

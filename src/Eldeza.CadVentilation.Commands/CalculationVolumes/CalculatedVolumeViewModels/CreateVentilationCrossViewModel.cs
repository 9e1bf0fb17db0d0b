using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Services;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.Ventilation.Commands;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels
{
    /// <summary>
    /// The calculation volume of a cross: the trunk's two connection points, then the two branches'.
    /// </summary>
    internal sealed class CreateVentilationCrossViewModel : ICalculationVolumeViewModel
    {
        public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Cross;

        public IReadOnlyList<string> ConnectionPointsTooltips { get; } = [Strings.SelectFirstTrunkConnectionPoint, Strings.SelectSecondTrunkConnectionPoint, Strings.SelectFirstBranchConnectionPoint, Strings.SelectSecondBranchConnectionPoint];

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

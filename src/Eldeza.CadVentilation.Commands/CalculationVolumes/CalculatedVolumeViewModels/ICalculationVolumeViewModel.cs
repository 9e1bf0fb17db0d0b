using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Services;
using Eldeza.Ventilation.Commands;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels
{
    /// <summary>
    /// One kind of calculation volume: the equipment it creates, the prompts of the connection points it is placed by,
    /// in the order its creator reads them, and the further input it asks for.
    /// </summary>
    public interface ICalculationVolumeViewModel
    {
        VentilationEquipmentType EquipmentType { get; }

        IReadOnlyList<string> ConnectionPointsTooltips { get; }

        /// <summary>
        /// Asks the user for what the kind needs beyond its points; false when the user cancels.
        /// </summary>
        bool TryGetCreationParameters(InputManager inputManager, [MaybeNullWhen(false)] out EquipmentCreationParameters parameters);
    }
}

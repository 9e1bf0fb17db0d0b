/*
 * Builds the creation input for a duck calculation volume: two connection points, prompted by the
 * two tooltips, then an angle the user types, which becomes its one creation parameter.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Services;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.Ventilation.Commands;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels
{
    /// <summary>
    /// The calculation volume of a duck (an offset) between two connection points, at the angle the user types.
    /// </summary>
    internal sealed class CreateVentilationDuckViewModel : ICalculationVolumeViewModel
    {
        public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Duck;

        public IReadOnlyList<string> ConnectionPointsTooltips { get; } = [Strings.SelectFirstConnectionPoint, Strings.SelectSecondConnectionPoint];

        public bool TryGetCreationParameters(InputManager inputManager, [MaybeNullWhen(false)] out EquipmentCreationParameters parameters)
        {
            // When the prompt yields no angle, creation stops here: parameters stay null and false
            // is returned.
            if (!inputManager.TryGetAngle(Strings.InputAngle, out var angle))
            {
                parameters = null;
                return false;
            }

            // Only the angle is set; the other parameters keep their defaults.
            parameters = new EquipmentCreationParameters { Angle = angle };
            return true;
        }
    }
}

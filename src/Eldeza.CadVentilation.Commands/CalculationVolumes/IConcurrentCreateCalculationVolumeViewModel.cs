using System.Collections.Generic;
using Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    /// <summary>
    /// The calculation volume window's choice: the volume kinds it offers and the one the user picked.
    /// </summary>
    public interface IConcurrentCreateCalculationVolumeViewModel
    {
        IReadOnlyList<ICalculationVolumeViewModel> ViewModels { get; }

        ICalculationVolumeViewModel? SelectedViewModel { get; set; }
    }
}

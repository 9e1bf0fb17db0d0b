/*
 * Holds the ten equipment-creation view models offered by the calculation-volume dialog, plus the
 * one the user picks. One instance is shared within each project lifetime scope, so the dialog and
 * the command that both receive it see the same selection.
 */
using System.Collections.Generic;
using Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCreateCalculationVolumeViewModel : IConcurrentCreateCalculationVolumeViewModel
    {
        public ConcurrentCreateCalculationVolumeViewModel()
        {
            // The dialog lists the entries in this order; the capacity of 10 matches the number of
            // entries.
            ViewModels = new List<ICalculationVolumeViewModel>(10)
            {
                new CreateVentilationSystemEnterViewModel(), new CreateVentilationPointEquipmentViewModel(),
                new CreateVentilationLinearEquipmentViewModel(), new CreateVentilationFixturesViewModel(),
                new CreateVentilationBendViewModel(), new CreateVentilationTeeViewModel(),
                new CreateVentilationCrossViewModel(), new CreateVentilationDiffuserViewModel(),
                new CreateVentilationDuckViewModel(), new CreateVentilationPlugViewModel()
            };
        }

        public IReadOnlyList<ICalculationVolumeViewModel> ViewModels { get; }

        /// <summary>
        /// Stays null until the user picks an entry; the command treats null after the dialog
        /// closes as a cancel.
        /// </summary>
        public ICalculationVolumeViewModel? SelectedViewModel { get; set; }
    }
}

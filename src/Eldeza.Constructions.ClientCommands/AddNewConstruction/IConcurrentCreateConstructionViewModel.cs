using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
    /// <summary>
    /// The view model of the dialog that creates a new construction: its kind, name and number.
    /// </summary>
    public interface IConcurrentCreateConstructionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The kinds offered in the dialog, in the order shown.
        /// </summary>
        IReadOnlyList<ConstructionKind> Kinds { get; }

        /// <summary>
        /// The chosen kind of the new construction.
        /// </summary>
        ConstructionKind Kind { get; set; }

        /// <summary>
        /// The name of the new construction.
        /// </summary>
        string ConstructionName { get; set; }

        /// <summary>
        /// The number of the new construction; may be empty.
        /// </summary>
        string ConstructionNumber { get; set; }

        /// <summary>
        /// Whether the entered values allow the construction to be created.
        /// </summary>
        bool CanCreate { get; }
    }
}

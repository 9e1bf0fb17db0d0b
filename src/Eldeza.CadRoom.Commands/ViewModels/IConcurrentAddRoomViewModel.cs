using System.ComponentModel;
using Eldeza.ProductCategorization.Data;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadRoom.Commands.ViewModels;

/// <summary>
/// The add room window's choices: the room product and the new room's number, name, height and offset.
/// </summary>
public interface IConcurrentAddRoomViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The project's and the standard room products.
    /// </summary>
    ProjectAndStandardProductCollection AllRoomProducts { get; }

    /// <summary>
    /// The room product to insert; null when none is chosen.
    /// </summary>
    CategorizedProduct? SelectedRoomProduct { get; }

    string Number { get; }

    string Name { get; }

    Length Height { get; }

    /// <summary>
    /// Whether the room is raised by <see cref="Offset"/>.
    /// </summary>
    bool IsOffsetEnabled { get; }

    Meter Offset { get; }
}

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// What the user chose for the equipment to create; a linear element takes none of it.
/// </summary>
public sealed class EquipmentCreationParameters
{
    /// <summary>
    /// The offset angle of a duck, as the user typed it.
    /// </summary>
    public Angle Angle { get; init; }
}

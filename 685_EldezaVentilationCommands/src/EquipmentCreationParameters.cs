using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// What an equipment kind asks of the user besides its connection points: the duck's angle.
/// </summary>
public sealed class EquipmentCreationParameters
{
    public Angle Angle { get; init; }
}

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// What the user chose for the equipment to create; a linear element takes none of it.
/// </summary>
public sealed class EquipmentCreationParameters;

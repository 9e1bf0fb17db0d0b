/*
 * Bit-flag edit modes; every value except Hidden includes the Visible bit 1.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies.Enums;

[Flags]
public enum PropertyEditMode
{
    Hidden = 0,
    Visible = 1,
    ReadOnly = 1 + 2,
    EditableAsConstant = 1 + 4,
    EditableAsFormula = 1 + 8,
    Discardable = 16 + 1,
    Editable = 16 + 1 + 4 + 8
}

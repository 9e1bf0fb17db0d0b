/*
 * Holds the value field id for a family id, named FamilyId through nameof.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families;

public static class PredefinedFamilyDataFieldIds
{
    public static readonly DataValueFieldId FamilyId = new DataValueFieldId(nameof(FamilyId));
}

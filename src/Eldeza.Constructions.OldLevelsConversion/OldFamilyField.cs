using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Identifier of a data value field in a familty.
/// </summary>
public readonly record struct OldFamilyField(
    FamilyFacadeId FacadeId,
    DataValueFieldId FieldId);

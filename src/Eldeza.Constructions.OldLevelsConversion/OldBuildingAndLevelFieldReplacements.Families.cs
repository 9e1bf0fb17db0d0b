using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.OldLevelsConversion;

public sealed partial class OldBuildingAndLevelFieldReplacements
{
    /// <summary>
    /// Gets value indicating whether the family is one of the old building and level families.
    /// </summary>
    public bool IsOldFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        return _oldFamilies.Contains(facadeId);
    }

    /// <summary>
    /// Gets value indicating whether the family is the old current building family, the one that
    /// holds the current building reference.
    /// </summary>
    public bool IsCurrentBuildingFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        return _currentBuildingReference.FacadeId.Equals(facadeId);
    }

    /// <summary>
    /// Gets the family replacing an old family; old families that have no replacement return false.
    /// </summary>
    public bool TryGetReplacingFamily(FamilyFacadeId oldFacadeId, [MaybeNullWhen(false)] out FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(oldFacadeId, nameof(oldFacadeId));

        return _replacingFamilyByOldFamily.TryGetValue(oldFacadeId, out facadeId);
    }

    /// <summary>
    /// Gets the field, in the replacing family, that replaces a value field of an old family.
    /// </summary>
    public bool TryGetReplacingValueField(
        FamilyFacadeId oldFacadeId,
        DataValueFieldId oldFieldId,
        [MaybeNullWhen(false)] out DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(oldFacadeId, nameof(oldFacadeId));
        Guard.ThrowIf.Argument.IsNull(oldFieldId, nameof(oldFieldId));

        return _replacingFieldByOldField.TryGetValue(new FamilyFieldId(oldFacadeId, oldFieldId), out fieldId);
    }
}

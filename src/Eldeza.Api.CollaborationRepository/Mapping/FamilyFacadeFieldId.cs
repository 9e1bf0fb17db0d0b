/*
 * Composite value key made of a family facade id and a data field id. Two keys are equal only when
 * both parts are equal, which lets one dictionary address properties across several families.
 */
using System;
using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal readonly struct FamilyFacadeFieldId : IEquatable<FamilyFacadeFieldId>
{
    public FamilyFacadeFieldId(FamilyFacadeId facadeId, DataValueFieldId dataFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        Guard.ThrowIf.Argument.IsNull(dataFieldId);

        FacadeId = facadeId;
        DataFieldId = dataFieldId;
    }

    public FamilyFacadeId FacadeId { get; }
    public DataValueFieldId DataFieldId { get; }

    public bool Equals(FamilyFacadeFieldId other)
    {
        return FacadeId.Equals(other.FacadeId) && DataFieldId.Equals(other.DataFieldId);
    }

    public override bool Equals(object? obj)
    {
        if (obj is FamilyFacadeFieldId other)
            return Equals(other);
        return false;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The first hash is multiplied by 397 before the XOR so that swapped pairs differ.
            // Hashes 2 and 5 give 794 ^ 5 = 799, while 5 and 2 give 1985 ^ 2 = 1987. Unchecked
            // lets large products wrap instead of throwing.
            return (FacadeId.GetHashCode() * 397) ^ DataFieldId.GetHashCode();
        }
    }

    [Localizable(false)]
    public override string ToString() => $"({FacadeId}: {DataFieldId})";

    public static bool operator ==(FamilyFacadeFieldId left, FamilyFacadeFieldId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(FamilyFacadeFieldId left, FamilyFacadeFieldId right)
    {
        return !(left == right);
    }
}

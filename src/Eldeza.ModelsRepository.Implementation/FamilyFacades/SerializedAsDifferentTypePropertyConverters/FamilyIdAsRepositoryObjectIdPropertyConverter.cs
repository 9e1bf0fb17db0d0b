/*
 * Converts between the serialized RepositoryObjectId and the runtime FamilyId of a family facade
 * property: reading wraps the stored id, and writing unwraps it to its DataObjectId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Converts an instance of <see cref="FamilyId" /> to <see cref="RepositoryObjectId"/> and vice versa.
/// </summary>
[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class FamilyIdAsRepositoryObjectIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<
    RepositoryObjectId, FamilyId>
{
    /// <inheritdoc />
    public override FamilyId FromSerializedValue(RepositoryObjectId value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        return new FamilyId(value);
    }

    /// <inheritdoc />
    public override RepositoryObjectId ToSerializedValue(FamilyId value)
    {
        // Only the DataObjectId is written, so a FamilyId context cannot be stored; the guard
        // checks IsContextEmpty before it is dropped.
        Guard.ThrowIf.Invariant.Failed(value.IsContextEmpty, "FamilyId has context");

        return value.DataObjectId;
    }
}

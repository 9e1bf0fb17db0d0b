using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Converts an instance of <see cref="FamilyId" /> to <see cref="InstanceId"/> and vice versa.
/// </summary>
[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class FamilyIdAsInstanceIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<InstanceId, FamilyId>
{
    /// <inheritdoc />
    public override FamilyId FromSerializedValue(InstanceId value) => new(in value);

    /// <inheritdoc />
    public override InstanceId ToSerializedValue(FamilyId value) => value.AsUntyped();
}

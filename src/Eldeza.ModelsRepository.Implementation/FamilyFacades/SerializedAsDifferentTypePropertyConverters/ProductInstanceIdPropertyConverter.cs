using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Converts an instance of <see cref="ProductInstanceId" /> to <see cref="InstanceId"/> and vice versa.
/// </summary>
[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class ProductInstanceIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<InstanceId, ProductInstanceId>
{
    /// <inheritdoc />
    public override ProductInstanceId FromSerializedValue(InstanceId value) => new(in value);

    /// <inheritdoc />
    public override InstanceId ToSerializedValue(ProductInstanceId value) => value.AsUntyped();
}

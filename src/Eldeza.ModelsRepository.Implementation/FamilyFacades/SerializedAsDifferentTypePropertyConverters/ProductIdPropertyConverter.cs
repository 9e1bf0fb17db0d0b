using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Converts an instance of <see cref="ProductId" /> to an instance of <see cref="RepositoryObjectId" />, and vice versa.
/// </summary>
[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class ProductIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<RepositoryObjectId, ProductId>
{
    /// <inheritdoc />
    public override ProductId FromSerializedValue(RepositoryObjectId value)
    {
        // A null stored value is rejected; ToSerializedValue has no matching check and returns the
        // ProductId's RepositoryObjectId.
        Guard.ThrowIf.Argument.IsNull(value);

        return new(value);
    }

    /// <inheritdoc />
    public override RepositoryObjectId ToSerializedValue(ProductId value) => value.RepositoryObjectId;
}

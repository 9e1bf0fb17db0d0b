using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Presents a property stored as one type as a property of a facade's type, through the schema's converter.
/// </summary>
internal interface IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
{
    IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(IPropertyInstance serializedValuePropertyInstance);
}

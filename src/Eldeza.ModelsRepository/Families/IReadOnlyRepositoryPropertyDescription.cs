using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// Read-only stored description of a single custom property.
/// </summary>
public interface IReadOnlyRepositoryPropertyDescription : IReadOnlyRepositoryObject, IPropertyDescription;

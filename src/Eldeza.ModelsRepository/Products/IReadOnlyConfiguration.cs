using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Read-only access to a configuration: the root object of a configuration model.
/// </summary>
public interface IReadOnlyConfiguration : IReadOnlyRepositoryRootObject;

using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Access to a configuration, the root object of a configuration model, with write permissions.
/// </summary>
public interface IConfiguration : IReadWriteRepositoryRootObject;

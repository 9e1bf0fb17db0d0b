namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Represents access to a repository root object with read-only permissions.</para>
/// </summary>
public interface IReadOnlyRepositoryRootObject : IReadOnlyRepositoryObject, IRepositoryRootObject;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Represents a repository object that is the root of a model's object graph.</para>
/// </summary>
public interface IRepositoryRootObject : IRepositoryObject;

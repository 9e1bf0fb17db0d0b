namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Корневой объект модели репозитория.
/// </summary>
public interface IRepositoryRootObjectData : IRepositoryObjectData
{
}

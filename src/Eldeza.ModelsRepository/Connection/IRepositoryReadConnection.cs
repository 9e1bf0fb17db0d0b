namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// A read access to the repository that holds its connection until disposed.
/// </summary>
public interface IRepositoryReadConnection : IRepositoryReadAccess, IDisposable;

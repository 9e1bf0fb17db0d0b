namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Read access to the transient (not stored) model of a connection.
/// </summary>
public interface ITransientModelReadAccess;

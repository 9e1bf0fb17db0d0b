namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Write access to the transient (not stored) model of a connection.
/// </summary>
public interface ITransientModelWriteAccess;

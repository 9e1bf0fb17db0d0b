namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// The values and collections the model holds while the project is open and never stores.
/// </summary>
public interface ITransientModel : ITransientModelReadAccess, ITransientModelWriteAccess;

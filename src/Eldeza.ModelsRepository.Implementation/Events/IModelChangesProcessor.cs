using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation.Events;

/// <summary>
/// Reactor of a repository's data provider that hands the provider's changes, as model change
/// descriptions, to the model change listeners.
/// </summary>
internal interface IModelChangesProcessor : IDataProviderChangeReactor;

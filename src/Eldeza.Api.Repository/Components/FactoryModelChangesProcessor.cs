/*
 * Hands out one shared no-op model changes processor, ignoring both the lifetime and the data
 * provider argument.
 */
using Eldeza.Container;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Events;

namespace Eldeza.Api.Repository.Components;

internal sealed class FactoryModelChangesProcessor : IFactory<IRepositoryDataProvider, IModelChangesProcessor>
{
    /// <summary>
    /// Created once per factory instance, so every Create call returns this same object.
    /// </summary>
    private readonly IModelChangesProcessor _modelChangesProcessor = new ModelChangesProcessor();

    /// <inheritdoc />
    public IModelChangesProcessor Create(
        ILifetime lifetime,
        IRepositoryDataProvider argument
    ) =>
        _modelChangesProcessor;
}

/*
 * Base for reactors that redo a project-wide synchronization whenever models are added to or
 * removed from the repository data provider. Both handlers ignore the pack contents, call the same
 * abstract step synchronously and return an already completed task, so a derived class supplies
 * only SynchronizeProjectData.
 */
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный реактор изменения структуры семейств проекта.
/// </summary>
internal abstract class ConcurrentProjectChangeReactor :
    IConcurrentEventSubscriber<IRepositoryDataProvider, ModelAddedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IRepositoryDataProvider, ModelRemovedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    /// <inheritdoc />
    public Task OnRaise(EventPack<ModelAddedEventArgs> pack)
    {
        SynchronizeProjectData();
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task OnRaise(EventPack<ModelRemovedEventArgs> pack)
    {
        SynchronizeProjectData();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Runs once per delivered pack, not once per event, on the thread the handler is invoked on.
    /// </summary>
    private protected abstract void SynchronizeProjectData();
}

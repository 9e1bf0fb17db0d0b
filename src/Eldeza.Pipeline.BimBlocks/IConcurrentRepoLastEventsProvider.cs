/*
 * A concurrent calculation block taking None and yielding repository events, which also accepts a
 * new event list.
 */
using Eldeza.Functional;

namespace Eldeza.Pipeline.BimBlocks;

public interface IConcurrentRepoLastEventsProvider : IConcurrentCalculationBlock<None, IReadOnlyList<RepositoryEvent>>
{
    void SetNewEvents(IReadOnlyList<RepositoryEvent> events);
}

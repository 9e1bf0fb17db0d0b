using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;

namespace Eldeza.DescriptionRouters.PipelineImplementation;

/// <summary>
/// Запрос на обновление конвейера.
/// Является базовым типом для событий конвейера репозитория.
/// </summary>
internal sealed class InvalidatePipelineEventArgs : EventArgs
{
    /// <summary>
    /// Запрос, вызванный событиями из внутренних блоков репозитория.
    /// </summary>
    public InvalidatePipelineEventArgs(IReadOnlyList<RepositoryEvent> events)
    {
        // An empty list is allowed; the controller publishes one to trigger a delayed delivery.
        ThrowIf.Argument.IsNull(events);
        Events = events;
        ExternallyChangedBlock = null;
    }

    /// <summary>
    /// Запрос, вызванный наличием обновлений в блоке извне.
    /// </summary>
    public InvalidatePipelineEventArgs(IRegistration externallyChangedBlock)
    {
        ThrowIf.Argument.IsNull(externallyChangedBlock);
        ExternallyChangedBlock = externallyChangedBlock;
        // An external-change request carries no repository events, so Events is never null.
        Events = Array.Empty<RepositoryEvent>();
    }


    public IReadOnlyList<RepositoryEvent> Events { get; }
    public IRegistration? ExternallyChangedBlock { get; }
}

/*
 * Receives pipeline diagnostics. A pipeline first registers its work counters to obtain an id,
 * then reports tact, repository-event and invalidation events as readonly structs passed by
 * in-reference, and finally unregisters with that same id.
 */
namespace Eldeza.Pipeline.Diagnostics;

public interface IConcurrentPipelineDiagnosticsListener
{
    PipelineDiagnosticsLevel Level { get; }

    int TactTopBlockCount { get; }

    /// <summary>
    /// The returned id is the value UnregisterPipeline takes later.
    /// </summary>
    int RegisterPipeline(IConcurrentPipelineWorkCounters workCounters);

    void UnregisterPipeline(int pipelineId);

    void OnTactStarted(in PipelineTactStarted tactStarted);

    void OnTactInvalidated(in PipelineTactInvalidated tactInvalidated);

    void OnTactWave(in PipelineTactWave tactWave);

    void OnTactBuilds(in PipelineTactBuilds tactBuilds);

    void OnTactFinished(in PipelineTactFinished tactFinished);

    void OnRepositoryEventsReceived(in PipelineRepositoryEventsReceived repositoryEventsReceived);

    void OnInvalidationPublished(in PipelineInvalidationPublished invalidationPublished);

    void OnInvalidationDeliveryStarted(in PipelineInvalidationDelivery delivery);

    void OnInvalidationDeliveryFinished(in PipelineInvalidationDelivery delivery);
}

/*
 * Where an invalidation came from: repository events or an external invalidation.
 */
namespace Eldeza.Pipeline.Diagnostics;

public enum PipelineInvalidationSource
{
    RepositoryEvents,

    ExternalInvalidation
}

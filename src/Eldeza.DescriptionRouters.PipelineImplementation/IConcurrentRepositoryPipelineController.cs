/*
 * Declares one entry point that hands a list of repository events to the built pipeline.
 */
namespace Eldeza.DescriptionRouters.PipelineImplementation;

using System.Collections.Generic;

using Eldeza.Pipeline.BimBlocks;

internal interface IConcurrentRepositoryPipelineController {
  void PutNewRepositoryEvents(IReadOnlyList<RepositoryEvent> repositoryEvents);
}

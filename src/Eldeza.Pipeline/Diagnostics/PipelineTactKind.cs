/*
 * Separates a pipeline's initial tact from tacts triggered by invalidation.
 */
namespace Eldeza.Pipeline.Diagnostics;

public enum PipelineTactKind
{
    Initial,

    Invalidation
}

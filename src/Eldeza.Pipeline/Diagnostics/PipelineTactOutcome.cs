/*
 * How a tact ended: drained, superseded, empty, or ended by disposal.
 */
namespace Eldeza.Pipeline.Diagnostics;

public enum PipelineTactOutcome
{
    Drained,

    Superseded,

    Empty,

    Disposed
}

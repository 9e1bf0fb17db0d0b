/*
 * Diagnostics detail: tact events only, or tact events plus work counters.
 */
namespace Eldeza.Pipeline.Diagnostics;

public enum PipelineDiagnosticsLevel
{
    Tacts,

    TactsAndWorkCounters
}

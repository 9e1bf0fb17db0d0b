using Eldeza.Editor.Pipe.Events;

namespace Eldeza.CadAutomaticTraceRouting.Commands;

/// <summary>
/// The system and construction the route inserted between the two picked connections takes.
/// </summary>
internal sealed record AutomaticTraceParameters(TraceSystemAndConstruction SystemAndConstruction);

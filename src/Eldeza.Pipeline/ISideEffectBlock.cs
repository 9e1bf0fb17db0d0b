namespace Eldeza.Pipeline;

/// <summary>
/// Marks a block that is built for what it does rather than for its output; the pipeline builds
/// it without prefetching its inputs first.
/// </summary>
public interface ISideEffectBlock
{
}

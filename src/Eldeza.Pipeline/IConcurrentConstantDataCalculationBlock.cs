namespace Eldeza.Pipeline;

/// <summary>
/// A block whose output for an input never changes; unless a taggable dependency reads it, the
/// pipeline keeps no results of it and builds each request anew.
/// </summary>
public interface IConcurrentConstantDataCalculationBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, TOutput>
{
}

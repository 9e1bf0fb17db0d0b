namespace Eldeza.Pipeline.Building;

/// <summary>
/// A registered block of type <typeparamref name="TBlock"/> that calculates
/// <typeparamref name="TOutput"/> for each <typeparamref name="TInput"/>; dependencies on the block
/// are declared through it.
/// </summary>
public interface IRegistration<out TBlock, TInput, TOutput> : IRegistration
    where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
{
}

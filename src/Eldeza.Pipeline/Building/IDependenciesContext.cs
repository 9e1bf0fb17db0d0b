/*
 * A registrator receives this context and uses it to declare which other registered blocks its
 * block depends on, getting back typed dependency handles.
 */
namespace Eldeza.Pipeline.Building;

public interface IDependenciesContext
{
    IDependency<TBlock> DeclareDependency<TBlock, TInput, TOutput>(IRegistration<TBlock, TInput, TOutput> registration)
        where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    /// <summary>
    /// The handle returned here is the kind whose reads also report whether the output was updated.
    /// </summary>
    IDependencyWithUpdatedState<TBlock> DeclareTaggableDependency<TBlock, TInput, TOutput>(
            IRegistration<TBlock, TInput, TOutput> registration)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;
}

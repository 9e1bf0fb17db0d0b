using Prisarix.Common.Guard;

namespace Eldeza.Pipeline;

/// <summary>
/// Answers whether the dependency's source block has no pending changed inputs. The source block
/// takes Functional.None as input, so the queue is compared by count only.
/// </summary>
public static class ChangedInputsProviderExtensions
{
    /// <summary>
    ///     Вспомогательный метод.
    /// </summary>
    /// <typeparam name="TOutput">
    ///     Тип данных, вычисляемых блоком.
    /// </typeparam>
    /// <param name="changedInputsProvider">
    ///     Поставщик очереди.
    /// </param>
    /// <param name="dependency">
    ///     Зависимость от исходного блока.
    /// </param>
    public static bool ChangedInputsIsEmpty<TOutput>(
        this IChangedInputsProvider changedInputsProvider,
        IDependency<IConcurrentCalculationBlock<Functional.None, TOutput>> dependency)
    {
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
        Guard.ThrowIf.Argument.IsNull(dependency);

        // An empty queue means nothing was marked stale since the last read.
        return changedInputsProvider.GetChangedInputs(dependency).Count == 0;
    }
}

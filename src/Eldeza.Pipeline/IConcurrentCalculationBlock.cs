using System.Collections.Generic;

namespace Eldeza.Pipeline;

/// <summary>
///     Представляет потокобезопасный блок вычислений, зависящий от некоторых источников данных и выдающий
///     данные по запросу с поддержкой многопоточного распараллеливания.
/// </summary>
/// <typeparam name="TInput">
///     Тип входных данных.
/// </typeparam>
/// <typeparam name="TOutput">
///     Тип выходных данных.
/// </typeparam>
public interface IConcurrentCalculationBlock<TInput, TOutput> : ICalculationBlock
{
    /// <summary>
    ///     Вызывается вычислительной схемой, чтобы поставить соответствующие данные в очередь измененных входных данных.
    /// </summary>
    /// <param name="changedInputsProvider">
    ///     Поставщик очередей измененных входных данных.
    /// </param>
    /// <param name="evaluator">
    ///     Вычислительный организатор, в котором определены все доступные зависимости для вычисления.
    /// </param>
    /// <param name="invalidator">
    ///     Сборщик результатов работы блока, которые становятся недействительными.
    /// </param>
    void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator);

    /// <summary>
    ///     Вычисляет выходные данные для заданного входа.
    /// </summary>
    /// <param name="input">
    ///     Указывает вход, для которого нужно рассчитать данные.
    /// </param>
    /// <param name="currentResult">
    ///     Предыдущее сохраненное значение результата блока.
    /// </param>
    /// <param name="evaluator">
    ///     Организатор вычислений, зависимости которого нужно использовать для получения источников входных данных.
    /// </param>
    /// <returns>
    ///     Возвращает вычисленные данные.
    /// </returns>
    TOutput BuildData(TInput input, Functional.Optional<TOutput> currentResult, IDependenciesEvaluator evaluator);

    /// <summary>
    ///     Служебный метод.
    ///
    ///     Подсказывает блоку, что результат для указанного входа может понадобиться, и его
    ///     можно запустить на выполнение заранее.
    /// </summary>
    /// <param name="input">
    ///     Укзывает вход, который нужно предзагрузить заранее с некоторой вероятностью.
    /// </param>
    /// <param name="prefetcher">
    ///     Предзагрузчик, через который можно отправить вход <paramref name="input"/>.
    /// </param>
    void AskForPrefetch(TInput input, IPrefetcher prefetcher);

    /// <summary>
    ///     Переопределяется блоком, чтоы принять решение о том, нужно ли давать блоку пересчитывать значения выходных данных.
    /// </summary>
    /// <param name="input">
    ///     Задаёт вход, для которого идёт запрос вычислить выход.
    /// </param>
    /// <param name="currentResult">
    ///     Задаёт предыдущее значение данных выхода блока до вычисления.
    /// </param>
    /// <param name="evaluator">
    ///     Организатор вычислений, зависимости которого нужно использовать для получения источников входных данных.
    /// </param>
    /// <returns>
    ///     Нужно ли вычислять новые данные для заданных входных данных <paramref name="input"/> и
    ///     текущих выходных данных <paramref name="currentResult"/>.
    /// </returns>
    bool NeedToBuild(TInput input, TOutput currentResult, IDependenciesEvaluator evaluator) => true;

    /// <summary>
    ///     Переопределяет работу схемы по сравению равенства выходных данных.
    /// </summary>
    /// <param name="left">
    ///     Левое значение для сравнения.
    /// </param>
    /// <param name="right">
    ///     Правое значение для сравнения.
    /// </param>
    /// <returns>
    ///     Равны ли значения <paramref name="left"/> и <paramref name="right"/>.
    /// </returns>
    bool IsDataEqual(TOutput left, TOutput right) => EqualityComparer<TOutput>.Default.Equals(left, right);
}

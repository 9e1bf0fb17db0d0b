using Eldeza.Container;

namespace Eldeza.CadPlatform.Implementation.DecoratorRestorers;

/// <summary> Агрегированный декоратор для САПР-сервисов </summary>
/// <typeparam name="TService"> Тип сервиса </typeparam>
/// <remarks> Потокобезопасный </remarks>
public interface IConcurrentAggregatedCadServiceDecorator<TService>
{
    /// <summary> Добавляет декораторы </summary>
    /// <param name="decoratorsToAdd"> Декорторы, которые надо добавить </param>
    /// <remarks> Синхронизация вызовов <see cref="AddDecorators(IReadOnlyList{Eldeza.Container.IDecorator{TService}}?)"/> и <see cref="RemoveDecorators"/> должна быть обеспечена вызывающей стороной </remarks>
    void AddDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToAdd);

    /// <summary> Удаляет декораторы </summary>
    /// <param name="decoratorsToRemove"> Декораторы, которые надо удалить </param>
    /// <remarks> Синхронизация вызовов <see cref="AddDecorators(IReadOnlyList{Eldeza.Container.IDecorator{TService}}?)"/> и <see cref="RemoveDecorators"/> должна быть обеспечена вызывающей стороной </remarks>
    void RemoveDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToRemove);

    /// <summary> Декоратирует <paramref name="service"/> </summary>
    /// <param name="service"> Сервис </param>
    /// <returns> Задекорированный сервис </returns>
    TService Decorate(TService service);
}

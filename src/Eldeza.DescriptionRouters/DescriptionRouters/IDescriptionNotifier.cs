namespace Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Сообщает маршрутизатору, что условие отбора для объекта с данным идентификатором могло измениться.
/// </summary>
public interface IDescriptionNotifier<TId>
{
    /// <summary>
    /// Условие отбора для идентификатора из аргумента события могло измениться.
    /// </summary>
    event EventHandler<TId>? PredicateChanged;
}

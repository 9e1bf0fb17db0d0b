namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors;

/// <summary>
/// Exposes drawing entity types and, for each entity type, the context menu handler types attached
/// to it.
/// </summary>
internal interface IConcurrentCadDbEntityInheritorsProvider
{
    /// <summary> Типы объектов чертежа </summary>
    IEnumerable<Type> EntityInheritorTypes { get; }

    /// <summary> Возвращает типы обработчиков контекстных меню для объекта <paramref name="entityType"/> </summary>
    /// <param name="entityType"> Тип объекта чтобежа </param>
    /// <returns> Обработчики контекстного меню </returns>
    IReadOnlyList<Type> GetEntityMenuHandlers(Type entityType);
}

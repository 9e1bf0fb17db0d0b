using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

/// <summary>
/// Manages reactors attached to drawing objects. Adding for a single created object is a try and
/// may attach nothing. Bulk add and remove cover every object in one database, so objects that got
/// reactors through the bulk add are cleared by the matching bulk remove on that database.
/// </summary>
internal interface IConcurrentCadDbObjectReactorManager
{
    /// <summary> Добавляет реактор объекта <paramref name="observedObject"/>, созданного в <paramref name="database"/> </summary>
    /// <param name="cadEnvironment"> Окруженние САПР </param>
    /// <param name="database"> База данных, в которой создан новый объект </param>
    /// <param name="observedObject"> Созданный объект </param>
    void TryAddReactorForCreatedObject(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly observedObject);

    /// <summary> Добавляет реактор для всех объектов в <paramref name="database"/> </summary>
    /// <param name="cadEnvironment"> Окруженние САПР </param>
    /// <param name="database"> База данных, содержащая объекты </param>
    void AddReactorForObjectsInDatabase(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database);

    /// <summary> Удаляет реактор для всех объектов в <paramref name="database"/> </summary>
    /// <param name="cadEnvironment"> Окруженние САПР </param>
    /// <param name="database"> База данных, содержащая объекты </param>
    void RemoveReactorForObjectsInDatabase(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database);
}

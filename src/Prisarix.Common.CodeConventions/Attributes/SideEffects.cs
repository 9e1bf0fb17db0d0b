namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Виды побочных эффектов метода, которые помечает <see cref="SideEffectsAttribute"/>.
/// </summary>
public enum SideEffects
{
    /// <summary>
    /// Метод меняет состояние, переданное ему или хранимое объектом.
    /// </summary>
    StateChange,

    /// <summary>
    /// Метод без побочных эффектов: его результат зависит только от аргументов.
    /// </summary>
    ReferentialTransparency,

    /// <summary>
    /// Метод только пишет диагностику (журнал, отладочные сообщения).
    /// </summary>
    DebugCodeExecution
}

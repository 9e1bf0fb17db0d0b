using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Точка подключения элемента дерева.
/// </summary>
public interface IConnectionPoint
{
    /// <summary>
    /// Возвращает вид точки: точка оборудования с тегом или точка врезки в поверхность.
    /// </summary>
    ConnectionPointKind Kind { get; }

    /// <summary>
    /// Возвращает положение точки.
    /// </summary>
    Position3D Position { get; }
}

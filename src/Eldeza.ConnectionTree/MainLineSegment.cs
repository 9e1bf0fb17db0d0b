using Eldeza.HVAC.ValueObjects;
using System.Collections.Immutable;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Сегмент для формирования главной линии дерева системы.
/// </summary>
internal sealed class MainLineSegment
{
    /// <summary>
    /// Конструирует сегмент для формирования главной линии дерева системы.
    /// </summary>
    /// <param name="directedItems">
    /// Список дерева, в ориентации в котором их проходит самый длинный поток до корня.
    /// </param>
    /// <param name="childPointPair">Двойка из элемента дерева и его родительской точки подключения и направления.</param>
    /// <param name="length">Пройденная длина.</param>
    internal MainLineSegment(
        ImmutableArray<DirectedConnectionTreeItem> directedItems,
        TreeItemPointPair childPointPair,
        Distance length)
    {
        // DirectedItems is a struct and is not checked; a default array would throw on Add in the
        // finder.
        Guard.ThrowIf.Argument.IsNull(childPointPair);
        DirectedItems = directedItems;
        ChildPointPair = childPointPair;
        // Length covers every item in DirectedItems, up to the point where ChildPointPair enters.
        Length = length;
    }

    /// <summary>
    /// Возвращает список дерева, в ориентации в котором их проходит самый длинный поток до корня.
    /// </summary>
    internal ImmutableArray<DirectedConnectionTreeItem> DirectedItems { get; }

    /// <summary>
    /// Возвращает двойка из элемента дерева и его родительской точки подключения и направления.
    /// </summary>
    internal TreeItemPointPair ChildPointPair { get; }

    /// <summary>
    /// Возвращает пройденную длину.
    /// </summary>
    internal Distance Length { get; }
}

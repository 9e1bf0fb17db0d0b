namespace Eldeza.ConnectionTree;

/// <summary>
/// Пара из элемента дерева и точки подключения.
/// </summary>
public sealed class TreeItemPointPair
{
    /// <summary>
    /// Конструирует пару из элемента дерева подключений и точки элемента.
    /// </summary>
    /// <param name="treeItem">Соответствующий элемент дерева.</param>
    /// <param name="connectionPoint">Точка подключения соответствующего элемента.</param>
    internal TreeItemPointPair(ConnectionTreeItem treeItem, IConnectionPoint connectionPoint)
    {
        // The internal item type is stored and exposed both as itself for the algorithm and as the
        // interface for callers.
        Guard.ThrowIf.Argument.IsNull(treeItem);
        Guard.ThrowIf.Argument.IsNull(connectionPoint);
        InternalTreeItem = treeItem;
        // ConnectionPoint is a point of TreeItem, the one it uses to connect to its parent.
        ConnectionPoint = connectionPoint;
    }

    /// <summary>
    /// Возвращает элемент дерева подключения в неподогнанном виде.
    /// </summary>
    /// <remarks>Метод применяется для решения внутренних задач алгоритма.</remarks>
    internal ConnectionTreeItem InternalTreeItem { get; }

    /// <summary>
    /// Возвращает элемент дерева подключений.
    /// </summary>
    public IConnectionTreeItem TreeItem => InternalTreeItem;

    /// <summary>
    /// Возвращает точку подключения для элемента дерева подключения.
    /// </summary>
    public IConnectionPoint ConnectionPoint { get; }
}

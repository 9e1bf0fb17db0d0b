namespace Eldeza.ConnectionTree;

/// <summary>
/// Результат построения дерева подключений от корня.
/// </summary>
public enum BuildingTreeStatus
{
    /// <summary>
    /// Дерево построено.
    /// </summary>
    Ok,

    /// <summary>
    /// В дереве несколько корней.
    /// </summary>
    MultipleRootsInTree,

    /// <summary>
    /// В одной точке подключены несколько элементов с несколькими точками.
    /// </summary>
    ConnectionProblemInTree,

    /// <summary>
    /// В дереве цикл.
    /// </summary>
    CycleInTree
}

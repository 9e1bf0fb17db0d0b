using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Поиск главной линии (максимальной по длине) в дереве подключения.
/// </summary>
public interface IMainLineFinder
{
    /// <summary>
    /// Идентифицирует узлы системы участвующие в главной линии.
    /// </summary>
    /// <param name="root">Корень дерева.</param>
    /// <param name="rootChildrenSelector">Необязательный фильтр детей корня.</param>
    /// <returns>Узлы находящиеся на главной линии.</returns>
    IReadOnlyList<DirectedConnectionTreeItem> FindMainLineByLength(
        IConnectionTreeItem root,
        Predicate<ProductInstanceId>? rootChildrenSelector = null);
}

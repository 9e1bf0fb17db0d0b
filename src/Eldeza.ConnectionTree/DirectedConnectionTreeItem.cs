using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Элемент дерева, который задан в ориентации в которой его проходит длиннейший путь к корню.
/// </summary>
/// <param name="ConnectionTreeItem">Элемент дерева подключений.</param>
/// <param name="StartPoint">Начальная точка входа в элемент подключения.</param>
/// <param name="EndPoint">Конечная точка выхода из эелемента подключения.</param>
public sealed record DirectedConnectionTreeItem(
    IConnectionTreeItem ConnectionTreeItem,
    ConnectionPointKind StartPoint,
    ConnectionPointKind EndPoint);

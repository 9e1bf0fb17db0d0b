using BuildingParts = Eldeza.ModelsRepository.PredefinedFamilies;
using DataProvider = Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Элемент дерева подключений.
/// </summary>
public interface IConnectionTreeItem : IEquatable<IConnectionTreeItem>
{
    /// <summary>
    /// Возвращает идентификатор экземпляра элемента.
    /// </summary>
    DataProvider.ProductInstanceId InstanceId { get; }

    /// <summary>
    /// Возвращает фасад семейства элемента.
    /// </summary>
    BuildingParts.IPredefinedFamilyFacade FamilyFacade { get; }

    /// <summary>
    /// Возвращает точки подключения элемента.
    /// </summary>
    IReadOnlyList<IConnectionPoint> ConnectionPoints { get; }

    /// <summary>
    /// Возвращает родителя с точкой подключения этого элемента к нему; null у корня.
    /// </summary>
    TreeItemPointPair? Parent { get; }

    /// <summary>
    /// Возвращает детей по точкам этого элемента, к которым они подключены.
    /// </summary>
    IReadOnlyDictionary<IConnectionPoint, TreeItemPointPair> Children { get; }
}

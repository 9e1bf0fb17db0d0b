using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Упорядочение групп копирования.
/// </summary>
internal static class CopyGroupOrder
{

    /// <summary>
    /// Сортирует группы копирования по пути конструкции из модели; при равных путях — по имени продукта.
    /// Группы без пути (см. <see cref="ConstructionCloneMappingGroup.TryGetSourceConstructionPath"/>) следуют
    /// за группами с путём и упорядочиваются по имени первого изделия (<see cref="DisplayNameComparer"/>).
    /// </summary>
    public static ConstructionCloneMappingGroup[] SortMappingGroups(ConstantList<ConstructionCloneMappingGroup> mappingGroups)
    {
        // A default ConstantList struct is rejected here before Count or the indexer are read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(mappingGroups.IsValid, nameof(mappingGroups));

        // The groups are copied into a new array so that sorting never reorders the caller's list.
        var sortedGroups = new ConstructionCloneMappingGroup[mappingGroups.Count];
        for (var index = 0; index < sortedGroups.Length; index++)
            sortedGroups[index] = mappingGroups[index];

        // Array.Sort is not stable, so groups that compare equal may come out in any order.
        Array.Sort(sortedGroups, (left, right) => CompareMappingGroups(left, right));
        return sortedGroups;
    }

    private static int CompareMappingGroups(ConstructionCloneMappingGroup left, ConstructionCloneMappingGroup right)
    {
        var leftPathDefined = left.TryGetSourceConstructionPath(out var leftPath);
        var rightPathDefined = right.TryGetSourceConstructionPath(out var rightPath);

        if (leftPathDefined)
        {
            if (!rightPathDefined) return -1;   // Группа с путём предшествует группе без него.

            // Groups are compared by construction path first; the product name only breaks ties
            // between equal paths.
            var comparison = ConstructionPath.Comparer.Compare(leftPath, rightPath);
            if (comparison == 0) return DisplayNameComparer.Instance.Compare(left.ProductName, right.ProductName);
            return comparison;
        }

        if (rightPathDefined) return 1;         // Группа без пути следует за группой с путём.

        // This assumes every group holds at least one item; a group with an empty Instances list
        // would throw here.
        return DisplayNameComparer.Instance.Compare(left.Instances[0].Name, right.Instances[0].Name);
    }

}

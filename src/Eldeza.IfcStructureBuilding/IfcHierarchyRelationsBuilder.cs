using Eldeza.CollectionsObjectPools;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.DataProvider;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Строитель иерархических связей по данным предварительного анализа компонентов <see cref="IfcObjectInfoBuilder"/>
/// </summary>
internal static class IfcHierarchyRelationsBuilder
{
    /// <summary>
    /// Строит карту принадлежности экземпляров к уровням 
    /// </summary>
    /// <param name="components">Компоненты объектов Ifc</param>
    /// <param name="decomposesRelations">Карта вложенности объектов</param>
    /// <param name="containedInRelations">Карта назначения экземпляров структурным элементам</param>
    /// <param name="fillsOrVoidsRelations">Карта вставки элементов в проёмы</param>
    /// <returns>Карта экземпляр-уровень, где ключ - уникальный идентификатор экземпляра, а значение - уникальный идентификатор родительского уровня</returns>
    public static ConstantDictionary<IfcGuid, IfcGuid> BuildInstanceInLevelRelations(
        ReadOnlyList<IfcComponentInfo> components,
        IReadOnlyDictionary<int, int> decomposesRelations,
        IReadOnlyDictionary<int, int> containedInRelations,
        IReadOnlyDictionary<int, int> fillsOrVoidsRelations)
    {
        // A default ReadOnlyList is rejected; an empty but initialized list passes and yields an
        // empty map.
        Guard.ThrowIf.Argument.IsStructNotInitialized(components.IsValid);
        Guard.ThrowIf.Argument.IsNull(decomposesRelations);
        Guard.ThrowIf.Argument.IsNull(containedInRelations);
        Guard.ThrowIf.Argument.IsNull(fillsOrVoidsRelations);
        
        // Parent maps are tried in this order for every step: spatial containment first, then
        // decomposition, then opening fills, so an element placed directly in a storey resolves
        // through that link before its aggregate parent.
        return BuildContainmentRelations(components, BuildingElementsFilter, LevelsFilter,
            new IReadOnlyDictionary<int, int>[] { containedInRelations, decomposesRelations, fillsOrVoidsRelations });
        
        /// <summary>
        /// Фильтр объектов здания
        /// </summary>
        /// <param name="instance">Информация об исходном экземпляре</param>
        /// <returns>true, если объект подходит под условия, иначе false</returns>
        static bool BuildingElementsFilter(IfcInstanceInfo instance) => instance.HierarchyRole != IfcHierarchyRole.Level;
        
        /// <summary>
        /// Фильтр объектов уровней
        /// </summary>
        /// <param name="instance">Информация об исходном экземпляре</param>
        /// <returns>true, если объект подходит под условия, иначе false</returns>
        static bool LevelsFilter(IfcInstanceInfo instance) => instance.HierarchyRole == IfcHierarchyRole.Level;
    }
    
    /// <summary>
    /// Строит карту принадлежности уровней к зданиям 
    /// </summary>
    /// <param name="components">Компоненты объектов Ifc</param>
    /// <param name="decomposesRelations">Карта вложенности объектов</param>
    /// <param name="containedInRelations">Карта назначения экземпляров структурным элементам</param>
    /// <returns>Карта уровень-здание, где ключ - уникальный идентификатор уровня, а значение - уникальный идентификатор родительского здания</returns>
    public static ConstantDictionary<IfcGuid, IfcGuid> BuildLevelInBuildingRelations(
        ReadOnlyList<IfcComponentInfo> components, 
        IReadOnlyDictionary<int, int> decomposesRelations,
        IReadOnlyDictionary<int, int> containedInRelations)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(components.IsValid);
        Guard.ThrowIf.Argument.IsNull(decomposesRelations);
        Guard.ThrowIf.Argument.IsNull(containedInRelations);
        
        // Opening fills are not followed for storeys, so only containment and decomposition can
        // lead from a storey to a building.
        return BuildContainmentRelations(components, LevelsFilter, BuildingElementsFilter, 
            new IReadOnlyDictionary<int, int>[] { containedInRelations, decomposesRelations });
        
        /// <summary>
        /// Фильтр объектов здания
        /// </summary>
        /// <param name="instance">Информация об исходном экземпляре</param>
        /// <returns>true, если объект подходит под условия, иначе false</returns>
        static bool BuildingElementsFilter(IfcInstanceInfo instance) => instance.HierarchyRole == IfcHierarchyRole.Building;
        
        /// <summary>
        /// Фильтр объектов уровней
        /// </summary>
        /// <param name="instance">Информация об исходном экземпляре</param>
        /// <returns>true, если объект подходит под условия, иначе false</returns>
        static bool LevelsFilter(IfcInstanceInfo instance) => instance.HierarchyRole == IfcHierarchyRole.Level;
    }
    
    /// <summary>
    /// Строит карту принадлежности компонентов к родителям (контейнерам)
    /// </summary>
    /// <param name="components">Компоненты объектов Ifc</param>
    /// <param name="isContained">Предикат для проверки компонента, который является содержимым (инстанс уровня или здания, или объект, вставленный в проём)</param>
    /// <param name="isContainer">Предикат для проверки компонента, который является контейнером</param>
    /// <param name="parentIndexMapsByPriority">Приоритеты поиска родительского контейнера</param>
    /// <returns>Карта контейнмента, где ключ - уникальный идентификатор компонента, а значение - родительский компонент</returns>
    private static ConstantDictionary<IfcGuid, IfcGuid> BuildContainmentRelations(
        ReadOnlyList<IfcComponentInfo> components,
        Func<IfcInstanceInfo, bool> isContained,
        Func<IfcInstanceInfo, bool> isContainer,
        ReadOnlyList<IReadOnlyDictionary<int, int>> parentIndexMapsByPriority)
    {
        // One pass collects every container by original index and counts the contained instances,
        // so the result builder can be sized exactly.
        var (containerGuidsByOriginalIndex, containedInstancesCount) = CollectContainersAndCountContained(components, isContained, isContainer);
        
        // With no containers or nothing to place, no walk can succeed, so the second pass is
        // skipped entirely.
        if (containerGuidsByOriginalIndex.Count == 0 || containedInstancesCount == 0)
        {
            return ConstantDictionary<IfcGuid, IfcGuid>.Empty;
        }

        return FindNearestContainerGuids(components, isContained, containedInstancesCount,
            parentIndexMapsByPriority, containerGuidsByOriginalIndex);
    }
    
    /// <summary>
    /// Собирает кандидатов в родители и количество вложенных объектов
    /// </summary>
    /// <param name="components">Компоненты объектов Ifc</param>
    /// <param name="isContained">Предикат для проверки компонента, который является содержимым (инстанс уровня или здания, или объект, вставленный в проём)</param>
    /// <param name="isContainer">Предикат для проверки компонента, который является контейнером</param>
    /// <returns>Кандидаты в родители и количество вложенных объектов</returns>
    private static ContainmentCandidates CollectContainersAndCountContained(
        ReadOnlyList<IfcComponentInfo> components,
        Func<IfcInstanceInfo, bool> isContained,
        Func<IfcInstanceInfo, bool> isContainer)
    {
        Dictionary<int, IfcGuid> containerGuidsByOriginalIndex = new();
        var containedInstancesCount = 0;

        foreach (var component in components)
        {
            foreach (var instance in component.Instances)
            {
                // The container check runs first, so an instance matching both predicates is
                // treated only as a container and never gets an entry of its own.
                if (isContainer(instance))
                {
                    // Add throws on a duplicate original index, so two container instances sharing
                    // one index stop the build.
                    containerGuidsByOriginalIndex.Add(instance.OriginalIndex, instance.IfcGlobalId);
                }
                else if (isContained(instance))
                {
                    containedInstancesCount++;
                }
            }
        }

        return new ContainmentCandidates(containerGuidsByOriginalIndex, containedInstancesCount);
    }
    
    /// <summary>
    /// Находит ближайшего родительского контейнера для инстанса
    /// </summary>
    /// <param name="components">Компоненты объектов Ifc</param>
    /// <param name="isContained">Предикат для проверки компонента, который является содержимым (инстанс уровня или здания, или объект, вставленный в проём)</param>
    /// <param name="containedInstancesCount">Количество вложенных объектов</param>
    /// <param name="parentIndexMapsByPriority">Приоритеты поиска родительского контейнера</param>
    /// <param name="containerGuidsByOriginalIndex">Карта родителей</param>
    /// <returns>Карта контейнмента, где ключ - уникальный идентификатор компонента, а значение - родительский компонент</returns>
    private static ConstantDictionary<IfcGuid, IfcGuid> FindNearestContainerGuids(
        ReadOnlyList<IfcComponentInfo> components,
        Func<IfcInstanceInfo, bool> isContained,
        int containedInstancesCount,
        ReadOnlyList<IReadOnlyDictionary<int, int>> parentIndexMapsByPriority,
        ReadOnlyDictionary<int, IfcGuid> containerGuidsByOriginalIndex)
    {
        // One pooled set is reused for every walk and cleared at its start; the handler returns it
        // to the pool when the method exits.
        using var handler = HashSetPool<int>.Instance.GetHandler(out var visitedIndices);
        
        // The capacity is an upper bound, because contained instances whose walk finds no
        // container are left out of the map.
        var containerGuids = ConstantDictionary.CreateBuilder<IfcGuid, IfcGuid>(containedInstancesCount);
        
        foreach (var component in components)
        {
            foreach (var instance in component.Instances)
            {
                if (!isContained(instance))
                {
                    continue;
                }
        
                if (TryFindNearestContainerGuid(instance.OriginalIndex, parentIndexMapsByPriority,
                        containerGuidsByOriginalIndex, visitedIndices, out var containerGuid))
                {
                    // Add on the builder fails if two contained instances share one global id.
                    containerGuids.Add(instance.IfcGlobalId, containerGuid);
                }
            }
        }
            
        return containerGuids.MoveToConstant();
    }

    /// <summary>
    /// Поиск ближайшего предка, который был помещён в словарь containerGuidsByOriginalIndex 
    /// </summary>
    /// <param name="containedOriginalIndex">Идентификатор проверяемого объекта</param>
    /// <param name="parentIndexMapsByPriority">Карта родительских объектов</param>
    /// <param name="containerGuidsByOriginalIndex">Карта искомых объектов</param>
    /// <param name="visitedIndices">Объекты поиска</param>
    /// <param name="containerGuid">Глобальный идентификатор предка</param>
    /// <returns>true, если предок сыскался, иначе false</returns>
    private static bool TryFindNearestContainerGuid(int containedOriginalIndex,
        ReadOnlyList<IReadOnlyDictionary<int, int>> parentIndexMapsByPriority,
        ReadOnlyDictionary<int, IfcGuid> containerGuidsByOriginalIndex, HashSet<int> visitedIndices,
        out IfcGuid containerGuid)
    {
        visitedIndices.Clear();
        // The starting index is marked visited so a relation cycle leading back to it ends the
        // walk instead of looping.
        visitedIndices.Add(containedOriginalIndex);

        var containedIndex = containedOriginalIndex;
        // The loop always ends: each step adds a new index to the visited set, and the number of
        // distinct indices in the maps is finite.
        while (true)
        {
            if (!TryStepToUnvisitedParent(containedIndex, parentIndexMapsByPriority, visitedIndices, out var parentIndex))
            {
                break;
            }
                

            // The first container met on the way up is returned, so a nearer container hides any
            // container above it.
            if (containerGuidsByOriginalIndex.TryGetValue(parentIndex, out containerGuid))
            {
                return true;
            }

            // A parent that is not a container becomes the next child, for example element 5 to
            // assembly 9 to storey 3, giving storey 3 for element 5.
            containedIndex = parentIndex;
        }

        containerGuid = default;
        return false;
    }

    /// <summary>
    /// Шагает на непосещённого предка
    /// </summary>
    /// <param name="childIndex">Идентификатор потомка</param>
    /// <param name="parentIndexMapsByPriority">Карты поиска родителя по уровням приоритетов</param>
    /// <param name="visitedIndices">Идентификаторы посещённых предков</param>
    /// <param name="parentIndex">Идентификатор родителя</param>
    /// <returns>true, если родитель найден, иначе false</returns>
    private static bool TryStepToUnvisitedParent(int childIndex,
        ReadOnlyList<IReadOnlyDictionary<int, int>> parentIndexMapsByPriority, HashSet<int> visitedIndices,
        out int parentIndex)
    {
        foreach (var parentMap in parentIndexMapsByPriority)
        {
            // A parent already visited does not end the step; the next map in priority order is
            // tried instead, so a cycle in one map can be bypassed through another.
            if (parentMap.TryGetValue(childIndex, out parentIndex) && 
                visitedIndices.Add(parentIndex))
            {
                return true;
            }
        }
            
        parentIndex = default;
        return false;
    }

    /// <summary>
    /// Информация о кандидатах в родители и количество вложенных объектов
    /// </summary>
    /// <param name="ContainerGuidsByOriginalIndex">Кандидаты в родители</param>
    /// <param name="ContainedInstancesCount">Количество вложенных объектов</param>
    private readonly record struct ContainmentCandidates(
        Dictionary<int, IfcGuid> ContainerGuidsByOriginalIndex,
        int ContainedInstancesCount);
}

/*
 * Computes, for each component of ventilation connection trees, its air flow, whether that flow
 * was supplied by the caller, the air speed and, for linear equipment, the minimum cross-section
 * at the system's maximum speed. Calculate first fills a single flow dictionary for all trees by
 * summing children's flows bottom-up, leaving supplied values untouched. It then walks each tree
 * whose root is system entry equipment. Each walk splits the tree into a main line chosen by
 * _mainLineFinder and side branches kept on a stack, groups main-line items into runs of equal
 * speed, and yields one result per item.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Ventilation.Reactors;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AerodynamicCalculator : IAerodynamicCalculator
{
    /// <summary>
    /// Turns an area and a flow into a speed, and a speed and a flow into a minimum area.
    /// </summary>
    private readonly IAirParametersCalculator _airParametersCalculator;
    /// <summary>
    /// Picks the main line of a subtree by length; each side branch off it is walked in turn the
    /// same way.
    /// </summary>
    private readonly IMainLineFinder _mainLineFinder;
    public AerodynamicCalculator(IAirParametersCalculator airParametersCalculator, IMainLineFinder mainLineFinder)
    {
        Guard.ThrowIf.Argument.IsNull(mainLineFinder);
        Guard.ThrowIf.Argument.IsNull(airParametersCalculator);
        _airParametersCalculator = airParametersCalculator;
        _mainLineFinder = mainLineFinder;
    }
    /// <summary>
    /// Results from all roots go into one dictionary keyed by component instance; roots that are
    /// not system entry equipment add nothing.
    /// </summary>
    public ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> Calculate(ReadOnlyList<IConnectionTreeItem>
        roots, IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas,
        IEnumerable<IdentifiedAirConsumption> editableAirConsumptions)
    {
        Guard.ThrowIf.Argument.IsNull(areas);
        Guard.ThrowIf.Argument.IsNull(editableAirConsumptions);
        Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid);
        var builder = ConstantDictionary.CreateBuilder<ProductInstanceId, AerodynamicCalculationResult>();
        // Supplied flows are marked editable so they pass through to IsAirConsumptionEditable;
        // ToDictionary throws if two supplied flows share an Id.
        Dictionary<ProductInstanceId, MarkedAirConsumption> allAirConsumptions = CalculateAirConsumptions(
            roots, editableAirConsumptions.ToDictionary(c => c.Id, c => new MarkedAirConsumption(c.AirConsumption, true)));
        foreach (IConnectionTreeItem root in roots)
        {
            IEnumerable<KeyValuePair<ProductInstanceId, AerodynamicCalculationResult>> aerodynamicParameters =
                CalculateAerodynamicParametersInTree(root, allAirConsumptions, areas);
            builder.AddRange(aerodynamicParameters);
        }
        return builder.MoveToConstant();
    }
    /// <summary>
    /// Вычисляет скорости в компонентах системы
    /// </summary>
    /// <param name="root">Корень дерева компонента</param>
    /// <param name="allAirConsumptions">Все расходы воздуха в элементах</param>
    /// <param name="areas">Сечения на пересечении точек коннекта компонентов и точек коннекта сети, на которое надо присоединиться</param>
    /// <returns>Перечисление пар компонента-скорость</returns>
    private IEnumerable<KeyValuePair<ProductInstanceId, AerodynamicCalculationResult>> CalculateAerodynamicParametersInTree(
        IConnectionTreeItem root, IReadOnlyDictionary<ProductInstanceId, MarkedAirConsumption> allAirConsumptions,
        IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas)
    {
        // Only a system entry component gives the maximum speed and system type used below, so any
        // other root yields no results.
        if (root.FamilyFacade is not ISystemEnterVentilationEquipment systemEnterVentilationEquipment)
            yield break;
        Speed maxSpeed = systemEnterVentilationEquipment.MaxSpeed;
        VentilationSystemType systemType = systemEnterVentilationEquipment.SystemType;
        Stack<(IConnectionTreeItem TreeRoot, DirectedConnectionTreeItem DirectedRoot)> branches =
            new();
        // The root has no incoming direction, so its directed part is left null; the loop never
        // reads it.
        branches.Push((root, null!));
        // The inner iterator pushes a main line's side branches while it is being enumerated, so
        // all of them are on the stack before the next Pop; branches are therefore handled
        // depth-first, last pushed first.
        while (branches.Any())
        {
            var (currentRoot, directedCurrentRoot) = branches.Pop();
            IReadOnlyList<DirectedConnectionTreeItem> mainLine = _mainLineFinder.FindMainLineByLength(currentRoot);
            IEnumerable<KeyValuePair<ProductInstanceId, AerodynamicCalculationResult>> aerodynamicParameters =
                CalculateAerodynamicParametersInMainLine(mainLine, allAirConsumptions, areas,
                    branches, systemType, maxSpeed);
            foreach (KeyValuePair<ProductInstanceId, AerodynamicCalculationResult> pair in aerodynamicParameters)
            {
                yield return pair;
            }
        }
    }
    /// <summary>
    /// Вычисляет скорости в компонентах системы
    /// </summary>
    /// <param name="mainLine">Магистральная линия</param>
    /// <param name="allAirConsumptions">Все расходы воздуха в элементах</param>
    /// <param name="areas">Сечения на пересечении точек коннекта компонентов и точек коннекта сети, на которое надо присоединиться</param>
    /// <param name="branches">Еще не обработанные ответвления</param>
    /// <param name="systemType">Тип системы</param>
    /// <param name="maxSpeed">Максимальная скорость в воздуховоде</param>
    /// <returns>Перечисление пар компонента-скорость</returns>
    private IEnumerable<KeyValuePair<ProductInstanceId, AerodynamicCalculationResult>> CalculateAerodynamicParametersInMainLine(
        IReadOnlyList<DirectedConnectionTreeItem> mainLine, IReadOnlyDictionary<ProductInstanceId, MarkedAirConsumption> allAirConsumptions, 
        IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas, 
        Stack<(IConnectionTreeItem TreeRoot, DirectedConnectionTreeItem DirectedRoot)> branches, VentilationSystemType systemType, Speed maxSpeed)
    {
        // Used to tell a side branch from the next main-line item among a component's children.
        HashSet<IConnectionTreeItem> mainLineSet = new(mainLine.Select(ml => ml.ConnectionTreeItem));
        IReadOnlyList<MainLineSegment> segments = SplitSegmentBySameVelocity(mainLine, systemType, allAirConsumptions, areas);
        foreach (MainLineSegment segment in segments)
        {
            foreach (DirectedConnectionTreeItem item in segment.SegmentItems)
            {
                // Segments come from the reversed main line, so results are yielded from the far
                // end of the main line back towards its start.
                ProductInstanceId instanceId = item.ConnectionTreeItem.InstanceId!;
                yield return new KeyValuePair<ProductInstanceId, AerodynamicCalculationResult>(
                    instanceId, new AerodynamicCalculationResult(allAirConsumptions[instanceId].Value, allAirConsumptions[instanceId].IsEditable,
                    segment.Speed, CalculateMinimumAllowableCrossSectionalArea(item, maxSpeed, allAirConsumptions)));
                foreach (KeyValuePair<IConnectionPoint, TreeItemPointPair> child in item.ConnectionTreeItem.Children)
                {
                    if (mainLineSet.Contains(child.Value.TreeItem))
                        continue;
                    // The branch keeps this item's direction data, but EndPoint becomes the kind
                    // of the point the branch leaves from.
                    DirectedConnectionTreeItem directedStartIem = item with { EndPoint = child.Key.Kind };
                    branches.Push((child.Value.TreeItem, directedStartIem));
                }
            }
        }
    }
    /// <summary>
    /// Вычисляет расход воздуха в компонентах
    /// </summary>
    /// <param name="roots">Корни деревьев</param>
    /// <param name="airConsumptions">Расходы воздуха для некоторых компонентов</param>
    /// <returns>Словарь расходов воздуха во всех компонентах</returns>
    private static Dictionary<ProductInstanceId, MarkedAirConsumption> CalculateAirConsumptions(ReadOnlyList<IConnectionTreeItem> roots,
        Dictionary<ProductInstanceId, MarkedAirConsumption> airConsumptions)
    {
        foreach (IConnectionTreeItem root in roots)
        {
            HashSet<IConnectionTreeItem> forbiddenComponents = new();
            Stack<IConnectionTreeItem> subTree = new();
            // Each root gets its own stack and visited set, so pushing before the type check
            // leaves nothing behind for the next root.
            subTree.Push(root);
            if (root.FamilyFacade is not ISystemEnterVentilationEquipment)
                continue;
            while (subTree.Any())
            {
                IConnectionTreeItem currentItem = subTree.Peek();
                // Post-order walk: on the first visit an item's children are pushed and the item
                // stays on the stack, and on the second visit (or at once for a leaf) its flow is
                // computed after all its children's. The visited set makes sure an item is
                // expanded only once.
                if (forbiddenComponents.Add(currentItem) && currentItem.Children.Any())
                {
                    foreach (KeyValuePair<IConnectionPoint, TreeItemPointPair> child in currentItem.Children)
                    {
                        subTree.Push(child.Value.TreeItem);
                    }
                    continue;
                }
                // Supplied flows are kept as they are and are not replaced by the sum of the
                // children below them.
                if (!airConsumptions.ContainsKey(currentItem.InstanceId))
                {
                    CalculateAirConsumption(currentItem, airConsumptions);
                }
                subTree.Pop();
            }
        }
        // The same dictionary that was passed in is returned, now extended with the derived
        // entries.
        return airConsumptions;
    }

    /// <summary>
    /// Разбивает участки магистрали с одинаковой скоростью на группу сегментов
    /// </summary>
    /// <param name="mainLine">Магистраль</param>
    /// <param name="systemType">Тип системы</param>
    /// <param name="allAirConsumptions">Расходы воздуха в компонентах системы</param>
    /// <param name="areas">Сечения на пересечении точек коннекта компонентов и точек коннекта сети, на которое надо присоединиться</param>
    /// <returns>Сегменты магистрали</returns>
    private IReadOnlyList<MainLineSegment> SplitSegmentBySameVelocity(IReadOnlyList<DirectedConnectionTreeItem> mainLine,
        VentilationSystemType systemType, IReadOnlyDictionary<ProductInstanceId, MarkedAirConsumption> allAirConsumptions, 
        IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas)
    {
        List<MainLineSegment> segments = new();
        List<DirectedConnectionTreeItem> segment = new();
        // Null until the first item with a known speed. Leading items with no speed join that
        // first segment, and later items with no speed join whichever segment is open.
        Speed? currentVelocity = null;
        // Example: items with speeds 5, 5, null, 7 (in reverse order) give segments [5, 5, null]
        // at 5 and [7] at 7.
        foreach (DirectedConnectionTreeItem directedTreeItem in mainLine.Reverse())
        {
            Speed? speed = CalculateSpeed(directedTreeItem, areas, allAirConsumptions, systemType);
            if (currentVelocity == null)
            {
                currentVelocity = speed;
            }
            else if (speed is not null && !currentVelocity.Value.Equals(speed.Value, Speed.Epsilon))
            {
                segments.Add(new MainLineSegment(segment, currentVelocity.Value));
                currentVelocity = speed;
                segment = new List<DirectedConnectionTreeItem>();
            }
            segment.Add(directedTreeItem);
        }
        // The last open segment is always added. If no item had a speed, the whole line is one
        // segment at zero, and an empty main line gives one empty segment at zero.
        segments.Add(new MainLineSegment(segment, currentVelocity ?? Speed.Zero));
        return segments;
    }
    /// <summary>
    /// Вычисляет расход воздуха компонента
    /// </summary>
    /// <param name="currentItem">Компонент</param>
    /// <param name="airConsumptions">Расход воздуха в остальных компонентах</param>
    private static void CalculateAirConsumption(IConnectionTreeItem currentItem, Dictionary<ProductInstanceId, MarkedAirConsumption> airConsumptions)
    {
        // A leaf with no supplied value gets zero, and a child with no entry adds nothing.
        // Example: children at 100 and 200 give 300, marked not editable.
        VolumetricFlow airConsumption = VolumetricFlow.Zero;
        foreach (KeyValuePair<IConnectionPoint, TreeItemPointPair> child in currentItem.Children)
        {
            ProductInstanceId instanceId = child.Value.TreeItem.InstanceId!;
            if (airConsumptions.TryGetValue(instanceId, out MarkedAirConsumption? childAirConsumption))
            {
                airConsumption += childAirConsumption.Value;
            }
        }
        // Add would throw on an existing key; the caller calls this only when the item has no
        // entry yet.
        airConsumptions.Add(currentItem.InstanceId!, new MarkedAirConsumption(airConsumption, false));
    }
    private Speed? CalculateSpeed(DirectedConnectionTreeItem directedTreeItem, IReadOnlyDictionary<ProductInstanceId,
        IReadOnlyDictionary<ConnectionPointTag, Area>> areas, IReadOnlyDictionary<ProductInstanceId, MarkedAirConsumption> airConsumptions,
        VentilationSystemType systemType)
    {
        ConnectionPointKind endPoint;
        // For two-point components the side read depends on the system type: StartPoint for
        // supply, EndPoint otherwise. Components with any other point count always use StartPoint.
        if (directedTreeItem.ConnectionTreeItem.ConnectionPoints.Count == 2)
        {
            endPoint = systemType == VentilationSystemType.Supply ? directedTreeItem.StartPoint : directedTreeItem.EndPoint;
        }
        else
        {
            endPoint = directedTreeItem.StartPoint;
        }
        // Speed is unknown, and null is returned, when the chosen point has no tag, the component
        // has no flow, or no area is given for that component and tag.
        if (!endPoint.TryGetTag(out ConnectionPointTag connectionPointTag)
            || !airConsumptions.TryGetValue(directedTreeItem.ConnectionTreeItem.InstanceId!, out MarkedAirConsumption? measuredValue)
            || !areas.TryGetValue(directedTreeItem.ConnectionTreeItem.InstanceId!, out IReadOnlyDictionary<ConnectionPointTag, Area>? area)
            || !area.TryGetValue(connectionPointTag, out Area areaValue))
            return null;
        return _airParametersCalculator.CalculateSpeed(areaValue, measuredValue.Value);
    }
    private Area? CalculateMinimumAllowableCrossSectionalArea(DirectedConnectionTreeItem item, Speed maxSpeed, IReadOnlyDictionary<ProductInstanceId, MarkedAirConsumption> airConsumptions)
    {
        // The minimum cross-section applies only to linear equipment; other components get null.
        if (item.ConnectionTreeItem.FamilyFacade is not ILinearVentilationEquipment)
            return null;
        if (!airConsumptions.TryGetValue(item.ConnectionTreeItem.InstanceId!, out MarkedAirConsumption? measuredValue))
            return null;
        // The area is the one that would carry this flow at the system's maximum speed. The bool
        // result is not used, and whatever minArea holds is returned.
        _airParametersCalculator.TryCalculateArea(maxSpeed, measuredValue.Value, out Area? minArea);
        return minArea;
    }
    /// <summary>
    /// Value is the flow in a component; IsEditable is true only for flows supplied by the caller
    /// and false for sums derived from children.
    /// </summary>
    private sealed record MarkedAirConsumption(VolumetricFlow Value, bool IsEditable);
}

using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Ventilation.Reactors;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class TreeNodesPressureLossCalculator : ITreeNodesPressureLossCalculator
{
    /// <summary>
    /// Calculators looked up by the family facade type each one reports in FamilyFacadeType, built
    /// once at construction.
    /// </summary>
    private readonly ConstantDictionary<Type, IPressureLossCalculator> _pressureLossCalculators;
    private readonly IAirParametersCalculator _airParametersCalculator;

    public TreeNodesPressureLossCalculator(
        IReadOnlyList<IPressureLossCalculator> pressureLossCalculators,
        IAirParametersCalculator airParametersCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(pressureLossCalculators);
        Guard.ThrowIf.Argument.IsNull(airParametersCalculator);

        _pressureLossCalculators = pressureLossCalculators.ToConstantDictionary(c => c.FamilyFacadeType);
        _airParametersCalculator = airParametersCalculator;
    }

    /// <summary>
    /// Walks the tree from a system-enter root depth-first, computing one pressure loss per
    /// directed pass of air through an element, from its entry point to its exit point. Returns the
    /// root, the distinct elements in first-visit order, a map from an element id and its next
    /// element id to the pass, and the loss for every pass.
    /// </summary>
    public PressureLossCalculatedData
        Calculate(IConnectionTreeItem root, ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters)
    {
        Guard.ThrowIf.Argument.IsNull(root);
        // The parameters dictionary is a struct; a default, uninitialized value is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);

        // The root's air temperature and system type apply to every element in the tree, so a root
        // that is not system-enter equipment stops the calculation with InvalidOperationException.
        var systemEnterEquipment = root.FamilyFacade as ISystemEnterVentilationEquipment;
        if (systemEnterEquipment == null)
        {
            throw new InvalidOperationException("Tree root must be a system enter!");
        }

        var airTemperature = systemEnterEquipment.AirTemperature;
        var systemType = systemEnterEquipment.SystemType;

        // Single requires the root to have exactly one connection point and throws otherwise.
        var rootConnectionPoint = root.ConnectionPoints.Single();

        if (root.Children.Count == 0) // only a system enter element in a physical system
        {
            // With nothing attached, the root is both entered and left by its one point, and the
            // map key has no next element.
            var targetItem = new DirectedConnectionTreeItem(root, rootConnectionPoint.Kind, rootConnectionPoint.Kind);
            var itemPair = new ItemWithChildIds(root.InstanceId, null);
            var rootCalculator = GetPressureLossCalculator(root);
            var rootPressureLoss = CalculatePressureLoss(targetItem, airTemperature, systemType, rootCalculator, parameters);

            return new PressureLossCalculatedData(root,
                ConstantList.Create(root),
                ConstantDictionary.Create((itemPair, targetItem)),
                ConstantDictionary.Create((targetItem, rootPressureLoss)));
        }

        // Each entry pairs a pass still to calculate with the link to the element it leads into;
        // null means the pass ends there and nothing below it is visited.
        var treeItemsStack = new Stack<(DirectedConnectionTreeItem, TreeItemPointPair?)>();
        var directedItemsMapBuilder =
            ConstantDictionary.CreateBuilder<ItemWithChildIds, DirectedConnectionTreeItem>();
        // The root gets one pass per outgoing branch, so a root feeding two branches is calculated
        // twice, once per exit point.
        foreach (var childPointPair in root.Children)
        {
            var targetItem = new DirectedConnectionTreeItem(root, rootConnectionPoint.Kind, childPointPair.Key.Kind);
            treeItemsStack.Push((targetItem, childPointPair.Value));

            var itemPair = new ItemWithChildIds(root.InstanceId, childPointPair.Value.TreeItem.InstanceId);
            directedItemsMapBuilder[itemPair] = targetItem;
        }

        var valuesBuilder =
            ConstantDictionary.CreateBuilder<DirectedConnectionTreeItem, Pascal>();
        // An element with several branches is popped once per branch; this set keeps it to one
        // entry in the processed list. Example: a tee with two children yields two passes but is
        // listed once.
        var resultBuilder = new HashSet<ProductInstanceId>();
        var processedItemsBuilder = ConstantList.CreateBuilder<IConnectionTreeItem>();
        while (treeItemsStack.Count != 0)
        {
            // Stack order means the last pushed branch is walked first, which sets the order of
            // the processed list.
            var (currentItem, childPointPair) = treeItemsStack.Pop();
            var calculator = GetPressureLossCalculator(currentItem.ConnectionTreeItem);
            var pressureLoss = CalculatePressureLoss(currentItem, airTemperature, systemType, calculator, parameters);
            valuesBuilder[currentItem] = pressureLoss;
            if (resultBuilder.Add(currentItem.ConnectionTreeItem.InstanceId))
            {
                processedItemsBuilder.Add(currentItem.ConnectionTreeItem);
            }

            // The link names the element this pass leads into; that element's own passes are
            // created here, all starting at the connection point recorded in the link.
            if (childPointPair != null)
            {
                var childTreeItemChildren = childPointPair.TreeItem.Children;
                // An element with no children is a leaf: its exit point is found by position, and
                // its pass is pushed with no link so the walk stops after it.
                if (childTreeItemChildren.Count == 0)
                {
                    // Find another connection point of the end element
                    var endConnectionPoint = FindEndConnectionPoint(childPointPair);

                    var targetItem = new DirectedConnectionTreeItem(
                        childPointPair.TreeItem,
                        childPointPair.ConnectionPoint.Kind,
                        endConnectionPoint.Kind);
                    treeItemsStack.Push((targetItem, null));
                    var itemPair = new ItemWithChildIds(childPointPair.TreeItem.InstanceId, null);
                    directedItemsMapBuilder[itemPair] = targetItem;
                }

                foreach (var childPoint in childTreeItemChildren)
                {
                    var targetItem = new DirectedConnectionTreeItem(
                        childPointPair.TreeItem,
                        childPointPair.ConnectionPoint.Kind,
                        childPoint.Key.Kind);
                    treeItemsStack.Push((targetItem, childPoint.Value));

                    // The key pairs the element with the element beyond its exit point, so a pass
                    // can be found per branch.
                    var itemPair = new ItemWithChildIds(
                        childPointPair.TreeItem.InstanceId,
                        childPoint.Value.TreeItem.InstanceId);
                    directedItemsMapBuilder[itemPair] = targetItem;
                }
            }
        }

        return new PressureLossCalculatedData(root,
            processedItemsBuilder.MoveToConstant(),
            directedItemsMapBuilder.MoveToConstant(),
            valuesBuilder.MoveToConstant());
    }

    /// <summary>
    /// Returns the first point after index 0 whose position differs from the entry point's by more
    /// than Meter.Epsilon, else point 0. Example: points [P0, P1] with entry at P0's position gives
    /// P1; with entry at P1's position, P0 is returned. At least one point is required, or indexing
    /// 0 throws.
    /// </summary>
    private static IConnectionPoint FindEndConnectionPoint(TreeItemPointPair childPointPair)
    {
        var entryConnectionPoint = childPointPair.ConnectionPoint;
        var firstConnectionPoint = childPointPair.TreeItem.ConnectionPoints[0];
        for (var i = 1; i < childPointPair.TreeItem.ConnectionPoints.Count; i++)
        {
            var connectionPoint = childPointPair.TreeItem.ConnectionPoints[i];
            if (!connectionPoint.Position.Equals(entryConnectionPoint.Position, Meter.Epsilon))
            {
                return connectionPoint;
            }
        }

        return firstConnectionPoint;
    }

    /// <summary>
    /// Returns zero when the element has no parameters, when either end of the pass is a surface
    /// incut, or when the calculator reports failure. Otherwise it gathers flow and speed for each
    /// tagged neighboring point and passes them, with the element's own values, to the calculator.
    /// </summary>
    private Pascal CalculatePressureLoss(DirectedConnectionTreeItem currentItem,
                                         Temperature temperature,
                                         VentilationSystemType systemType,
                                         IPressureLossCalculator calculator,
                                         ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters)
    {
        if (!parameters.TryGetValue(currentItem.ConnectionTreeItem.InstanceId, out var currentParameters))
        {
            return Pascal.Zero;
        }

        if (currentItem.EndPoint.IsSurfaceIncut || currentItem.StartPoint.IsSurfaceIncut)
        {
            return Pascal.Zero;
        }

        var neighborParameters = new Dictionary<ConnectionPointTag, NeighborElementParameters>();
        foreach (var childPair in currentItem.ConnectionTreeItem.Children)
        {
            // Points whose kind carries no tag are left out of the neighbor parameters.
            if(childPair.Key.Kind.TryGetTag(out var tag))
            {
                // Dictionary.Add throws if two children come through points with the same tag.
                neighborParameters.Add(tag, GetNeighborElementParameters(
                    childPair.Value.TreeItem, 
                    currentItem.ConnectionTreeItem, 
                    parameters, 
                    tag));
            }
        }

        var parent = currentItem.ConnectionTreeItem.Parent;
        if (parent != null)
        {
            // The parent's point is added only when no child already supplied its tag. Because the
            // current item is passed as both arguments, this point uses the element's own air
            // consumption.
            if (parent.ConnectionPoint.Kind.TryGetTag(out var tag)
                && !neighborParameters.ContainsKey(tag))
            {
                neighborParameters.Add(tag, GetNeighborElementParameters(
                    currentItem.ConnectionTreeItem, 
                    currentItem.ConnectionTreeItem, 
                    parameters, 
                    tag));
            }
        }

        // Temperature and system type come from the root; speed and air consumption from this
        // element's own parameters.
        var ownParameters = new VentilationSegmentParameters(
                        currentParameters.Speed, 
                        temperature,
                        currentParameters.AirConsumption, 
                        systemType);

        return calculator
                .TryCalculatePressureLoss(
                    currentItem, 
                    ownParameters,
                    neighborParameters,
                    temperature,
                    out var pressure)
            ? pressure
            : Pascal.Zero;
    }

    /// <summary>
    /// Gives zero speed and flow if either element lacks parameters. Otherwise the flow is that of
    /// treeItemForAirConsumption, and the speed is that flow through the current element's area at
    /// the given tag.
    /// </summary>
    private NeighborElementParameters GetNeighborElementParameters(IConnectionTreeItem treeItemForAirConsumption,
                                                                   IConnectionTreeItem currentTreeItem,
                                                                   ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters,
                                                                   ConnectionPointTag tag)
    {
        if (!parameters.TryGetValue(treeItemForAirConsumption.InstanceId, out var childParameters))
        {
            return new NeighborElementParameters(Speed.Zero, VolumetricFlow.Zero);
        }

        if (!parameters.TryGetValue(currentTreeItem.InstanceId, out var currentParameters))
        {
            return new NeighborElementParameters(Speed.Zero, VolumetricFlow.Zero);
        }

        return new NeighborElementParameters(
            CalculateSpeed(currentParameters.Areas, childParameters.AirConsumption, tag),
            childParameters.AirConsumption);
    }

    private Speed CalculateSpeed(IReadOnlyDictionary<ConnectionPointTag, Area> areas, VolumetricFlow airConsumption, ConnectionPointTag tag)
    {
        // An element with no area recorded for the tag gets zero speed instead of a calculation.
        if (!areas.TryGetValue(tag, out var area))
        {
            return Speed.Zero;
        }

        return _airParametersCalculator.CalculateSpeed(area, airConsumption);
    }
}

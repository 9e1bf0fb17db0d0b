/*
 * Maps each connection point tag of a product's equipment to the nested instance sitting at that
 * point. It reads the points for the product's equipment family from the equipment connection
 * points provider, collects nested instances that carry a space connection point family and a
 * graphic model, then pairs them by position. A point is mapped only when exactly one instance
 * lies within Meter.Epsilon of it; points with no match or several matches are left out.
 */
using System.Collections.Generic;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTaggedConnectionPointsProvider : IConcurrentTaggedConnectionPointsProvider
{
    private readonly IConcurrentEquipmentConnectionPointsProvider _connectionPointsProvider;

    public ConcurrentTaggedConnectionPointsProvider(
        IConcurrentEquipmentConnectionPointsProvider connectionPointsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        _connectionPointsProvider = connectionPointsProvider;
    }

    public ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> GetConnectionPointInstancesByTag(
        IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // The result is empty when no single equipment family can be taken from the product or the
        // provider yields no points.
        if (!product
               .GetPredefinedFamilies<IEquipment>()
               .TryGetSingle(out var equipment) ||
            !_connectionPointsProvider.TryGetPoints(equipment.Facade(), TransformationMatrixStruct.Identity, out var connectionPoints))
        {
            return ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance>.Empty;
        }

        var connectionPointInstances = GetConnectionPointInstances(product);

        // Count is only a capacity hint; unmatched points add nothing.
        var builder = ConstantDictionary.CreateBuilder<ConnectionPointTag, IReadOnlyProductInstance>(connectionPoints.Count);
        foreach (var connectionPoint in connectionPoints)
        {
            if (TryFindSingleInstanceAt(connectionPointInstances, connectionPoint.Position, out var connectionPointInstance))
            {
                builder.Add(connectionPoint.Tag, connectionPointInstance);
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Only the translation of each graphic model is kept, so rotation plays no part in matching.
    /// </summary>
    private static List<PositionedConnectionPointInstance> GetConnectionPointInstances(IReadOnlyProduct product)
    {
        var result = new List<PositionedConnectionPointInstance>();

        foreach (var nestedInstance in product.NestedInstances)
        {
            if (nestedInstance.ContainsPredefinedFamilies<ISpaceConnectionPoint>() &&
                nestedInstance.TryGetPredefinedFacade(out ISpaceGraphicModel? graphicModel))
            {
                result.Add(new PositionedConnectionPointInstance(
                    graphicModel.Transformation.Translation,
                    nestedInstance));
            }
        }

        return result;
    }

    /// <summary>
    /// Returns true only for exactly one instance at the position; a second match resets the result
    /// and returns false, so two instances at the same point give that tag no entry.
    /// </summary>
    private static bool TryFindSingleInstanceAt(
        ReadOnlyList<PositionedConnectionPointInstance> connectionPointInstances,
        in Position3D position,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
    {
        instance = null;

        foreach (var (otherPosition, otherInstance) in connectionPointInstances)
        {
            // Positions count as equal within Meter.Epsilon rather than exactly.
            if (otherPosition.Equals(position, Meter.Epsilon))
            {
                if (instance is not null)
                {
                    instance = null;
                    return false;
                }

                instance = otherInstance;
            }
        }

        return instance is not null;
    }

    /// <summary>
    /// Pairs a nested instance with its translation for the position search.
    /// </summary>
    private readonly record struct PositionedConnectionPointInstance(
        Position3D Position,
        IReadOnlyProductInstance Instance);
}

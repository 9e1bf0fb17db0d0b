/*
 * Routes connection-point and length requests for an equipment family to the first registered
 * calculator whose facade type fits the family. Lookups by facade instance use IsInstanceOfType
 * and lookups by type use IsAssignableFrom, so a calculator for a base facade type also serves
 * derived facades. The order of the list decides among several matches. The Try methods answer
 * false with an empty list or zero length when none fits; the OrThrow methods throw
 * InvalidOperationException instead.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Провайдер точек подключения и длин оборудования: отдаёт вычислителю, фасад которого реализует семейство.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentEquipmentConnectionPointsProvider
    : IConcurrentEquipmentConnectionPointsProvider, IConcurrentEquipmentLengthsProvider
{
    private readonly IReadOnlyList<IEquipmentConnectionPointsCalculator> _calculators;

    public ConcurrentEquipmentConnectionPointsProvider(IReadOnlyList<IEquipmentConnectionPointsCalculator> calculators)
    {
        Guard.ThrowIf.Argument.IsNull(calculators);
        _calculators = calculators;
    }

    public bool TryGetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation,
        out List<EquipmentConnectionPoint> points)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        var calculator = Find(facade);
        // With no calculator, points is an empty list rather than null, so callers may iterate it
        // whether or not the call succeeded.
        points = calculator?.GetPoints(facade, transformation) ?? [];
        return calculator is not null;
    }

    public List<EquipmentConnectionPoint> GetPointsOrThrow(IPredefinedFamilyFacade facade,
        in TransformationMatrixStruct transformation)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        return (Find(facade) ?? throw new InvalidOperationException($"No connection points calculator for {facade.GetType()}"))
            .GetPoints(facade, transformation);
    }

    public ConstantSet<ConnectionPointTag> GetConnectionPointTagsOrThrow(Type familyFacadeType)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeType);
        return (_calculators.FirstOrDefault(c => c.FamilyFacadeType.IsAssignableFrom(familyFacadeType))
                ?? throw new InvalidOperationException($"No connection points calculator for {familyFacadeType}"))
            .ConnectionPointTags;
    }

    public bool TryGetLength(IPredefinedFamilyFacade facade, ConnectionPointTag startTag, ConnectionPointTag endTag,
        out Distance length)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        // A calculator found for the facade counts only if it also implements
        // IEquipmentLengthCalculator; otherwise the answer is false with zero length, even though
        // points exist.
        var calculator = Find(facade) as IEquipmentLengthCalculator;
        length = calculator?.GetLength(facade, startTag, endTag) ?? Distance.Zero;
        return calculator is not null;
    }

    private IEquipmentConnectionPointsCalculator? Find(IPredefinedFamilyFacade facade) =>
        _calculators.FirstOrDefault(c => c.FamilyFacadeType.IsInstanceOfType(facade));
}

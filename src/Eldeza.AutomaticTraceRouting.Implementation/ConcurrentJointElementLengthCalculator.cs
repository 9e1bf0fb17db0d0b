/*
 * Computes a project-scoped joint element length from a client repository and a table of
 * per-equipment length calculators. Each calculator is looked up by the equipment facade type it
 * reports. The table is built once in the constructor and never reassigned, and the explicit
 * interface method forwards straight to the class's own CalculateLength.
 */
using System.Collections.Immutable;
using Eldeza.AutomaticTraceRouting.Equipment;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementLengthCalculator : IConcurrentJointElementLengthCalculator
{
    private readonly IConcurrentClientRepository _clientRepository;

    /// <summary>
    /// Each entry's key is the EquipmentFacadeType that the calculator itself exposes.
    /// </summary>
    private readonly ConstantDictionary<Type, IConcurrentJointElementLengthByEquipmentCalculator>
        _lengthCalculatorsByEquipmentFacadeType;

    public ConcurrentJointElementLengthCalculator(IConcurrentClientRepository clientRepository,
        IReadOnlyList<IConcurrentJointElementLengthByEquipmentCalculator> lengthByEquipmentCalculators)
    {
        // Both arguments are checked before any field is assigned, so a null argument leaves no
        // partly built instance.
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(lengthByEquipmentCalculators);

        _clientRepository = clientRepository;
        _lengthCalculatorsByEquipmentFacadeType =
            lengthByEquipmentCalculators.ToConstantDictionary(calculator => calculator.EquipmentFacadeType);
    }

    /// <summary>
    /// Straight-line gap between the From and To connection positions, with no per-equipment
    /// adjustment.
    /// </summary>
    private static Distance CalculateDistanceBetweenConnections(in Geometry.Axes.JointElement jointElement)
    {
        return jointElement.From.Position.DistanceTo(jointElement.To.Position);
    }

    /// <inheritdoc cref="IConcurrentJointElementLengthCalculator.CalculateLength"/>
    Distance IConcurrentJointElementLengthCalculator.CalculateLength(in Geometry.Axes.JointElement jointElement) =>
        CalculateLength(in jointElement);
}

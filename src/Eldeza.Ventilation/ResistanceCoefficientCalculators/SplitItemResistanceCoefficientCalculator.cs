/*
 * Shared resistance-coefficient math for fittings with a trunk and branches, used by tees and
 * crosses. TryCalculate orients the flow by system type and checks that both ends have neighbor
 * data. It then either runs the exhaust merge formula or picks a turn angle and runs the inflow
 * formula. The exhaust path first derives a weighted mixing speed from the other neighbors' flows
 * and speeds. All members are static, and every false return comes with a coefficient of 0.
 */
using System;
using System.Collections.Generic;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

/// <summary>
/// Base class for the tee and cross calculators, which pass their branch angle to the static
/// TryCalculate.
/// </summary>
internal abstract class SplitItemResistanceCoefficientCalculator<T> : ResistanceCoefficientCalculatorBase<T>
    where T : class, IPredefinedFamilyFacade
{
    protected static bool TryCalculate(
        ConnectionPointTag startPointTag, ConnectionPointTag endPointTag,
        Angle branchAngle,
        VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborsParameters,
        out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(neighborsParameters, nameof(neighborsParameters));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        var systemType = parameters.SystemType;
        // Supply keeps the caller's start and end. Any other system type swaps them, so the pair
        // is read in the opposite direction.
        var startPointTagForWay = (systemType == VentilationSystemType.Supply) ? startPointTag : endPointTag;
        var endPointTagForWay = (systemType == VentilationSystemType.Supply) ? endPointTag : startPointTag;
        // Both oriented ends must have neighbor data. TryCalculateExhaust indexes the dictionary
        // directly and relies on this check.
        if (!neighborsParameters.TryGetValue(startPointTagForWay, out var startPointNeighborsParameters) ||
            !neighborsParameters.TryGetValue(endPointTagForWay, out var endPointNeighborsParameters))
        {
            resistanceCoefficient = 0;
            return false;
        }

        // Exhaust uses the merge formula. Other non-supply types continue below with the swapped
        // tags.
        if (systemType == VentilationSystemType.Exhaust)
        {
            return TryCalculateExhaust(branchAngle, startPointTagForWay, endPointTagForWay, neighborsParameters,
                out resistanceCoefficient);
        }

        // This is straight passage along the trunk. With angle 0, the slowing case reduces to (1 −
        // v2/v1)², so going from 5 to 4 m/s gives 0.04.
        if (!IsBranchTag(startPointTagForWay) && !IsBranchTag(endPointTagForWay))
        {
            return TryCalculateInflow(Angle.Zero, startPointNeighborsParameters.Speed,
                endPointNeighborsParameters.Speed,
                out resistanceCoefficient);
        }

        // For branch to branch, angles above 90° fold to π − α and the turn is π − 2α. So 45°
        // gives 90°, and both 60° and 120° give 60°. The unoriented tags are fine here because
        // swapping does not change whether both ends are branches.
        if (IsBranchTag(startPointTag) && IsBranchTag(endPointTag))
        {
            branchAngle = (branchAngle.GreaterThan(Angle.HalfPi, Angle.Epsilon))
                ? Angle.Pi - branchAngle
                : branchAngle;
            return TryCalculateInflow(Angle.Pi - (branchAngle * 2), startPointNeighborsParameters.Speed,
                endPointNeighborsParameters.Speed,
                out resistanceCoefficient);
        }

        // Exactly one end is a branch at this point. Entering at the trunk end, the air turns by π
        // − α into the branch.
        if (startPointTagForWay == ConnectionPointTag.TrunkEndPoint)
        {
            return TryCalculateInflow(Angle.Pi - branchAngle, startPointNeighborsParameters.Speed,
                endPointNeighborsParameters.Speed,
                out resistanceCoefficient);
        }

        // Entering at the trunk start, the turn equals the branch angle.
        if (startPointTagForWay == ConnectionPointTag.TrunkStartPoint)
        {
            return TryCalculateInflow(branchAngle, startPointNeighborsParameters.Speed,
                endPointNeighborsParameters.Speed,
                out resistanceCoefficient);
        }

        // Any remaining pairing, such as supply flow from a branch into the trunk, ends here.
        resistanceCoefficient = 0;
        return false;
    }

    private static bool IsBranchTag(ConnectionPointTag tag)
    {
        return tag is ConnectionPointTag.FirstBranchPoint or ConnectionPointTag.SecondBranchPoint;
    }

    private static bool TryCalculateInflow(Angle angle, Speed startSpeed, Speed endSpeed,
        out double resistanceCoefficient)
    {
        // A zero speed on either side would divide by zero in the speed ratios below.
        if (startSpeed.Equals(Speed.Zero, Speed.Epsilon) || endSpeed.Equals(Speed.Zero, Speed.Epsilon))
        {
            resistanceCoefficient = 0;
            return false;
        }

        // Clamping at 90° keeps cos α non-negative.
        if (angle.GreaterThan(Angle.HalfPi, Angle.Epsilon))
        {
            angle = Angle.HalfPi;
        }

        var cosOfAngle = Angle.Cos(angle);
        if ((startSpeed * cosOfAngle).GreaterThanOrEqual(endSpeed.MeterPerSecond,
                MeterPerSecond.Epsilon)) // speed start * decomposition coefficient >= speed end
        {
            // Slowing case: sin²α + (cos α − v2/v1)². At 60°, going from 6 to 2 m/s gives 0.75 +
            // 0.028 ≈ 0.78.
            resistanceCoefficient = Math.Pow(Angle.Sin(angle), 2) +
                                    Math.Pow((cosOfAngle - (endSpeed / startSpeed)), 2);
        }
        else
        {
            // Accelerating case. At 90° with equal speeds, cos α is 0, so the test above fails and
            // the result is 1 + 0.5 = 1.5.
            resistanceCoefficient = Math.Pow(Angle.Sin(angle), 2) +
                                    0.5 * (1 - startSpeed / endSpeed * cosOfAngle) *
                                    Math.Pow(endSpeed / startSpeed, 2);
        }

        return true;
    }

    /// <summary>
    /// startPoint and endPoint arrive already oriented. The speed at endPoint normalises every
    /// ratio.
    /// </summary>
    private static bool TryCalculateExhaust(
        Angle branchAngle,
        ConnectionPointTag startPoint, ConnectionPointTag endPoint,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborsParameters,
        out double resistanceCoefficient)
    {
        var endNeighborParameters = neighborsParameters[endPoint];
        if (endNeighborParameters.Speed.Equals(Speed.Zero, Speed.Epsilon))
        {
            resistanceCoefficient = 0;
            return false;
        }

        // The turn is π − α toward the trunk end and α otherwise. It is capped at 90° before the
        // mixing-speed step.
        var angle = (endPoint == ConnectionPointTag.TrunkEndPoint)
            ? Angle.Pi - branchAngle
            : branchAngle;
        angle = (angle.GreaterThan(Angle.HalfPi, Angle.Epsilon)) ? Angle.HalfPi : angle;
        if (!TryCalculateBestMixingSpeed(neighborsParameters, endPoint, angle, out var prefSpeed))
        {
            resistanceCoefficient = 0;
            return false;
        }

        var startNeighborParameters = neighborsParameters[startPoint];

        // Example: with vs = 4, ve = 5 and vp = 3, vp is below ve, so the second formula gives
        // 0.64 − 0.36 + 0.5·0.4 = 0.48.
        if (prefSpeed.GreaterThanOrEqual(endNeighborParameters.Speed, Speed.Epsilon))
        {
            resistanceCoefficient = Math.Pow(startNeighborParameters.Speed / endNeighborParameters.Speed, 2)
                                    - Math.Pow(prefSpeed / endNeighborParameters.Speed, 2) +
                                    Math.Pow(prefSpeed / endNeighborParameters.Speed - 1, 2);
            return true;
        }

        resistanceCoefficient = Math.Pow(startNeighborParameters.Speed / endNeighborParameters.Speed, 2)
                                - Math.Pow(prefSpeed / endNeighborParameters.Speed, 2) +
                                0.5 * (1 - prefSpeed / endNeighborParameters.Speed);
        return true;
    }

    /// <summary>
    /// Computes the weighted speed Σ (Qi/Qend)·vi·ki over every neighbor except endPoint. Here ki
    /// is the cosine of the turn between that neighbor and endPoint.
    /// </summary>
    private static bool TryCalculateBestMixingSpeed(
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborsParameters,
        ConnectionPointTag endPoint, Angle branchAngle, out Speed speed)
    {
        // Assigned first so that a false return still leaves Zero in the out parameter.
        speed = Speed.Zero;
        // Zero flow at endPoint would divide by zero in the weights.
        if (neighborsParameters[endPoint].AirConsumption.Equals(VolumetricFlow.Zero, VolumetricFlow.Epsilon))
        {
            return false;
        }

        foreach (var item in neighborsParameters)
        {
            double relativeConsumption;
            if (item.Key.Equals(endPoint)) continue;
            if (IsBranchTag(item.Key))
            {
                if (IsBranchTag(endPoint))
                {
                    // Uses the same π − 2α turn as the supply case. Angles coming from
                    // TryCalculateExhaust are already at most 90°, so this fold leaves them
                    // unchanged.
                    branchAngle = branchAngle.GreaterThan(Angle.HalfPi, Angle.Epsilon)
                        ? Angle.Pi - branchAngle
                        : branchAngle;
                    relativeConsumption = Angle.Cos(Angle.Pi - (branchAngle * 2));
                }
                else
                {
                    relativeConsumption = endPoint == ConnectionPointTag.TrunkStartPoint
                        ? Angle.Cos(branchAngle)
                        : Angle.Cos(Angle.Pi - branchAngle);
                }
            }
            else if (IsBranchTag(endPoint))
            {
                // For a trunk neighbor feeding a branch end, the factor is cos α from the trunk
                // end and cos(π − α) from the trunk start.
                relativeConsumption = item.Key == ConnectionPointTag.TrunkEndPoint
                    ? Angle.Cos(branchAngle)
                    : Angle.Cos(Angle.Pi - branchAngle);
            }
            else
            {
                // Trunk to trunk counts the full speed.
                relativeConsumption = 1;
            }

            // A negative cosine, from a turn past 90°, contributes nothing instead of lowering the
            // sum.
            if (relativeConsumption < 0)
            {
                relativeConsumption = 0;
            }

            // Example with Qend = 1.0: a trunk neighbor with Q = 0.6 at 4 m/s adds 0.6 × 4 × 1 =
            // 2.4. A branch neighbor at 90° adds 0, because cos 90° = 0.
            speed += Speed.CreateOrThrow(
                (item.Value.AirConsumption / neighborsParameters[endPoint].AirConsumption *
                 item.Value.Speed) *
                relativeConsumption);
        }

        return true;
    }
}
